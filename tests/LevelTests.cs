/*
 * Builds levels out of plain objects and checks the level logic: the countdown timer, objective
 * completion and saved unlocks, failure reasons, picking objects up, the camera counter, drop and
 * trigger zones, and the environment colour. Level assembles the UIController, the UI canvas
 * panels and the GameManager. The box helpers place tagged colliders on the x axis so that Move
 * can carry them onto or off a zone at the origin. Marks appended to fired by event listeners
 * record which UnityEvents ran and in what order.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

// A level as the game expects it: UIController, the "UI" panels and the GameManager.
public abstract class LevelScene : TestScene
{
    protected GameManager gm;
    protected UIController ui;
    protected GameObject canvas;

    protected static GameObject Child(string name, Transform parent, bool active = true, params Type[] types)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(active);
        foreach (var type in types) go.AddComponent(type);
        return go;
    }

    /// <summary>
    /// Name and tag both take the given tag, and a Collider is added after the requested types.
    /// </summary>
    protected static GameObject Box(string tag, float x, params Type[] types)
    {
        var go = Child(tag, null, true, types.Append(typeof(Collider)).ToArray());
        go.tag = tag;
        go.transform.position = new Vector3(x, 0, 0);
        return go;
    }

    protected static T Zone<T>(params Type[] types)
    {
        var zone = Box("Zone", 0, types.Append(typeof(T)).ToArray());
        zone.GetComponent<Collider>().isTrigger = true;
        return zone.GetComponent<T>();
    }

    /// <summary>
    /// The controller is filled in and activated before the GameManager exists; gm gets it through
    /// uicontroller before its own activation.
    /// </summary>
    protected void Level()
    {
        ui = Add<UIController>("UIController");
        ui.gameObject.AddComponent<AudioSource>();
        ui.buttonPress = Resources.Load<AudioClip>("Audio/Tap");
        ui.timer_UI = Child("Timer", ui.transform);
        Child("TimerText", ui.timer_UI.transform, true, typeof(Text));
        canvas = new GameObject("UI");
        ui.pickUpButton = Child("PickUpButton", canvas.transform, false);
        ui.LevelCompletePanel = Child("LevelCompletePanel", canvas.transform, false);
        ui.LevelFailedPanel = Child("LevelFailedPanel", canvas.transform, false);
        Child("Reason", ui.LevelFailedPanel.transform, true, typeof(Text));
        Activate(ui);
        gm = Add<GameManager>("GameManager");
        gm.gameObject.AddComponent<CustomEventsScript>();
        gm.gameObject.AddComponent<AudioSource>();
        gm.EnvironmentMaterial = new Material();
        gm.uicontroller = ui;
        Activate(gm);
    }

    protected string fired = "";

    protected void On(UnityEvent e, string mark) => e.AddListener(() => fired += mark);

    protected void OnPicked()
    {
        On(Events.KeyPickedEvents, "K");
        On(Events.LockPickedEvents, "L");
        On(Events.OtherObjectPickedEvents, "O");
    }

    /// <summary>
    /// Tests use x 0 for on the zone and x 5 for off it; a single engine step follows every move.
    /// </summary>
    protected static void Move(GameObject go, float x)
    {
        go.transform.position = new Vector3(x, 0, 0);
        Engine.Step();
    }

    protected CustomEventsScript Events => gm.GetComponent<CustomEventsScript>();

    protected static string Played(Component c) => string.Join(" ", c.GetComponent<AudioSource>().played.Select(x => x.name));

    protected static string Label(GameObject go) => go.GetComponentInChildren<Text>().text;
}

public class LevelTests : LevelScene
{
    [Fact]
    public void TimerCountsDownOnlyAfterLevelStartedAndFailsOnceAtZero()
    {
        Level();
        gm.player = gm.gameObject;
        Engine.Run(1);
        Assert.Equal("5:00", Label(ui.timer_UI));
        gm.LevelStarted();
        Engine.Run(2.5f);
        // 297.5 seconds remain after 2.5 s and show as 4:57, so the fraction of a second is
        // dropped.
        Assert.Equal("4:57", Label(ui.timer_UI));
        gm.StopTimeUI();
        Engine.Run(3);
        Assert.Equal("4:57", Label(ui.timer_UI));
        gm.currentTimeValue = 0.5f;
        gm.StartTimeUI();
        Engine.Run(2.6f);
        Assert.Equal("0:00", Label(ui.timer_UI));
        Assert.Equal("Time is over!", Label(ui.LevelFailedPanel));
        ui.LevelFailedPanel.SetActive(false);
        // The hidden failure panel must stay hidden while the timer sits at zero.
        Engine.Run(3);
        Assert.False(ui.LevelFailedPanel.activeSelf);
    }

    [Fact]
    public void ObjectivesCompleteTheLevelOnceAndSaveProgress()
    {
        Level();
        gm.noOfObjectivesInLevel = 2;
        gm.noOfObjectivesForCertainEvents = 1;
        On(Events.CertainNumberOfObjectivesCompletedEvents, "C");
        var hud = Child("HUD", canvas.transform);
        PlayerPrefs.SetInt("LastLoadedLevel", 3);
        PlayerPrefs.SetInt("EasyUnlockedLevels", 6);
        // The first call reaches the threshold of one and fires C. The second completes both
        // objectives, hiding the HUD at once while the complete panel waits about two seconds.
        gm.AnotherObjectiveDone();
        gm.AnotherObjectiveDone();
        Assert.False(hud.activeSelf);
        Engine.Run(2.1f);
        Assert.True(ui.LevelCompletePanel.activeSelf);
        // LastLoadedLevel 3 unlocks level 4, while EasyUnlockedLevels, already 6, is left alone.
        Assert.Equal((4, 6), (PlayerPrefs.GetInt("LevelsUnlocked"), PlayerPrefs.GetInt("EasyUnlockedLevels")));
        gm.GotCaught();
        Engine.Run(5.1f);
        Assert.True(ui.LevelCompletePanel.activeSelf && !ui.LevelFailedPanel.activeSelf);
        ui.LevelCompletePanel.SetActive(false);
        gm.AnotherObjectiveDone();
        Engine.Run(2.1f);
        Assert.False(ui.LevelCompletePanel.activeSelf);
        Assert.Equal("C", fired);
        Assert.Equal("success success success", Played(gm));
    }

    [Fact]
    public void EachFailureShowsItsOwnReason()
    {
        Level();
        foreach (var (fail, reason) in new (Action, string)[] { (gm.GotCaught, "You got caught!"), (gm.YouDied, "You died!"), (gm.ObjectiveFailed, "Objective failed!") })
        {
            // gameEnded and the time scale are reset by hand so that each failure starts from a
            // running game.
            gm.gameEnded = false;
            Time.timeScale = 1;
            fail();
            fail();
            Engine.Run(5.1f);
            Assert.Equal(reason, Label(ui.LevelFailedPanel));
            Assert.Equal(0, Time.timeScale);
        }
        // Each failure was raised twice, yet only two Gong plays are expected over all six calls.
        Assert.Equal("Gong Gong", Played(gm));
    }

    [Fact]
    public void PickedObjectFiresTheEventOfItsTagAndTapPlaysOncePerApproach()
    {
        Level();
        OnPicked();
        foreach (var tag in new[] { "LockPick", "Cube", "OtherInteractable", "Key", "Untagged" })
        {
            gm.SetObjectToPick(Box(tag, 0));
            gm.PickObject();
            gm.PickObject();
        }
        // Each tag is picked twice yet fires at most once: LockPick gives L, Cube O,
        // OtherInteractable O, Key K, and Untagged nothing.
        Assert.Equal("LOOK", fired);
        gm.PlayerNearInteractableObject();
        gm.PlayerNearInteractableObject();
        Assert.True(ui.pickUpButton.activeSelf);
        gm.PlayerNotNearInteractableObject();
        Assert.False(ui.pickUpButton.activeSelf);
        gm.PlayerNearInteractableObject();
        // Equip plays once per tag, Untagged included. Tap plays once for the two near calls and
        // again after leaving and coming back.
        Assert.Equal("Equip Equip Equip Equip Equip Tap Tap", Played(gm));
    }

    [Fact]
    public void DestroyedCamerasUpdateTheCounter()
    {
        var events = Make("GameManager", typeof(CustomEventsScript)).GetComponent<CustomEventsScript>();
        var counter = Add<CustomCameraCounter>();
        counter.CounterUI = Child("Counter", counter.transform, true, typeof(Text));
        events.CamDestroyedEvents.AddListener(Activate(counter).UpdateCounter);
        for (int i = 0; i < 3; i++) events.InvokeCameraDestroyedEvents();
        // Three destroyed cameras show 3; the total of 6 is not set by this test.
        Assert.Equal("3 / 6", Label(counter.CounterUI));
    }

    [Fact]
    public void DropZoneFiresAtTheGoalAgainWhenACrateIsPutBack()
    {
        Level();
        var zone = Zone<DropLocationScript>();
        zone.goalNumberCrates = 2;
        zone.gameManagerObjectiveNumberToInvokeCertainEvents = 1;
        gm.noOfObjectivesDone = 1;
        On(zone.ConditionFullfilledEvents, "D");
        On(zone.GameManagerObjectivesFulfilledEvents, "G");
        // The untagged box starts on the zone and must not count, while both crates start off it
        // at x 5.
        var crates = new[] { Box("MoneyCrate", 5), Box("MoneyCrate", 5), Box("Untagged", 0) };
        Move(crates[0], 0);
        Assert.Equal("", fired);
        Move(crates[1], 0);
        Assert.Equal("DG", fired);
        // The second crate reaches the goal of two and fires D, then G with one objective done. By
        // then the first crate is parented to the zone.
        Assert.Equal(zone.transform, crates[0].transform.parent);
        Move(crates[1], 5);
        gm.noOfObjectivesDone = 2;
        Move(crates[1], 0);
        // Moving a crate out and back reaches the goal once more and fires D. G stays silent now
        // that noOfObjectivesDone is 2 rather than the 1 the zone was given.
        Assert.Equal("DGD", fired);
    }

    [Fact]
    public void EnvironmentDarkensThenPingPongsUntilTheGameEnds()
    {
        Level();
        var change = gm.gameObject.AddComponent<ChangeMaterialProperties>();
        var mat = change.EnvironmentMaterial = new Material { color = Color.black };
        change.colorToChangeTo = Color.black;
        Engine.Step();
        // The first step turns the black material white.
        Assert.Equal(Color.white, mat.color);
        Engine.Run(10);
        change.MakeEnvironmentDarker();
        Engine.Run(5);
        // The change from white to black is half done 5 s after MakeEnvironmentDarker and complete
        // by 11 s.
        Assert.InRange(mat.color.r, 0.45f, 0.55f);
        Engine.Run(6);
        Assert.Equal(Color.black, mat.color);
        change.PingPongBetweenColor();
        Engine.Run(0.5f);
        gm.gameEnded = true;
        Engine.Run(0.5f);
        // Half a second of ping-pong, plus half a second more with gameEnded set, leaves green
        // near 0.5.
        Assert.InRange(mat.color.g, 0.45f, 0.55f);
    }

    [Fact]
    public void TriggerZoneFiresForListedTagsAndCaptionsEndWithOk()
    {
        Level();
        var zone = Zone<CustomTriggerActionScript>(typeof(AudioSource));
        zone.GetComponent<AudioSource>().clip = ui.buttonPress;
        zone.activatorTags.Add("Player");
        zone.PointText = new[] { "Hi", "Go", "Run" };
        zone.PointUI = Child("PointUI", canvas.transform);
        Child("PointText", zone.PointUI.transform, true, typeof(Text), typeof(AutoType));
        var next = Child("Next", zone.PointUI.transform);
        var ok = Child("OK", next.transform.parent, false);
        On(zone.TriggerEnter_Events, "in ");
        On(zone.TriggerExit_Events, "out");
        var player = Box("Player", 5);
        // The enemy starts on the zone, but its tag is not listed, so moving it away adds nothing.
        var enemy = Box("Enemy", 0);
        Engine.Step();
        Move(player, 0);
        enemy.transform.position = Vector3.one * 5;
        Move(player, 5);
        // The enter mark carries a trailing space, so one entry and one exit read "in out".
        Assert.Equal("in out", fired);
        Assert.Equal("Tap", Played(zone));
        zone.UpdatePointText();
        Engine.Step();
        zone.UpdatePointText();
        Engine.Run(1);
        zone.UpdatePointText();
        Assert.Equal("Run", Label(zone.PointUI));
        // Three calls with frames between them reach the last caption: Run shows, Next is hidden
        // and OK is shown, with three Tap plays on the UI controller.
        Assert.Equal((false, true), (next.activeSelf, ok.activeSelf));
        Assert.Equal("Tap Tap Tap", Played(ui));
    }

    [Fact]
    public void EquipButtonShowsWhileThePlayerIsInTheZone()
    {
        var zone = Zone<ShowEquipButton>();
        zone.EquipRightButton = Child("EquipButton", null, false);
        var player = Box("Player", 0);
        Engine.Step();
        Assert.True(zone.EquipRightButton.activeSelf);
        Move(player, 5);
        Assert.False(zone.EquipRightButton.activeSelf);
    }

    [Fact]
    public void LevelDescriptionShowsAndScalesWhileInside()
    {
        var zone = Make("Zone", typeof(Collider2D), typeof(ChangeLevelDescription)).GetComponent<ChangeLevelDescription>();
        zone.GetComponent<Collider2D>().isTrigger = true;
        zone.titleText = Child("Title", null, true, typeof(Text)).GetComponent<Text>();
        (zone.title, zone.speed) = ("Level 3", 5);
        var player = Child("Player", null, true, typeof(Collider2D));
        Engine.Run(1);
        Assert.Equal("Level 3", zone.titleText.text);
        // After a second inside, scale x lies between 1.19 and 1.2. A second after leaving, the
        // title is empty and the scale is back between 1 and 1.01.
        Assert.InRange(zone.transform.localScale.x, 1.19f, 1.2f);
        Move(player, 5);
        Engine.Run(1);
        Assert.Equal("", zone.titleText.text);
        Assert.InRange(zone.transform.localScale.x, 1, 1.01f);
    }
}
