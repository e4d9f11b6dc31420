/*
 * Drives the Game scene's score display and game-over panel. Start hides the panel, wires the play
 * and home buttons to GameManager's Restart and Quit, shows the current score, and starts
 * background music if sound is on. GameOver waits 1.5 seconds, fills the panel from GameManager,
 * then uses the SBADS preference to decide between showing an interstitial and hiding the no-ads
 * button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{
    public GameObject gameOverPanel;
    public Button playButton;
    public Button homeButton;
    public Text scoreText;
    public Text resultScore;
    public Text resultBestScore;
    public AudioClip backgroundMusic;
    public GameObject netPopUP;
    public GameObject noaddsButton;

    void Start()
    {
        gameOverPanel.SetActive(false);

        SetupButton();

        scoreText.text = string.Empty + Singleton<GameManager>.GetInstance().score;

        playMusic(backgroundMusic);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (netPopUP.activeInHierarchy)
                netPopUP.SetActive(false);
        }
    }

    public void SetScoreText(int score)
    {
        scoreText.text = string.Empty + score;
    }

    void SetupButton()
    {
        playButton.onClick.AddListener(() => Restart());
        homeButton.onClick.AddListener(() => Quit());
    }

    void Restart()
    {
        Singleton<SoundManager>.GetInstance().MakeClickSound();
        // GameManager.Restart plays the click again on the same SoundManager source, which
        // restarts it.
        Singleton<GameManager>.GetInstance().Restart();
    }

    void Quit()
    {
        PlayerPrefs.SetInt("OldDalmetix", 1);
        Singleton<SoundManager>.GetInstance().MakeClickSound();
        Singleton<GameManager>.GetInstance().Quit();

    }
    public void GameOver()
    {
        StartCoroutine(showGameOver());
    }

    IEnumerator showGameOver()
    {
        // By this point GameManager's 0.2-second save has already run, because PlayerController
        // calls it before a 0.3-second fall that ends in this call, so bestScore is current.
        yield return new WaitForSeconds(1.5f);
        gameOverPanel.SetActive(true);

        resultScore.text = string.Empty + Singleton<GameManager>.GetInstance().score;
        resultBestScore.text = string.Empty + Singleton<GameManager>.GetInstance().bestScore;

        // SBADS reads as 0 when it is absent, and TitleUI also writes 0 on first start.
        if (PlayerPrefs.GetInt("SBADS") == 0)
        {
            GameAdds.instance.admobInterstitial();
        }
        else
        {
            noaddsButton.SetActive(false);
        }

    }

    public void moreGames()
    {
        MoreGames.instance.ShowMoreGames();
    }

    public void playMusic(AudioClip music)
    {
        if (Singleton<GameManager>.GetInstance().soundOn)
        {
            this.gameObject.GetComponent<AudioSource>().clip = music;
            this.gameObject.GetComponent<AudioSource>().Play();
        }
    }

    public void buttonClick()
    {
        Singleton<SoundManager>.GetInstance().MakeClickSound();
    }
}
