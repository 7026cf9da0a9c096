/*
 * Each frame, steers this object's NavMeshAgent toward the target object's current position.
 */
using UnityEngine;

public class NavmeshHandler : MonoBehaviour {
	NavMeshAgent agent;
	public GameObject target;
	void Start () 
	{
		agent = gameObject.GetComponent<NavMeshAgent>();
	}

	void Update () 
	{
		agent.destination = target.transform.position;
	}
}
