/*
 * Checks the rules several jobs rest on: how much of a page the probe reads, how the saved
 * GameMode picks the next background, when the best score is written, and what turning ads off
 * changes.
 */
using System.Net;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules the jobs rest on, related cases grouped.</summary>
public class RuleTests : SceneTest
{
    [Fact]
    public void ProbeReadsAtMost80CharactersOfA2xxPageAndNothingElse()
    {
        Open();
        FindNet net = Find<FindNet>("FindNet");
        // The page is 70 a then 30 b, so the expected 80 characters are all the a's and the first
        // 10 b's.
        string page = new string('a', 70) + new string('b', 30);
        int port = ClosedPort();
        string url = "http://127.0.0.1:" + port + "/";
        // Both 2xx statuses, 200 and 299, return the cut text; 404 returns empty, and so does a
        // request that nothing answers once the listener is gone.
        using (Serve(port, 200, page)) Assert.Equal(page.Substring(0, 80), net.GetHtmlFromUri(url));
        using (Serve(port, 299, page)) Assert.Equal(page.Substring(0, 80), net.GetHtmlFromUri(url));
        using (Serve(port, 404, page)) Assert.Equal(string.Empty, net.GetHtmlFromUri(url));
        Assert.Equal(string.Empty, net.GetHtmlFromUri(url));
    }

    [Theory]
    [InlineData(9, 0, true)]
    [InlineData(2, 3, false)]
    public void TitlePreviewsTheNextBackgroundWrappingAfter9(int saved, int shown, bool black)
    {
        // A saved 9 wraps to preview background 0 with the logo's Black flag set, while a saved 2
        // previews 3.
        PlayerPrefs.SetInt("GameMode", saved);
        Open();
        Assert.Same(TitleUI.instance.BG[shown], Find<Image>("background").sprite);
        Assert.Equal(black, TitleUI.instance.logoAnimator.GetBool("Black"));
    }

    [Theory]
    [InlineData(9, 0, true, "HideText")]
    [InlineData(2, 3, false, "HideText1")]
    [InlineData(4, 5, true, "HideText")]
    public void GameAdvancesTheBackgroundAndDarkensTextOnDarkOnes(int saved, int shown, bool black, string hide)
    {
        // Backgrounds 0 and 5 turn the score and help text black and hide them with HideText;
        // background 3 uses HideText1.
        PlayerPrefs.SetInt("GameMode", saved);
        Play();
        Assert.Equal(shown, PlayerPrefs.GetInt("GameMode"));
        BackgroundScaling scaling = Find<BackgroundScaling>("BackgroundScaling");
        Assert.Same(scaling.BG[shown], scaling.background.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(black, Find<Text>("Score").color.Equals(Color.black));
        Assert.Equal(black, Find<Text>("helpText").color.Equals(Color.black));
        Host.Hold(0.1f);
        Assert.Equal(new[] { hide }, Find<Animator>("helpText").played);
    }

    [Fact]
    public void BestScoreIsWrittenOnlyWhenBeaten()
    {
        // A saved best of 2 holds through a game scoring 1, and a later game scoring 3 rewrites
        // both the field and the pref.
        PlayerPrefs.SetInt("BestScore", 2);
        Play();
        ScoreThenMiss(1);
        Assert.Equal((2, 2), (GM.bestScore, PlayerPrefs.GetInt("BestScore")));
        Assert.Equal("2", Find<Text>("resultBestScore").text);
        Host.Tap("restart");
        Host.Run(0.1f);
        ScoreThenMiss(3);
        Assert.Equal((3, 3), (GM.bestScore, PlayerPrefs.GetInt("BestScore")));
    }

    [Fact]
    public void AdsOffHidesTheNoAdsButtonInsteadOfShowingAnInterstitial()
    {
        // With SBADS set to 1 the panel still opens, but the noads button is absent and no
        // interstitial is triggered.
        PlayerPrefs.SetInt("SBADS", 1);
        Play();
        ScoreThenMiss(0);
        Assert.True(IsOpen("gameOverPanel"));
        Assert.False(IsOpen("noads"));
        Assert.False(GameAdds.instance.adsTrigger);
    }
}
