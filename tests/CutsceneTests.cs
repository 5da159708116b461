/*
 * Runs three scripted sequences of the game on the test engine and checks what is on or off as
 * time passes: the chained intro cutscenes, the opening of a cutscene level, and the pre-level
 * intro with its blur, animations and skip button. Off, Manager and Intro build each scene by
 * hand, setting private fields through reflection. On, Any and Has then look the objects up again
 * by name with GameObject.Find.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class CutsceneTests : TestScene
{
    /// <summary>
    /// Names get the index appended, so Off(3, "Cut") gives Cut0, Cut1 and Cut2, all made inactive.
    /// </summary>
    static GameObject[] Off(int count, string name, params Type[] types) => Enumerable.Range(0, count).Select(i =>
    {
        var go = Make(name + i, types);
        go.SetActive(false);
        return go;
    }).ToArray();

    /// <summary>
    /// On needs every space-separated name to be found, while Any needs just one.
    /// </summary>
    static bool On(string names) => names.Split(' ').All(n => GameObject.Find(n));

    static bool Any(string names) => names.Split(' ').Any(n => GameObject.Find(n));

    /// <summary>
    /// Besides T on an object named Manager, the scene holds a UIController with inactive Fade0 and
    /// Tutorial0 panels, and a Minimap whose GUIManager starts disabled.
    /// </summary>
    static T Manager<T>() where T : Component
    {
        var ui = Make("UIController", typeof(UIController)).GetComponent<UIController>();
        ui.FadePanel = Off(1, "Fade", typeof(EasyTween))[0];
        ui.Tutorial_Intro_Panel = Off(1, "Tutorial", typeof(EasyTween))[0];
        // Only its fields are read here.
        var gm = Make("Manager", typeof(T), typeof(GameManager)).GetComponent<GameManager>();
        gm.enabled = false;
        (gm.minimapCam = Make("Minimap", typeof(GUIManager))).GetComponent<GUIManager>().enabled = false;
        return gm.GetComponent<T>();
    }

    [Fact]
    public void CutscenesChainSkippingMissingCaptionsThenTutorial()
    {
        var cs = Manager<CutSceneManager_New>();
        cs.Intro_CutScenes = Off(3, "Cut", typeof(AudioSource));
        cs.cutscenes_Texts_Cam = Off(2, "Caption", typeof(EasyTween));
        cs.cutscenes_Texts_Black = Off(2, "Black");
        Make("CutScenes_Samaan");
        RenderSettings.fog = true;
        Engine.Step();
        cs.StartCutScenes(0);
        var sound = cs.Intro_CutScenes[0].GetComponent<AudioSource>();
        sound.clip = Resources.Load<AudioClip>("Audio/Gong");
        // Runs add up, so the checks fall 1.5, 5.5, 7.5, 9.5 and 27.5 seconds after
        // StartCutScenes.
        Engine.Run(1.5f);
        Assert.True(On("Cut0 Caption0"));
        Assert.Single(sound.played);
        Engine.Run(4);
        Assert.True(On("Fade0") && !On("Caption0"));
        Engine.Run(2);
        Assert.True(On("Black0"));
        Engine.Run(2);
        Assert.True(On("Cut1") && !Any("Cut0 Black0 Fade0 Tutorial0"));
        Engine.Run(18);
        Assert.True(On("Tutorial0") && GameObject.Find("Minimap").GetComponent<GUIManager>().enabled);
        // Fog was switched on before the start, so this check can see it switched off.
        Assert.False(RenderSettings.fog || Any("CutScenes_Samaan Cut2 Black1 Caption1"));
    }

    [Fact]
    public void LevelOpensFirstDialogueWithCharacterPointingAlone()
    {
        var level = Make("Level", typeof(CutsceneLevelManager)).GetComponent<CutsceneLevelManager>();
        level.firstDialogue = Off(1, "Dialogue", typeof(EasyTween))[0];
        var extras = (level.firstCharacter = Make("Teacher", typeof(Animator), typeof(ExtrasScript))).GetComponent<ExtrasScript>();
        extras.walkingStart = extras.sittingStart = true;
        var anim = extras.GetComponent<Animator>();
        // Gives the names of the Animator's bool parameters that are true, in parameter order.
        string Set() => string.Join(" ", anim.parameters.Select(p => p.name).Where(anim.GetBool));
        Engine.Run(1.9f);
        // At 1.9 s both start flags are set and the dialogue is hidden; by 2.1 s only
        // TalkingPointing is set and the dialogue shows.
        Assert.True(Set() == "Walking Sitting" && !On("Dialogue0"));
        Engine.Run(0.2f);
        Assert.True(Set() == "TalkingPointing" && On("Dialogue0") && logs.Count == 0);
        extras.SetAnimState("Dancing");
        Assert.Equal("Dancing", Set());
        Assert.Single(logs, "You entered a parameter name that doesnt exist");
    }

    static PreLevel1Dalvonia Intro()
    {
        var intro = Manager<PreLevel1Dalvonia>();
        // Opposite to what the prefs ask.
        intro.SkipButton = Make("Skip");
        intro.SkipButton.SetActive(!PlayerPrefs.HasKey("PreLevel1Skip"));
        intro.smoke = Off(1, "Smoke")[0];
        (intro.MainCameraBlurOptimized = Make("Camera", typeof(Camera), typeof(BlurOptimized)).GetComponent<BlurOptimized>()).enabled = false;
        // These must be non-public instance fields of PreLevel1Dalvonia; otherwise GetField
        // returns null and SetValue throws.
        foreach (var n in new[] { "Oliver", "Ashley", "George" })
            typeof(PreLevel1Dalvonia).GetField(n, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(intro, Make(n, typeof(Animator)));
        Engine.Step();
        return intro;
    }

    static bool Has(string trigger, string names) => names.Split(' ').All(n => GameObject.Find(n).GetComponent<Animator>().GetBool(trigger));

    [Fact]
    public void IntroPressesBlurDizzyAndFallThenSkipLoadsLevelOne()
    {
        var intro = Intro();
        var blur = intro.MainCameraBlurOptimized;
        Assert.False(On("Skip"));
        intro.NextPressed();
        Assert.True(blur.enabled && blur.blurIterations <= 2 && Has("Dizzy", "Oliver") && !Has("Dizzy", "Ashley"));
        Engine.Run(2.1f);
        Assert.True(Has("Dizzy", "Ashley George"));
        intro.NextPressed();
        intro.NextPressed();
        Assert.True(On("Smoke0") && Has("DizzyFall", "Ashley") && !Has("DizzyFall", "Oliver"));
        // The increment runs after the body, so the range is checked before each 0.1 s step,
        // giving twenty checks over two seconds.
        for (int i = 0; i < 20; i++, Engine.Run(0.1f)) Assert.InRange(blur.blurIterations, 2, 4);
        Assert.True(Has("DizzyFall", "George Oliver"));
        Assert.InRange(blur.GetComponent<Camera>().farClipPlane, 985, 987);
        intro.SkipPressed();
        Engine.Step();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // A second intro is built after SkipPressed, and this time its Skip button must end up
        // active.
        Intro();
        Assert.True(On("Skip"));
    }
}
