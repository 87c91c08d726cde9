/*
 * Starts a quick race in two steps. The button opens the pole-reward panel, and
 * PolePositionReward's load event then shows the loading object. Half a second later,
 * StageManager.QuickRace chooses the scene to load.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class QuickRaceSetter : MonoBehaviour
{
    Button button;

    public GameObject poleRewardPanel;
    public GameObject loading;

    private void OnEnable() {
        PolePositionReward.OnLoadLevel += ShowLoadingAndLoadLevel;
    }
	
	private void OnDisable() {
		        PolePositionReward.OnLoadLevel -= ShowLoadingAndLoadLevel;
	}

    void Awake()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(OpenPoleReward);
    }

    public void OpenPoleReward(){
        poleRewardPanel.SetActive(true); 
    }
    
    public void QuickRace()
    {
        string levelId = StageManager.QuickRace();

        SceneManager.LoadScene(levelId);
    }

    void ShowLoadingAndLoadLevel(){
        loading.SetActive(true);
        // Invoke finds QuickRace by name, so renaming that method breaks the delayed load.
        Invoke("QuickRace", 0.5f);
    }
}
