using UnityEngine;

[ExecuteInEditMode]
public class PathWay : MonoBehaviour {

	public Transform[] nodes;
	public bool isCircular;

	// Use this for initialization
	void Start () 
	{	
		// Index 0 is this transform itself, so it is skipped. The nodes are all descendants in
		// hierarchy order.
		Transform[] ts = GetComponentsInChildren<Transform>(); 
		nodes = new Transform[ts.Length-1];
		for (int i = 0; i < nodes.Length; i++)
		{			
			nodes[i] = ts[i+1];
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		for (int i = 0; i < nodes.Length-1; i++) 
		{
			// The lines are drawn one unit above the nodes. On a circular path the last node is
			// joined back to the first.
			Debug.DrawLine(nodes[i].position - (Vector3.down), nodes[i+1].position - (Vector3.down), Color.magenta);
		}
		if (isCircular && nodes.Length > 1)
			Debug.DrawLine(nodes[nodes.Length-1].position - (Vector3.down), nodes[0].position - (Vector3.down), Color.magenta);
	}
}
