/*
 * Shows one-time story panels by id. Each story is recorded in storage under "Story_" plus its id,
 * so it appears at most once. ShowStory waits half a second in a coroutine before searching the
 * list. Other code can set the static idToShow so that story shows the next time this component is
 * enabled. The pending id is cleared once that story is shown or when the component is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoryManager : MonoBehaviour
{
    public static StoryManager instance;
 
    public static string idToShow = string.Empty;

    [System.Serializable]
    public class Story
    {
        public string id;
        public GameObject panel;
        public Text labelText;
        public int translationId;

        bool showed
        {
            get { return SerializationManager.ReadFileBool("Story_" + id); }
            set { SerializationManager.SaveFile("Story_" + id, value); }
        }

        public void Show()
        {
            // A story already seen does nothing at all.
            if (showed)
                return;

            panel.SetActive(true);

            PlayAnim();
            
            showed = true;
        }

        void PlayAnim()
        {
            // A positive translationId takes priority. Otherwise the id comes from the Sentences
            // component on the label, which must be present.
            if (translationId > 0)
                labelText.text = SentencesReader.instance.Translation(translationId);
            else
                labelText.text = SentencesReader.instance.Translation(labelText.GetComponent<Sentences>().idPhrase);

            labelText.gameObject.SetActive(true);
        }
    }

    public List<Story> stories;

    public void ShowStory(string id)
    {
        StartCoroutine(WaitToShow(id));
    }

    IEnumerator WaitToShow(string id)
    {
        yield return new WaitForSeconds(0.5f);

        Show(id);
    }

    void Show(string id)
    {
        foreach(Story story in stories)
        {
            if(story.id == id)
            {
                story.Show();
                // Only the first story with a matching id is shown.
                break;
            }
        }

        if (idToShow == id)
            idToShow = string.Empty;
    }
	
	void Awake()
	{
		instance = this;
	}
	
    void OnEnable()
    {
        if (idToShow != string.Empty)
            ShowStory(idToShow);
    }

    void OnDisable()
    {
        // A pending id that was not shown before disabling is dropped.
        idToShow = string.Empty;
    }


}
