/*
 * Each time it is enabled, checks whether the notes for the current Application.version have been
 * shown. If not, after 2 seconds it titles and shows the notes panel, then stores a per-version
 * PlayerPrefs flag so the notes appear once per version.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class OnEnableShowVersion : MonoBehaviour
{
	[Header("Version Notes")]
	public GameObject versionNotes;

	public Text versionTitle;

	private void OnEnable()
	{
		this.CheckVersionNotes();
	}

	private void CheckVersionNotes()
	{
		Debug.Log("Version: " + Application.version);
		if (PlayerPrefs.GetInt("VersionNotes_" + Application.version, 0) == 0)
		{
			Debug.Log("Version Notes Active in 2 seconds");
			// Invoke calls the method by its name string, so renaming ShowVersionNotes breaks this
			// without a compile error.
			base.Invoke("ShowVersionNotes", 2f);
		}
	}

	private void ShowVersionNotes()
	{
		this.versionTitle.text = "Version " + Application.version + " News";
		this.versionNotes.SetActive(true);
		PlayerPrefs.SetInt("VersionNotes_" + Application.version, 1);
	}
}
