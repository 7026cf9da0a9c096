/*
 * Reacts to the bull's physics contacts. When it hits a "Humans" object, it spawns a short-lived
 * blood effect and messages the Broadcaster object. It also lets the victim's child rigidbodies
 * fall loose for one second through KinematicTrue, then moves the victim to its next waypoint.
 * When it hits a "Hurdles" object, it sets the static game-over flag, plays a sitting animation
 * and sends PlayerKilled one second later through Delay. A "CheckPoint" trigger raises the main
 * player's speedincrement.
 */
using UnityEngine;
using System.Collections;

public class BullCollisionScript : MonoBehaviour {
	/// <summary>
	/// Shared by OnCollisionEnter and KinematicTrue, and each refills it before looping.
	/// </summary>
	Component[] components;
	public GameObject blood;
	// Use this for initialization
	void Start () {
	}
	void OnCollisionEnter(Collision collision){
		if(collision.collider.tag=="Humans"){
			GameObject.Find("Broadcaster").SendMessage("GenerateEnemy");
			GameObject dead=Instantiate(blood,transform.position,transform.rotation) as GameObject;
			Destroy(dead,0.5f);
			// Hit sounds play only when the MusicValue preference is 1 and the game isn't paused.
			if(!Constants.isGamePaused && PlayerPrefs.GetInt("MusicValue")==1){
				GameObject.Find("SoundManager").SendMessage("RandEnemyHitSound",SendMessageOptions.DontRequireReceiver);
			}
			collision.gameObject.animation.Stop();
			// Clearing isKinematic on every child rigidbody lets physics throw the body about
			// until KinematicTrue restores it.
			components=collision.gameObject.transform.GetComponentsInChildren<Rigidbody>();
			for(int i=0;i<components.Length;i++){
				components[i].rigidbody.isKinematic=false;
			}
			StartCoroutine (KinematicTrue(collision));
			collision.gameObject.GetComponent<Way_Points>().checkAndChangeNextNode();
			// The kill is reported only while unpaused, but GenerateEnemy above is sent
			// regardless.
			if(!Constants.isGamePaused){
				GameObject.Find("Broadcaster").SendMessage("EnemyKilled");
			}
		}
		if(collision.collider.tag=="Hurdles"){
			Constants.isGameOver=true;
			if(PlayerPrefs.GetInt("MusicValue")==1){
				GameObject.Find("SoundManager").SendMessage("gameoversound",SendMessageOptions.DontRequireReceiver);
			}
			GameObject dead=Instantiate(blood,transform.position,transform.rotation) as GameObject;
			Destroy(dead,0.5f);
			gameObject.animation.Play("BullSitting");
			StartCoroutine("Delay");
		}
	}
	private IEnumerator KinematicTrue(Collision coll){
		yield return new WaitForSeconds(1f);
		coll.gameObject.animation.Play("Move_Sprint450");
		components=coll.gameObject.transform.GetComponentsInChildren<Rigidbody>();
		for(int i=0;i<components.Length;i++){
			components[i].rigidbody.isKinematic=true;
		}
	}
	IEnumerator Delay(){
		yield return new WaitForSeconds(1f);
		GameObject.Find("Broadcaster").SendMessage("PlayerKilled");
	}
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag=="CheckPoint"){
			// Each checkpoint adds 3, so two checkpoints leave speedincrement 6 above its start.
			GameObject.Find("MainPlayer").GetComponent<Bear>().speedincrement=GameObject.Find("MainPlayer").GetComponent<Bear>().speedincrement+3f;
			Debug.Log("Checkpoint");
		}
	}
	// Update is called once per frame
	void Update () {
	}
}
