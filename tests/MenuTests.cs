/*
 * Builds the menu scenes out of plain objects and checks them over engine time: splash fades, the
 * music object kept across loads, level buttons, rate-us, level loading, the reward and exit
 * popups, the title menu, mode and level selection, and the dancing clown. Menu, Select, Title,
 * Music and Splash each create one script with the panels and buttons it reads. On encodes active
 * states as a string of 1s and 0s, while Loaded and Urls report scene loads and opened links.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : TestScene
{
    static AudioClip Tap => Resources.Load<AudioClip>("Audio/Tap");

    internal static GameObject Obj(Transform parent, bool active = true, params Type[] types)
    {
        var go = Make("o", types);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    internal static T New<T>(bool active = true) where T : Component => Obj(null, active, typeof(T)).GetComponent<T>();

    /// <summary>
    /// There is one character per object in argument order, so "01" means the first is inactive and
    /// the second active.
    /// </summary>
    internal static string On(params GameObject[] objects) => string.Concat(objects.Select(o => o.activeSelf ? 1 : 0));

    static (float, float) Alpha(Image a, Image b) => (a.canvasRenderer.GetAlpha(), b.canvasRenderer.GetAlpha());

    static string Urls() => string.Join(" ", Application.openedURLs.Select(u => u.Split('/').Last()));

    static string Loaded()
    {
        // Unity completes LoadScene in the following frame, so one step is run before the active
        // scene's name is read.
        Engine.Step();
        return SceneManager.GetActiveScene().name;
    }

    static MainMenuController Menu()
    {
        var m = Add<MainMenuController>();
        m.gameObject.AddComponent<AudioSource>();
        m.Button_Sound = Tap;
        var t = m.transform;
        var tween = typeof(EasyTween);
        m.MMPanel = Obj(t);
        m.LSPanel = Obj(t, false);
        m.loading = Obj(t, false);
        m.appExitPopUp = Obj(t, false);
        m.FadePanel = Obj(t, false, tween);
        m.rateUsPanel = Obj(t, false, tween);
        m.rewardPanel = Obj(t, false, tween);
        Obj(m.rewardPanel.transform, true, typeof(Text));
        m.MMItems = new[] { Obj(m.MMPanel.transform, false, typeof(PlayUIAnim), tween) };
        m.LSItems = new[] { Obj(m.LSPanel.transform, false, typeof(PlayUIAnim), tween) };
        m.allLevels = Enumerable.Range(0, 10).Select(i => Obj(t, true, typeof(Button))).ToArray();
        Array.ForEach(m.allLevels, b => b.GetComponent<Button>().interactable = false);
        return Activate(m);
    }

    static LevelSelectManager Select()
    {
        var s = Add<LevelSelectManager>();
        s.gameObject.AddComponent<AudioSource>();
        s.loadingImage = Obj(null, false);
        // locks is a child of an object named Locks and gets nine children, as many as there are
        // level buttons.
        var locks = Obj(Make("Locks").transform);
        for (int i = 0; i < 9; i++) Obj(locks.transform);
        s.levelBtns = Enumerable.Range(0, 9).Select(i => New<Button>(false)).ToArray();
        Activate(s);
        Engine.Step();
        return s;
    }

    static string Press(Action<LevelSelectManager> press)
    {
        press(Select());
        return Loaded();
    }

    static MainMenuManager Title()
    {
        var title = Add<MainMenuManager>();
        title.gameObject.AddComponent<AudioSource>();
        title.soundBtn = New<Button>();
        title.muteBtn = New<Button>();
        Activate(title);
        Engine.Step();
        return title;
    }

    static AudioSource Music()
    {
        var music = Make("SoundManager", typeof(AudioSource)).GetComponent<AudioSource>();
        music.clip = Tap;
        music.gameObject.AddComponent<SoundManager>();
        return music;
    }

    static PiranhaScript Splash(out Image bg)
    {
        var p = Add<PiranhaScript>();
        p.Logo = New<Image>();
        bg = New<Image>();
        p.BG = bg.gameObject;
        (p.ParentObject, p.BGMainMenuSound) = (Obj(null), Obj(null, false));
        bg.canvasRenderer.SetAlpha(0);
        return Activate(p);
    }

    [Fact]
    public void SplashFadesInAndOutOnlyOnFirstAwake()
    {
        var p = Splash(out var bg);
        var logo = p.Logo;
        // The logo starts at alpha 0 and is about half faded in at 2.5 s; both images are opaque
        // at 5.5 s and transparent at 8.5 s.
        Assert.Equal(0, logo.canvasRenderer.GetAlpha());
        Engine.Run(2.5f);
        Assert.InRange(logo.canvasRenderer.GetAlpha(), 0.4f, 0.6f);
        Engine.Run(3);
        Assert.Equal((1f, 1f), Alpha(logo, bg));
        Engine.Run(3);
        Assert.Equal((0f, 0f), Alpha(logo, bg));
        Assert.Equal("01", On(p.ParentObject, p.BGMainMenuSound));
        // After 5 s the second splash leaves the logo opaque and the background at the 0 that
        // Splash gave it, with BG and ParentObject inactive.
        p = Splash(out bg);
        Engine.Run(5);
        Assert.Equal((1f, 0f), Alpha(p.Logo, bg));
        Assert.Equal("00", On(p.BG, p.ParentObject));
    }

    [Fact]
    public void MusicSurvivesLoadsPlaysAfterFiveSecondsOnce()
    {
        var music = Music();
        Engine.Run(4.9f);
        SceneManager.LoadScene("Level2");
        Engine.Step();
        // Nothing plays by 4.9 s, even across the scene load; the single play comes at 5 s.
        Assert.Empty(music.played);
        Engine.Run(0.1f);
        Assert.Single(music.played);
        var copy = Music();
        Engine.Step();
        // UnityEngine.Object's == treats a destroyed object as null, so the second music object is
        // gone after one step while the first lives on.
        Assert.True(copy == null && music);
    }

    [Fact]
    public void MenuStartOpensUnlockedLevelsAndAnimatesItems()
    {
        PlayerPrefs.SetInt("LevelsUnlocked", 3);
        var m = Menu();
        Engine.Step();
        // LevelsUnlocked 3 makes the first three of ten buttons interactable; the trailing 11 is
        // FadePanel and the first MM item.
        Assert.Equal("1110000000 11", string.Concat(m.allLevels.Select(b => b.GetComponent<Button>().interactable ? 1 : 0)) + " " + On(m.FadePanel, m.MMItems[0]));
        Assert.Contains("ConsoliAds: banner BOTTOM", logs);
        Assert.Contains("GameAnalytics: progression Start MainMenu", logs);
    }

    [Theory]
    [InlineData(2, 0, "10100")]
    [InlineData(1, 0, "00101")]
    [InlineData(2, 1, "00100")]
    public void PlayShowsRateUsAfterTwoUnratedLoadsThenLevels(int loads, int rated, string shownAndLoads)
    {
        PlayerPrefs.SetInt("NUMBER", loads);
        PlayerPrefs.SetInt("RATED", rated);
        var m = Menu();
        Engine.Run(1);
        m.PlayButton();
        Engine.Run(1.1f);
        // The string holds rate-us, MMPanel, loading and LSPanel, then NUMBER. Two unrated loads
        // show rate-us and reset NUMBER to 0, and one load goes straight to loading and keeps
        // NUMBER at 1. A rated player at two loads gets no rate-us, while NUMBER still resets.
        Assert.Equal(shownAndLoads, On(m.rateUsPanel, m.MMPanel, m.loading, m.LSPanel) + PlayerPrefs.GetInt("NUMBER"));
        Engine.Run(4);
        Assert.Contains("ConsoliAds: interstitial ON_MAIN_MENU_PLAY", logs);
        // Four seconds on, loading has given way to the level-select panel and its item.
        Assert.Equal("0011", On(m.MMPanel, m.loading, m.LSPanel, m.LSItems[0]));
        m.BackToMM();
        Engine.Run(1.1f);
        Assert.Equal("100", On(m.MMPanel, m.LSPanel, m.LSItems[0]));
    }

    [Theory]
    [InlineData(1, "", 11)]
    [InlineData(2, "Level2", -1)]
    public void LevelOneLoadsByIndexOthersByName(int level, string name, int index)
    {
        PlayerPrefs.SetInt("NUMBER", 1);
        var m = Menu();
        Engine.Step();
        m.LoadLevel(level);
        Engine.Run(1);
        // NUMBER goes from 1 to 2 and LastLoadedLevel takes the level, so level 1 gives "0112".
        Assert.Equal("01" + level + 2, On(m.MMPanel, m.loading) + PlayerPrefs.GetInt("LastLoadedLevel") + PlayerPrefs.GetInt("NUMBER"));
        Engine.Run(9.9f);
        Assert.True(m);
        Engine.Run(0.2f);
        var scene = SceneManager.GetActiveScene();
        // The scene changes between 10.9 and 11.1 s after LoadLevel. Level 1 comes up by build
        // index 11 with no name, and level 2 by the name Level2 with index -1.
        Assert.Equal((name, index), (scene.name, scene.buildIndex));
    }

    [Fact]
    public void RewardedPopupTellsRewardAndVideoLoadsLevel()
    {
        var m = Menu();
        m.levelSelected = 4;
        m.ShowRewardedPopup();
        Assert.True(m.rewardPanel.activeSelf);
        Assert.Equal("Watch video to be rewarded with a weapon!", m.rewardPanel.GetComponentInChildren<Text>().text);
        m.WatchVideoPressed();
        Engine.Run(1.1f);
        // LastLoadedLevel takes levelSelected, 4, about a second after the video is chosen.
        Assert.Equal(4, PlayerPrefs.GetInt("LastLoadedLevel"));
    }

    [Fact]
    public void ExitPopupAnswersAndLinksOpen()
    {
        var m = Menu();
        m.AppExitClicked("popup");
        m.AppExitClicked("Maybe");
        // Opening the popup hides the main panel; Maybe keeps the popup open and No closes it.
        Assert.Equal("01", On(m.MMPanel, m.appExitPopUp));
        m.AppExitClicked("No");
        Assert.Equal("10", On(m.MMPanel, m.appExitPopUp));
        m.More();
        m.Rate();
        m.PrivacyPolicy();
        Assert.Equal("dev?id=DEVELOPER_ID details?id=APP_ID privacy.html", Urls());
        Assert.Equal(1, PlayerPrefs.GetInt("RATED"));
        m.AppExitClicked("Yes");
        Assert.Contains(logs, l => l.Contains("Application ending after"));
    }

    [Fact]
    public void TitleMenuTogglesMusicOpensPagesAndScenes()
    {
        var music = Music();
        var title = Title();
        string Sound(bool on)
        {
            title.ToggleSound(on);
            return music.isPlaying + On(title.soundBtn.gameObject, title.muteBtn.gameObject);
        }
        // Each string is isPlaying followed by the active states of the sound and mute buttons.
        Assert.Equal("True10", Sound(true));
        Assert.Equal("False01", Sound(false));
        title.More();
        title.RateUs();
        title.PlayGame();
        Assert.Equal("dev?id=DEVELOPER_ID details?id=com.example.game", Urls());
        Assert.Equal("ModeSelection", Loaded());
        Title().ShopButtonClicked();
        Assert.Equal("Shop1", Loaded());
    }

    [Fact]
    public void ModeOpensItsLevelsNeverPastTen()
    {
        PlayerPrefs.SetInt("EasyUnlockedLevels", 3);
        PlayerPrefs.SetInt("HardUnlockedLevels", 12);
        Assert.Equal("LevelSelect", Press(s => s.ModeSelection("Hard")));
        var select = Select();
        // Hard has 12 levels unlocked but there are only nine buttons: all nine show, all nine
        // locks stay hidden, and no log line starts with System.
        Assert.Equal("111111111 000000000", On(select.levelBtns.Select(b => b.gameObject).ToArray()) + " " + On(select.lockBtns));
        Assert.DoesNotContain(logs, l => l.StartsWith("System."));
        select.SelectLevel(2);
        Assert.True(select.loadingImage.activeSelf);
        Assert.Equal("MainGame", Loaded());
        Assert.Equal(("Hard", 2), (PlayerPrefs.GetString("CurrentMode"), PlayerPrefs.GetInt("level")));
        Assert.Equal("ModeSelection", Press(s => s.BackToMode()));
        Assert.Equal("MainMenu", Press(s => s.BackToMain()));
    }

    [Fact]
    public void ClownDancesAndTeleportsInTurnWithLaughs()
    {
        var camera = Make("Main Camera", typeof(AudioSource)).GetComponent<AudioSource>();
        var clown = Make("Clown", typeof(Animator)).AddComponent<KaneTheClownMenu>();
        clown.clownLaugh = clown.clownLaugh2 = Tap;
        clown.pointsToTeleportTo = Enumerable.Range(1, 3).Select(i => Obj(null).transform).ToArray();
        for (int i = 0; i < 3; i++) clown.pointsToTeleportTo[i].position = new Vector3(i + 1, 0, 0);
        Engine.Step();
        Assert.True(clown.GetComponent<Animator>().GetBool("Dancing"));
        // Runs add up: x is 0 at 9.9 s, then 1, 2 and 3 at 10.1, 18.1 and 26.1 s, and back to 1 at
        // 34.1 s. So the points are visited in turn and wrap around.
        Assert.Equal(new float[] { 0, 1, 2, 3, 1 }, new[] { 9.9f, 0.2f, 8, 8, 8 }.Select(time => { Engine.Run(time); return clown.transform.position.x; }).ToArray());
        // Four plays are expected on the Main Camera's source, as many as the teleports above.
        Assert.Equal(4, camera.played.Count);
    }
}
