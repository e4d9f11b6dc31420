/*
 * Chooses the level art for a Game scene and fits the background to the camera. Start moves the
 * GameMode index in PlayerPrefs on by one, wrapping to 0 after the last BG slot. It then applies
 * that slot's sprites and darkens the score and help text for some indexes. The background's
 * BoxCollider2D is added by settingForeGroundImages, and it is read only after that call to work
 * out the scale.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class BackgroundScaling : MonoBehaviour
{
    public GameObject background;
    public GameObject foreGroundObject;
    public Sprite[] BG;
    public Sprite[] FG;
    public StandSpawner standSpawn;
    public Text ScoreText, helpText;



    // Use this for initialization
    void Start()
    {
        int lastPlayedId = 0;
        if (!PlayerPrefs.HasKey("GameMode"))
        {
            PlayerPrefs.SetInt("GameMode", 0);

            settingForeGroundImages(BG[0], FG[0]);
        }
        else
        {
            lastPlayedId = PlayerPrefs.GetInt("GameMode");

            // When the stored index is the last BG slot, 0 is saved but the local keeps its old
            // value, so the colour test below sees BG.Length - 1 rather than 0.
            if (lastPlayedId != BG.Length - 1)
            {
                lastPlayedId++;
                PlayerPrefs.SetInt("GameMode", lastPlayedId);
                settingForeGroundImages(BG[lastPlayedId], FG[lastPlayedId]);
            }
            else
            {
                PlayerPrefs.SetInt("GameMode", 0);
                settingForeGroundImages(BG[0], FG[0]);
            }
        }

        if (lastPlayedId == 0 || lastPlayedId == 1 || lastPlayedId == 2 || lastPlayedId == 5 || lastPlayedId == 8 || lastPlayedId == 9)
        {
            ScoreText.color = Color.black;
            helpText.color = Color.black;
        }

        float width = background.GetComponent<BoxCollider2D>().size.x;
        float height = background.GetComponent<BoxCollider2D>().size.y;

        float worldScreenHeight = Camera.main.orthographicSize * 2.0f;
        float worldScreenWidth = worldScreenHeight * Camera.main.aspect;

        float sizeX = worldScreenWidth / width;
        float sizeY = worldScreenHeight / height;

        // Example: orthographic size 5 and aspect 0.5625 give a 5.625 by 10 view, and a 5.625 by
        // 10 collider gives 1 and 1. The scale becomes 0.94 by 1.3, and the check below then
        // resets y to 1.
        background.transform.localScale = new Vector3(sizeX - 0.06f, sizeY + 0.3f, 1f);

        if (background.transform.localScale.x > 0.8f)
        {
            if (background.transform.localScale.x < 0.95f)
            {
                Debug.Log("Reassign");
                background.transform.localScale = new Vector3(background.transform.localScale.x, 1f, 1f);
            }
        }
    }
    /// <summary>
    /// The first two children of foreGroundObject both get the same fg sprite.
    /// </summary>
    public void settingForeGroundImages(Sprite bg, Sprite fg)
    {
        background.GetComponent<SpriteRenderer>().sprite = bg;
        background.AddComponent<BoxCollider2D>();

        foreGroundObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = fg;
        foreGroundObject.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = fg;
    }
}
