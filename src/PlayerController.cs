/*
 * Walks the player across the stick and judges the landing. Go moves the player right over one
 * second while every FG-tagged BackgroundMove scrolls; AliveCheck then stops the scroll and tests
 * the player's x against the next stand. A hit scores, resets the player, stick and rotator, and
 * advances the stands. A miss starts GameManager's game over, tips the rotator and drops the
 * player, whose fall ends in the dead sound and GameUI's panel.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerController : MonoBehaviour {

	public Rotator rotator;
	public StickController stick;
	public StandSpawner standSpawner;
	public GameUI gameUI;
	public float goOffset = 0.2f;
	Vector3 originalPos;
	Animator animator;
	public Sprite kickImage;
    public GameObject background;
    public AudioClip fallSound;


	// Use this for initialization
	void Start () {
		transform.position = new Vector3 (rotator.transform.position.x - goOffset, transform.position.y, transform.position.z);
		// First places the player goOffset to the left of the rotator, then redefines goOffset as
		// the gap to the stick, which Go adds to the stick length.
		goOffset = Mathf.Abs (stick.transform.position.x - transform.position.x);
		originalPos = transform.position;
		animator = GetComponent<Animator> ();
	}

	public void Go () {
		animator.SetBool ("go", true);
		// Stick length in world units is the collider height times the y scale, for example 2 ×
		// 0.6 = 1.2.
		float length = stick.GetComponent<BoxCollider2D> ().size.y * stick.transform.localScale.y;
		float toX = transform.position.x + length + goOffset;
        foreGroundMove();

        transform.DOMoveX (toX, 1.0f).OnComplete (AliveCheck); 
	}

	void Fall() {
		float toY = transform.position.y - Camera.main.orthographicSize;
		transform.DOMoveY (toY, 0.3f).OnComplete (GameOver);
	}

	void GameOver () {
		Singleton<SoundManager>.GetInstance().MakeDeadSound();
        background.GetComponent<Animator>().enabled = true;
		gameUI.GameOver ();
	}

	void Reset () {
		transform.DOMove (originalPos, 0.5f);
	}

	void AliveCheck () {
		//stop the foreground movement
		foregroundStop();

        animator.SetBool ("go", false);
		animator.SetBool ("kick", false);
		GameObject next = standSpawner.nextStand;
		Vector2 size = next.GetComponent<BoxCollider2D> ().size * next.transform.localScale.x;
		float min = next.transform.position.x - size.x / 2;
		// Example: a stand at x 2 with a 1-wide collider scaled 0.5 spans 1.75 to 2.25. Both
		// bounds are exclusive, so landing exactly on an edge counts as a miss.
		float max = next.transform.position.x + size.x / 2;
		if (transform.position.x > min && transform.position.x < max) {
            Singleton<SoundManager>.GetInstance().MakeScoreSound();
			Singleton<GameManager>.GetInstance ().Score ();
			gameUI.SetScoreText (Singleton<GameManager>.GetInstance().score);
			Reset ();
			stick.Reset ();
			rotator.Reset ();
			standSpawner.MoveStands ();
			// Reopens input for OnClick, which ignores touches while isGrowable is false.
			Singleton<GameManager> .GetInstance().isGrowable = true;
		} else {
            playMusic(fallSound);
            Singleton<GameManager>.GetInstance().GameOver();
			rotator.Fall ();
			Fall ();
		}
	}

    public void foreGroundMove()
    {
        GameObject[] foreground = GameObject.FindGameObjectsWithTag("FG");

        foreach (GameObject fg in foreground)
        {
            fg.GetComponent<BackgroundMove>().moveBackground();
        }
    }

    public void foregroundStop()
    {
        GameObject[] foreground = GameObject.FindGameObjectsWithTag("FG");
        foreach (GameObject fg in foreground)
        {
            fg.GetComponent<BackgroundMove>().stopBackground();
           
        }
    }



public void kick()
	{
		Singleton<SoundManager>.GetInstance().MakeKickSound();
		animator.SetBool ("kick", true);
     
    }

    public void playMusic(AudioClip music)
    {
        if (Singleton<GameManager>.GetInstance().soundOn)
        {
            this.gameObject.GetComponent<AudioSource>().clip = music;
            this.gameObject.GetComponent<AudioSource>().Play();
        }
    }



}
