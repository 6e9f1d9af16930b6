/*
 * Checks NGUI behaviour by running frames of the shared player loop: a MovieGUIAnimation banner
 * whose tween finish starts the next banner through an EventDelegate, and HeroInfoColor laying out
 * its active stars in a UIGrid, driven by a click on a UIButton. Every test removes the objects it
 * builds.
 */
using UnityEngine;
using Xunit;

// Runs frames of the shared player loop, so it must not run beside other frame-running tests.
[Collection("PlayerLoop")]
public class NguiTests
{
    /// <summary>
    /// Each frame advances the loop by 0.1 s, so three frames cover 0.3 s.
    /// </summary>
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++) PlayerLoop.RunFrame(0.1f);
    }

    /// <summary>
    /// Builds one banner: a disabled scale tween from 0 to 1 over 0.5 s, a MovieGUIAnimation shown
    /// for 1 s, and a child label for the text.
    /// </summary>
    static MovieGUIAnimation Banner(string name)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<UIPlayTween>();
        TweenScale scale = go.AddComponent<TweenScale>();
        scale.from = Vector3.zero;
        scale.to = Vector3.one;
        scale.duration = 0.5f;
        scale.enabled = false;
        MovieGUIAnimation banner = go.AddComponent<MovieGUIAnimation>();
        banner.time = 1f;
        banner.hintLabel = NGUITools.AddChild(go).AddComponent<UILabel>();
        return banner;
    }

    [Fact]
    public void BannerTweenPlaysOverFramesAndItsFinishStartsTheNextBanner()
    {
        Time.timeScale = 1f; // an earlier fight may have left it sped up or slowed
        MovieGUIAnimation first = Banner("first"), second = Banner("second");
        UIPlayTween firstTween = first.GetComponent<UIPlayTween>();
        // Binds the second banner's Play method to the first tween's finish, with the notice text
        // as its first argument.
        EventDelegate next = new EventDelegate(second, "Play");
        next.parameters[0].value = "next notice";
        firstTween.onFinished.Add(next);
        int over = 0;
        System.Action onOver = () => over++;
        // Counts how often a banner reports that it has finished.
        Messenger.AddListener("MovieGUIPlayOver", onOver);

        first.Play("hello");
        Assert.Equal("hello", first.hintLabel.text);
        Frames(3);
        // After 0.3 s of a 0.5 s tween, the scale must be partway, neither at the start nor at the
        // end.
        Assert.InRange(first.transform.localScale.x, 0.1f, 0.9f);
        Assert.Equal("", second.hintLabel.text);
        // By 0.6 s the first tween has ended, and its finish has started the second banner with
        // its text.
        Frames(3);
        Assert.Equal(Vector3.one, first.transform.localScale);
        Assert.Equal("next notice", second.hintLabel.text);
        Assert.True(second.GetComponent<TweenScale>().enabled);
        // At 1.2 s the first banner has passed its 1 s, but the second, started near 0.5 s, has
        // not, so exactly one finish has been reported.
        Frames(6);
        Assert.Equal(1, over);

        Messenger.RemoveListener("MovieGUIPlayOver", onOver);
        Object.DestroyImmediate(first.gameObject);
        Object.DestroyImmediate(second.gameObject);
    }

    [Fact]
    public void StarGridLaysOutActiveStarsAndAClickedButtonChangesTheCount()
    {
        GameObject card = new GameObject("card");
        HeroInfoColor info = card.AddComponent<HeroInfoColor>();
        info.starGrid = NGUITools.AddChild(card).AddComponent<UIGrid>();
        // Cells 30 wide and 40 tall, two to a line.
        info.starGrid.cellWidth = 30f;
        info.starGrid.cellHeight = 40f;
        info.starGrid.maxPerLine = 2;
        info.stars = new GameObject[5];
        for (int i = 0; i < 5; i++)
            info.stars[i] = NGUITools.AddChild(info.starGrid.gameObject).AddComponent<UISprite>().gameObject;

        // Three stars active: star 1 sits at column 1 of row 0 (30, 0) and star 2 at column 0 of
        // row 1 (0, -40).
        info.SetStarCnt(3);
        Assert.Equal(3, info.starGrid.GetChildList().Count);
        Assert.Equal(new Vector3(30f, 0f, 0f), info.stars[1].transform.localPosition);
        Assert.Equal(new Vector3(0f, -40f, 0f), info.stars[2].transform.localPosition);

        UIButton button = NGUITools.AddChild(card).AddComponent<UIButton>();
        EventDelegate setCount = new EventDelegate(info, "SetStarCnt");
        setCount.parameters[0].value = 5;
        button.onClick.Add(setCount);
        // A disabled button's Click returns false and does not run its delegate, so the count
        // stays 3.
        button.isEnabled = false;
        Assert.False(UICamera.Click(button.gameObject));
        Assert.Equal(3, info.starGrid.GetChildList().Count);
        button.isEnabled = true;
        Assert.True(UICamera.Click(button.gameObject));
        Assert.Equal(5, info.starGrid.GetChildList().Count);
        // With five stars, star 4 is at index 4, which is row 2 and column 0, so (0, -80).
        Assert.Equal(new Vector3(0f, -80f, 0f), info.stars[4].transform.localPosition);

        Object.DestroyImmediate(card);
    }
}
