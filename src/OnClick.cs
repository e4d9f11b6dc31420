/*
 * Turns the first touch into stick control. Each frame, while the game is not over and GameManager
 * allows growth, a press starts the stick growing with a looping sound and a release stops it.
 * StickController.StopScale then clears isGrowable, so touches are ignored until PlayerController
 * lands and sets it again. The first release in a scene also plays an Animator clip on the help
 * text.
 */
using UnityEngine;

public class OnClick : MonoBehaviour
{

    public StickController stick;
    public Rotator rotator;
    public PlayerController player;
    public GameObject helpText;
    bool isClicked;
    public bool start;
    Transform nextStand;

    // Update is called once per frame
    void Update()
    {
        if (!Singleton<GameManager>.GetInstance().isGameOver
            && Singleton<GameManager>.GetInstance().isGrowable
            && Input.touchCount > 0)
        {
            // Only touches[0] is read; any extra fingers are ignored.
            Touch touch = Input.touches[0];
            if (touch.phase == TouchPhase.Began)
            {
                // isClicked pairs each Began with one Ended or Canceled, so a release without a
                // matching press does nothing.
                if (!isClicked)
                {
                    isClicked = true;
                    Singleton<SoundManager>.GetInstance().MakeGrowSound();
                    stick.ToScale();
                }
            }
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                if (isClicked)
                {
                    isClicked = false;
                    Singleton<SoundManager>.GetInstance().StopGrowSound();
                    stick.StopScale();

                    if (!start)
                    {
                        int lastPlayedId = PlayerPrefs.GetInt("GameMode");
                        // This is the same index set for which BackgroundScaling colours the text
                        // black; those indexes play HideText and the rest play HideText1.
                        if (lastPlayedId == 0 || lastPlayedId == 1 || lastPlayedId == 2 || lastPlayedId == 5 || lastPlayedId == 8 || lastPlayedId == 9)
                        {
                            helpText.GetComponent<Animator>().enabled = true;
                            helpText.GetComponent<Animator>().Play("HideText");
                        }
                        else
                        {
                            helpText.GetComponent<Animator>().enabled = true;
                            helpText.GetComponent<Animator>().Play("HideText1");
                        }
                        start = true;
                    }
                }
            }
        }
    }
}
