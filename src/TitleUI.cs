/*
 * Runs the title screen. Start writes SBADS = 0 if it is absent, publishes itself as instance,
 * sets the sound button's alpha from the Sound preference, previews the next level's art, and
 * wires the play button, which loads Game with GameManager's flags reset. Escape closes the help
 * panel if it is open, otherwise the exit panel, otherwise opens the exit panel unless the
 * more-games view is showing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class TitleUI : MonoBehaviour
{
    public Button playButton;
    public GameObject soundButton;
    public GameObject exitPanel;
    public GameObject background;
    public GameObject foreground;
    public Sprite[] BG;
    public Sprite[] FG;
    public GameObject helpPanel;
    public GameObject netPopUP;
    public Animator logoAnimator;
    public static TitleUI instance;
    public bool moreGamesWindow;


    // Use this for initialization
    void Start()
    {
        if (!PlayerPrefs.HasKey("SBADS"))
        {
            PlayerPrefs.SetInt("SBADS", 0);
        }
        instance = this;
        // Cleared on each title load; FindNet sets it from a worker thread once its probe returns
        // text.
        moreGamesWindow = false;
        soundButtonManage();
        settingBackgroundImages();

        playButton.onClick.AddListener(() => PlayGame());
        soundButtonManage();

        // Reaches GameManager through the object tagged GM rather than through
        // Singleton.GetInstance.
        GameObject.FindGameObjectWithTag("GM").GetComponent<GameManager>().isGameOver = false;
    }



    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (helpPanel.activeInHierarchy)
                helpPanel.SetActive(false);
            else if (exitPanel.activeInHierarchy)
            {
                exitPanel.SetActive(false);
            }
            else if (!exitPanel.activeInHierarchy && !MoreGames.instance.MoreGamesShown)
            {
                exitPanel.SetActive(true);

            }
        }


    }

    void PlayGame()
    {
        Singleton<SoundManager>.GetInstance().MakeClickSound();

        Singleton<GameManager>.GetInstance().isGrowable = true;
        Singleton<GameManager>.GetInstance().isGameOver = false;
        SceneManager.LoadScene("Game");
    }




    public void onClickHide(GameObject panel)
    {
        panel.SetActive(false);
    }



    public void onClickShow(GameObject panel)
    {
        panel.SetActive(true);
    }

    public void quitGame()
    {
        Application.Quit();
    }

    public void SoundButtonClick()
    {

        if (Singleton<GameManager>.GetInstance().soundOn)
        {
            // SoundManager writes the Sound preference first and soundButtonManage then reads it,
            // so this order matters.
            Singleton<SoundManager>.GetInstance().DisableSound();
            soundButtonManage();
        }
        else
        {
            Singleton<SoundManager>.GetInstance().EnableSound();
            soundButtonManage();
        }

    }

    public void soundButtonManage()
    {

        int sound = PlayerPrefs.GetInt("Sound");
        if (sound == 1)
        {
            soundButton.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);


        }
        else
        {
            // The same white at about one-third opacity marks sound as off.
            soundButton.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.352f);


        }
    }

    public void moreGames()
    {
        MoreGames.instance.ShowMoreGames();
    }

    public void settingBackgroundImages()
    {

        // Without a GameMode key the inspector sprites stay as they are, while BackgroundScaling
        // treats that case as index 0.
        if (PlayerPrefs.HasKey("GameMode"))
        {
            int lastLevel = PlayerPrefs.GetInt("GameMode");
            lastLevel += 1;
            // Previews the index that follows the stored one, wrapping after 9: a stored 9 becomes
            // 10, then 0.
            if (lastLevel > 9)
            {
                lastLevel = 0;
                background.GetComponent<Image>().sprite = BG[lastLevel];
                foreground.GetComponent<Image>().sprite = FG[lastLevel];
            }
            else
            {
                background.GetComponent<Image>().sprite = BG[lastLevel];
                foreground.GetComponent<Image>().sprite = FG[lastLevel];
            }

            // This is the same index set for which BackgroundScaling colours the game text black.
            if (lastLevel == 0 || lastLevel == 1 || lastLevel == 2 || lastLevel == 5 || lastLevel == 8 || lastLevel == 9)
            {
                logoAnimator.SetBool("Black", true);
            }
        }
    }

    public void buttonClick()
    {
        Singleton<SoundManager>.GetInstance().MakeClickSound();
    }


}
