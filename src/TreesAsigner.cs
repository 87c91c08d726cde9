/*
 * Runs in the editor as well. Ticking assign gives every MeshFilter in trees a random mesh from
 * treesMesh indices 0 to 3, since Random.Range with ints excludes 4. It then clears the flag, so
 * this happens once per tick.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class TreesAsigner : MonoBehaviour
{
	public MeshFilter[] trees;

	public Mesh[] treesMesh;

	public bool assign;

	private void Update()
	{
		if (this.assign)
		{
			foreach (MeshFilter meshFilter in this.trees)
			{
				meshFilter.mesh = this.treesMesh[UnityEngine.Random.Range(0, 4)];
			}
			this.assign = false;
		}
	}
}
