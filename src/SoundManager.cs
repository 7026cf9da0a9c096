using UnityEngine;

/// <summary>
/// Plays the hit and game-over clips through this object's AudioSource, on BullCollisionScript's
/// messages.
/// </summary>
public class SoundManager : MonoBehaviour {
	public AudioClip[] hitsounds;
	public AudioClip gameover;
	void RandEnemyHitSound(){
		audio.PlayOneShot(hitsounds[Random.Range(0,hitsounds.Length)]);
	}
	void gameoversound(){
		audio.PlayOneShot(gameover);
	}
}
