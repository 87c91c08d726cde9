/*
 * Chooses between the normal and mirrored track layouts from StageManager.currentStage.mirrorMode.
 * Init activates the chosen path and spawn containers, deactivates the other pair and toggles the
 * matching start-line object. In mirror mode it also points RaceManager.instance's path and
 * spawnpoint containers at the mirrored ones.
 */
using UnityEngine;
using RGSK;

public class MirrorSetter : MonoBehaviour
{
	public Transform pathMirrorContainer;

	public Transform spawnMirrorContainer;

	public Transform pathContainer;

	public Transform spawnContainer;

	public GameObject lineasSalidaContainer;

	public GameObject lineasSalidaMirrorContainer;

	public void Init()
	{
		if (StageManager.currentStage.mirrorMode)
		{
			if (!this.pathMirrorContainer.gameObject.activeSelf)
			{
				this.pathMirrorContainer.gameObject.SetActive(true);
			}
			if (!this.spawnMirrorContainer.gameObject.activeSelf)
			{
				this.spawnMirrorContainer.gameObject.SetActive(true);
			}
			RaceManager.instance.pathContainer = this.pathMirrorContainer;
			RaceManager.instance.spawnpointContainer = this.spawnMirrorContainer;
			if (this.pathContainer.gameObject.activeSelf)
			{
				this.pathContainer.gameObject.SetActive(false);
			}
			if (this.spawnContainer.gameObject.activeSelf)
			{
				this.spawnContainer.gameObject.SetActive(false);
			}
			this.lineasSalidaContainer.SetActive(false);
			this.lineasSalidaMirrorContainer.SetActive(true);
		}
		else
		{
			// This branch does not reassign RaceManager, so its pathContainer and
			// spawnpointContainer must already reference the normal containers.
			if (!this.pathContainer.gameObject.activeSelf)
			{
				this.pathContainer.gameObject.SetActive(true);
			}
			if (!this.spawnContainer.gameObject.activeSelf)
			{
				this.spawnContainer.gameObject.SetActive(true);
			}
			if (this.pathMirrorContainer.gameObject.activeSelf)
			{
				this.pathMirrorContainer.gameObject.SetActive(false);
			}
			if (this.spawnMirrorContainer.gameObject.activeSelf)
			{
				this.spawnMirrorContainer.gameObject.SetActive(false);
			}
			this.lineasSalidaContainer.SetActive(true);
			this.lineasSalidaMirrorContainer.SetActive(false);
		}
	}
}
