using UnityEngine;

public class EnemyRun : MonoBehaviour {
	/// <summary>
	/// This field hides Behaviour.enabled, so setting it does not stop Update.
	/// </summary>
	public bool enabled;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(enabled){
			
		}
	}
}
