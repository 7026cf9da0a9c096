using UnityEngine;
using System.Collections;

public class EnemyController : MonoBehaviour {
	public GameObject[] generateposition;
	public GameObject[] enemy;
	private ArrayList positionsx;
	private ArrayList positionsz;
	private Vector3 positions;
	// Use this for initialization
	void Start () {
		// Both lists start empty each time the component starts.
		positionsx=new ArrayList();
		positionsz=new ArrayList();
	}
	// Update is called once per frame
	void Update () {
	
	}
}
