using UnityEngine;

/// <summary>
/// The more-games view; it counts as shown while its panel is active, so the panel's own close
/// button also ends it.
/// </summary>
public class MoreGames : MonoBehaviour
{
    public static MoreGames instance;
    public GameObject moreGamesPanel;

    public bool MoreGamesShown
    {
        get { return moreGamesPanel.activeInHierarchy; }
    }

    void Awake()
    {
        instance = this;
    }

    public void ShowMoreGames()
    {
        moreGamesPanel.SetActive(true);
    }
}
