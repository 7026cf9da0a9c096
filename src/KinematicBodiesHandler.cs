/*
 * At start, makes every Rigidbody on this object and its children kinematic; the other handlers do
 * nothing beyond one log line.
 */
using UnityEngine;

public class KinematicBodiesHandler : MonoBehaviour {
	[HideInInspector]
	public bool isTarget;
	Component[] components;
	void Start () 
	{
		components = transform.GetComponentsInChildren<Rigidbody>();
		
		for(var i = 0; i < components.Length; i++)
		{
			(components[i] as Rigidbody).isKinematic = true;
		}
	}

	void onEnable()
	{
		
	}

	void OnDisable()
	{
		

	}

	void HandleCivilianKilled_Event()
	{
		Debug.Log("In Handle Civilia Kill");
	}

	void Update () {
	
	}
}
