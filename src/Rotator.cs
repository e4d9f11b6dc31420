/*
 * Pivots the stick. Rotate plays the kick, waits 0.4 seconds, then turns to -90 degrees over 0.5
 * seconds and calls player.Go. Fall turns to -180 instead. isRotating stays true while either
 * tween runs.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class Rotator : MonoBehaviour {

	public bool isRotating;
	public PlayerController player;
	public GameObject stand;
	// Use this for initialization
	void Start ()
	{
		Reset ();
	}
	
	public void Reset ()
	{
		// The left screen edge plus half the stand collider width plus 0.5; for example, size 5,
		// aspect 0.5625 and width 1 give -2.8125 + 0.5 + 0.5 = -1.8125.
		float fromX = -Camera.main.orthographicSize * Camera.main.aspect + stand.GetComponent<BoxCollider2D>().size.x/2 + 0.5f;
		transform.position = new Vector3 (fromX, transform.position.y, transform.position.z);
	}

	public void Rotate () {
		isRotating = true;
		StartCoroutine(kickStand());
	}

	public void Fall () {
		isRotating = true;
		transform.DORotate(new Vector3(0, 0, -180f), 0.1f).OnComplete (OnFallComplete);
	}

	void OnRotateComplete () {
		Singleton<SoundManager>.GetInstance().MakeLandingSound();
		player.Go ();
		isRotating = false;
	}

	void OnFallComplete () {
		isRotating = false;
	}

	IEnumerator kickStand()
	{ 
		player.kick();
		yield return new WaitForSeconds(0.4f);
		transform.DORotate(new Vector3(0, 0, -90f), 0.5f).OnComplete (OnRotateComplete);
	}
}
