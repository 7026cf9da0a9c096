using UnityEngine;

/// <summary>
/// Walks a person toward the current node of its PathWay while the game is not paused. On reaching
/// it, or when the bull hits the person, the next node is taken: back to the first on a circular
/// path, else the last one stays.
/// </summary>
public class Way_Points : MonoBehaviour {
	public PathWay path;
	public float speed=2f;
	public int currentNode=0;
	// Update is called once per frame
	void Update () {
		if(!Constants.isGamePaused){
			Vector3 target=path.nodes[currentNode].position;
			transform.position=transform.position+Vector3.ClampMagnitude(target-transform.position,speed*Time.deltaTime);
			if((target-transform.position).magnitude<0.01f){
				checkAndChangeNextNode();
			}
		}
	}
	public void checkAndChangeNextNode(){
		if(currentNode<path.nodes.Length-1){
			currentNode++;
		}
		else if(path.isCircular){
			currentNode=0;
		}
	}
}
