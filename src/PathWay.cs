/*
 * Collects a path from this object's child transforms and draws it as magenta debug lines in both
 * edit and play mode.
 */
using UnityEngine;


[ExecuteInEditMode]
public class PathWay : MonoBehaviour {

	public Transform[] nodes;
	public bool isCircular;
	// Use this for initialization
	void Start () {
		// GetComponentsInChildren returns this object's own transform first, so skipping index 0
		// keeps only the descendants, in hierarchy order.
		Transform[] store = GetComponentsInChildren<Transform>();
		nodes = new Transform[store.Length - 1];
		for(int i=0;i<nodes.Length;i++)
		{
			nodes[i] = store[i+1];
		}
	}

	// Update is called once per frame
	void Update () 
	{
		for(int i=0;i<nodes.Length-1;i++)
		{
			// Subtracting Vector3.down lifts each line one unit above its nodes. Circular paths
			// also join the last node back to the first.
			Debug.DrawLine(nodes[i].position - Vector3.down , nodes[i+1].position - Vector3.down , Color.magenta);
		}
		if(isCircular && nodes.Length>1)
		{
			Debug.DrawLine(nodes[nodes.Length-1].position - Vector3.down , nodes[0].position - Vector3.down , Color.magenta);
		}
	}
}
