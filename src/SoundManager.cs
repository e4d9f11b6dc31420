/*
 * Plays every game sound through the one AudioSource in mySources, so each Make call swaps the
 * clip and cuts off whatever was playing. Muting sets the volume to 0 and stores Sound in
 * PlayerPrefs, and the choice is mirrored into GameManager.soundOn. Awake writes a default of 1
 * and Start applies the stored value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : Singleton<SoundManager> {

	public AudioClip clickSound;
	public AudioClip gameOverSound;
	public AudioClip fallSound;
	public AudioClip deadSound;
	public AudioClip scoreSound;
	public AudioClip growSound;
	public AudioClip landingSound;
	public AudioClip kickSound;

	public AudioSource mySources;

	// Use this for initialization
	protected override void Awake () {
		base.Awake ();
		if(!PlayerPrefs.HasKey("Sound"))
		{
			PlayerPrefs.SetInt("Sound",1);
		}
	}
	void Start()
	{

		StartCoroutine(manageSound());

	}

    public void EnableSound()
    {
		MakeClickSound();
        mySources.volume = 1.0f;
        Singleton<GameManager>.GetInstance().soundOn = true;
        PlayerPrefs.SetInt("Sound", 1);
    }

    public void DisableSound()
    {
        mySources.volume = 0;
		Singleton<GameManager>.GetInstance().soundOn = false;
        PlayerPrefs.SetInt("Sound", 0);
    }

    public void MakeClickSound () {
		mySources.clip = clickSound;
		MakeSound ();
	}

	public void MakeGameOverSound () {
		mySources.clip = gameOverSound;
		MakeSound ();
	}

	public void MakeFallSound () {
		mySources.clip = fallSound;
		MakeSound ();
	}

	public void MakeDeadSound () {
		mySources.clip = deadSound;
		MakeSound ();
	}

	public void MakeScoreSound () {
		mySources.clip = scoreSound;
		MakeSound ();
	}

	public void MakeLandingSound () {
		mySources.clip = landingSound;
		MakeSound ();
	}

	public void MakeGrowSound () {
        mySources.clip = growSound;
		// loop stays true until StopGrowSound clears it; the other Make methods leave loop
		// unchanged.
		mySources.loop = true;
		mySources.Play();

	}

	public void StopGrowSound () {
		StopSound ();
		// Stops playback first and then clears loop, so the next clip plays only once.
		mySources.loop = false;
	}

	void MakeSound () {
		mySources.Play ();
	}

	public void MakeKickSound () {
		mySources.clip = kickSound;
		MakeSound ();
	}

	void StopSound () {
		mySources.Stop ();
	}

	IEnumerator manageSound()
	{

		int sound = PlayerPrefs.GetInt("Sound");
		if (sound == 1)
		{

			mySources.volume = 1.0f;

		}
		else
		{
            Debug.Log("Yes");
            mySources.volume = 0f;
			
		}

		// All the work runs before this yield, so the volume is already set during the first Start
		// call.
		yield return 0;
	}

}
