/*
 * Turns SendMessage calls by method name into static events that any subscriber, such as
 * GameController, can hear. Subscriptions are static, so they are shared by every instance until
 * removed.
 */
using UnityEngine;

public class EventBroadcaster : MonoBehaviour {
	public delegate void EventAction();
	public static event EventAction BullCollisionMsg;
	public static event EventAction GenerateEnemyMsg;
	public static event EventAction EnemyKilledMsg;
	public static event EventAction PlayerKilledMsg;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void BullCollision() {
		// Each raiser needs at least one subscriber, since with none the event is null and the
		// call throws.
		BullCollisionMsg();
	}
	
	public void GenerateEnemy() {
		GenerateEnemyMsg();
	}
	
	public void EnemyKilled(){
		EnemyKilledMsg();
	}
	public void PlayerKilled(){
		PlayerKilledMsg();
	}
}
