/*
 * Holds run state shared across scenes through Singleton: score, best score, the sound flag,
 * pause, game over and whether the stick may grow. Restart and Quit reset these fields and load
 * Game or Title. GameOver waits 0.2 seconds, then sets isGameOver and saves any new best score to
 * PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class GameManager : Singleton<GameManager>
{
    public bool isPause;
    public bool isGameOver;
    public int score;
    public int bestScore;
    public bool soundOn = true;
    public bool isGrowable = true;

    void Start()
    {
        bestScore = PlayerPrefs.GetInt("BestScore", 0);
        soundOn = PlayerPrefs.GetInt("Sound", 1) == 1;
    }

    public void Restart()
    {
        isGameOver = false;
        isGrowable = true;
        score = 0;
        Singleton<SoundManager>.GetInstance().MakeClickSound();
        SceneManager.LoadScene("Game");
    }

    public void Quit()
    {
        Debug.Log("Yes it is calling");
        isPause = false;
        isGameOver = false;
        score = 0;
        Time.timeScale = 1.0f;
        Singleton<SoundManager>.GetInstance().MakeClickSound();
        SceneManager.LoadScene("Title");
    }

    public void GameOver()
    {
        StartCoroutine(gameOver());
    }

    void SaveData()
    {
        // Only a strictly higher score is saved; a tie leaves PlayerPrefs untouched.
        if (score > bestScore)
        {
            bestScore = score;
            PlayerPrefs.SetInt("BestScore", bestScore);
        }
    }

    public void Score()
    {
        score++;
    }

    IEnumerator gameOver()
    {
        yield return new WaitForSeconds(0.2f);
        isGameOver = true;
        SaveData();
    }
}
