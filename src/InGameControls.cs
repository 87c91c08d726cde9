/*
 * A component with empty Start and Update methods, so attaching it adds no behaviour.
 */
using UnityEngine;

public class InGameControls : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
