/*
 * Marks a speed-limit zone. Awake tags it "ReduceArea" so that ReduceSpeedArea can find it and
 * read its percentage.
 */
using UnityEngine;

public class ReduceArea : MonoBehaviour
{
	public float percentage = 20f;

	private void Awake()
	{
		base.gameObject.tag = "ReduceArea";
	}
}
