/*
 * Grows the stick while a touch is held and hands over to the rotator on release. StopScale also
 * blocks further growth through GameManager.isGrowable.
 */
using UnityEngine;

public class StickController : MonoBehaviour {
	public Rotator rotator;
	public bool isScaling;
	float length;

	// Use this for initialization
	void Start () {
		isScaling = false;
		length = GetComponent<BoxCollider2D> ().size.y;
		Reset ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isScaling) {
			Scale ();
		}
	}

	public void Reset () {
		transform.localScale = new Vector3 (1, 0, 1);
	}

	public void ToScale () {
		isScaling = true;
		rotator.transform.eulerAngles = Vector3.zero;
		Reset ();
	}

	public void StopScale () {
		isScaling = false;
		Singleton<GameManager>.GetInstance().isGrowable = false;
        rotator.Rotate ();
	}

	void Scale () {
		transform.localScale += Vector3.up * 0.6f * Time.deltaTime;
		// Keeps the base fixed: with collider height 2 and y scale 0.6, the centre sits at 0.6.
		transform.localPosition = Vector3.up * length / 2 * transform.localScale.y;
	}
}
