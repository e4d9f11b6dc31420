/*
 * Keeps three stands in rotation: currentStand under the player, nextStand to land on, and
 * pendingStand one screen width further right. Start places the first at the left edge and the
 * others at a random x between neareast and farthest. MoveStands sends each stand to its new
 * place, shifts the roles along and spawns a fresh pending stand.
 */
using UnityEngine;

public class StandSpawner : MonoBehaviour {
	public GameObject stand;
	public Transform neareast;
	public Transform farthest;
	public GameObject currentStand;
	public GameObject nextStand;
	public GameObject pendingStand;
	float screenWidth;

	// Use this for initialization
	void Start ()
	{
		// Screen width in world units, for example 2 × 0.5625 × 5 = 5.625.
		screenWidth = 2 * Camera.main.aspect * Camera.main.orthographicSize;
		float x = -screenWidth / 2 + 0.5f;
		Vector3 Vector3Pos = new Vector3 (x, stand.transform.position.y + 1.1f, stand.transform.position.z);
		currentStand = Instantiate (stand, Vector3Pos, Quaternion.identity) as GameObject;
		currentStand.transform.parent = transform;
		currentStand.transform.localScale = new Vector3(currentStand.transform.localScale.x, currentStand.transform.localScale.y+0.3f, currentStand.transform.localScale.z);

		nextStand = SpawnStand (0);
		pendingStand = SpawnStand (screenWidth);
	}

	public GameObject SpawnStand (float distance) {
		float x = Random.Range (neareast.position.x + distance, farthest.position.x + distance);
		Vector3 Vector3Pos = new Vector3 (x, neareast.position.y + 1.1f, neareast.position.z);
		GameObject newStand = Instantiate (stand, Vector3Pos, Quaternion.identity) as GameObject;
		// The width scale is random between 0.27 and 1, and the height gains 0.3 over the prefab.
		newStand.transform.localScale = new Vector3 (Random.Range (0.27f, 1f) * 1f, newStand.transform.localScale.y+0.3f, newStand.transform.localScale.z);
		newStand.transform.parent = transform;
		return newStand;
	}

	public void MoveStands () {
		currentStand.GetComponent<Stand> ().MoveToDestroy ();
		nextStand.GetComponent<Stand> ().MoveToStart ();
		pendingStand.GetComponent<Stand> ().MoveDistance (screenWidth);
		currentStand = nextStand;
		nextStand = pendingStand;
		pendingStand = SpawnStand (screenWidth);
	}
}
