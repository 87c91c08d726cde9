/*
 * Holds a private Vector3 and empty Start and Update methods, so it has no effect at runtime.
 */
using UnityEngine;

public class FixRotation : MonoBehaviour
{
	private Vector3 temp;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
