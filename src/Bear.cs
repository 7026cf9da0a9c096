using UnityEngine;

/// <summary>
/// The player's bull. Runs forward at speed plus speedincrement units per second while the game is
/// neither over nor paused; each checkpoint adds to speedincrement.
/// </summary>
public class Bear : MonoBehaviour {
	public float speed=10f;
	public float speedincrement=0f;
	// Update is called once per frame
	void Update () {
		if(!Constants.isGameOver&&!Constants.isGamePaused){
			transform.position=transform.position+transform.forward*((speed+speedincrement)*Time.deltaTime);
		}
	}
}
