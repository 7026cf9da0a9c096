using UnityEngine;

/// <summary>
/// Flag holder only; coillisioncheck has no effect inside this component.
/// </summary>
public class Checker : MonoBehaviour {
	public bool coillisioncheck;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
