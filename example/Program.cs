// The host's part, as Unity would do it: lays out the main menu, presses Play and the level 2
// button, lays out Level2 when it loads, starts it and picks up the key that is its objective.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.CrossPlatformInput;

static class Program
{
    /// <summary>
    /// Makes a named object under parent, where a null parent leaves it a root object. It sets the
    /// active state before adding the components, so when active is false the components go onto an
    /// object that is already inactive.
    /// </summary>
    static GameObject Child(string name, Transform parent, bool active = true, params Type[] components)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(active);
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    static void Main()
    {
        // 1. The main menu.
        var menu = new GameObject("MainMenu");
        // The menu stays inactive until every field below is set. Activating it then makes
        // Engine.ActiveChanged wake the controller with all its references already in place.
        menu.SetActive(false);
        var controller = menu.AddComponent<MainMenuController>();
        menu.AddComponent<AudioSource>();
        // Resources.Load gives null unless Resources/Audio/Tap.wav sits beside the program.
        controller.Button_Sound = Resources.Load<AudioClip>("Audio/Tap");
        controller.MMPanel = Child("MMPanel", menu.transform);
        controller.LSPanel = Child("LSPanel", menu.transform, false);
        controller.loading = Child("Loading", menu.transform, false);
        // These panels start hidden because EasyTween's open/close animation flips the active
        // state, so its first call shows them.
        controller.FadePanel = Child("FadePanel", menu.transform, false, typeof(EasyTween));
        controller.rateUsPanel = Child("RateUsPanel", menu.transform, false, typeof(EasyTween));
        controller.rewardPanel = Child("RewardPanel", menu.transform, false, typeof(EasyTween));
        controller.appExitPopUp = Child("ExitPopup", menu.transform, false);
        controller.MMItems = new[] { Child("PlayButton", controller.MMPanel.transform, false, typeof(PlayUIAnim), typeof(EasyTween)) };
        controller.LSItems = new[] { Child("LevelGrid", controller.LSPanel.transform, false, typeof(PlayUIAnim), typeof(EasyTween)) };
        // Makes ten buttons, Level1Button to Level10Button, each active with a Button. All are
        // made non-interactable next, so any button printed as 1 was turned on by code that ran
        // during the frames that follow.
        controller.allLevels = Enumerable.Range(1, 10).Select(i => Child("Level" + i + "Button", controller.LSPanel.transform, true, typeof(Button))).ToArray();
        foreach (var level in controller.allLevels) level.GetComponent<Button>().interactable = false;
        menu.SetActive(true);
        // Half a second is ceil(0.5 / 0.02 - 0.0001) = 25 frames, so Start and the first Updates
        // of the menu run.
        Engine.Run(0.5f);
        Console.WriteLine("> Level buttons interactable: " + string.Join(" ", controller.allLevels.Select(b => b.GetComponent<Button>().interactable ? "1" : "0")));

        // 2. Play, then the level 2 button once the level select shows.
        SceneManager.sceneLoaded += OnSceneLoaded;
        // sceneLoaded is handled before anything can load a scene, because SceneManager raises it
        // at the end of a frame step and the Level2 objects must exist before GameManager is
        // looked up. Frames are then stepped until LSPanel is active.
        controller.PlayButton();
        while (!controller.LSPanel.activeSelf) Engine.Step();
        // Time.time is the simulated seconds since the engine started, 0.02 s per frame.
        Console.WriteLine("> Level select shown at " + Time.time + " s");
        // The wait that follows ends only when the active scene is named Level2. SceneManager
        // gives that name only to a scene loaded by name, since a load by index leaves the name
        // empty.
        controller.LoadLevel(2);
        while (SceneManager.GetActiveScene().name != "Level2") Engine.Step();

        // 4. Start the level, wait two seconds and take the key.
        var manager = GameObject.Find("GameManager").GetComponent<GameManager>();
        manager.LevelStarted();
        // Two seconds is 100 frames before the text of the Timer's Text child is printed.
        Engine.Run(2);
        Console.WriteLine("> Timer: " + manager.uicontroller.timer_UI.GetComponentInChildren<Text>().text);
        // Fire1 counts as down only in the next frame stepped (frameCount + 1), so exactly one
        // frame sees the press.
        CrossPlatformInputManager.SetButtonDown("Fire1");
        // 2.5 s is 125 frames, run before the results are read.
        Engine.Run(2.5f);
        Console.WriteLine("> Objectives done: " + manager.noOfObjectivesDone);
        Console.WriteLine("> Level complete panel shown: " + manager.uicontroller.LevelCompletePanel.activeSelf);
        // GetInt falls back to 1 if LevelsUnlocked was never set, while UIController.LevelComplete
        // raises it to the next level, capped at 10.
        Console.WriteLine("> LevelsUnlocked: " + PlayerPrefs.GetInt("LevelsUnlocked", 1));
    }

    // 3. Level2: GameManager, UIController, the UI panels, the player's camera and a key.
    static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        Console.WriteLine("> Scene loaded: " + scene.name);
        var ui = new GameObject("UIController");
        // Each group here is built inactive and activated only after its references are set, so
        // its scripts wake with them in place.
        ui.SetActive(false);
        var uiController = ui.AddComponent<UIController>();
        ui.AddComponent<AudioSource>();
        uiController.timer_UI = Child("Timer", ui.transform, true);
        Child("TimerText", uiController.timer_UI.transform, true, typeof(Text));
        uiController.FadePanel = Child("FadePanel", ui.transform, false, typeof(EasyTween));
        uiController.Tutorial_Intro_Panel = Child("TutorialPanel", ui.transform, false, typeof(EasyTween));
        var canvas = new GameObject("UI");
        // The UI root has no parent and stays active, while the panels under it start hidden.
        uiController.pickUpButton = Child("PickUpButton", canvas.transform, false);
        uiController.LevelCompletePanel = Child("LevelCompletePanel", canvas.transform, false);
        uiController.LevelFailedPanel = Child("LevelFailedPanel", canvas.transform, false);
        // UIController.LevelFailed writes the failure reason into the first Text under
        // LevelFailedPanel, which is this child.
        Child("Reason", uiController.LevelFailedPanel.transform, true, typeof(Text));
        ui.SetActive(true);

        var gm = new GameObject("GameManager");
        gm.SetActive(false);
        var manager = gm.AddComponent<GameManager>();
        var events = gm.AddComponent<CustomEventsScript>();
        gm.AddComponent<AudioSource>();
        manager.EnvironmentMaterial = new Material();
        manager.uicontroller = uiController;
        // There is one objective, matching the single key placed below.
        manager.noOfObjectivesInLevel = 1;
        events.KeyPickedEvents.AddListener(manager.AnotherObjectiveDone);
        gm.SetActive(true);

        var player = new GameObject("Player");
        player.AddComponent<FirstPersonController>();
        var camHolder = Child("CamHolder", player.transform);
        // The camera stays inactive until PlayerRaycast's fields are set and is activated after
        // them.
        var camera = Child("Camera", camHolder.transform, false, typeof(AudioSource));
        var ray = camera.AddComponent<PlayerRaycast>();
        // 1 << 8 is 256, the bit for layer 8, which is the layer the key is put on.
        ray.layerMaskInteract = 1 << 8;
        // 4000 samples at 8000 Hz make a 0.5 s clip, since length is samples / frequency.
        ray.KeyPickup = new[] { AudioClip.Create("KeyPickup", 4000, 1, 8000, false) };
        ray.normal_Crosshair = Child("NormalCrosshair", canvas.transform);
        ray.interact_Crosshair = Child("InteractCrosshair", canvas.transform, false);
        ray.ItemNameText = Child("ItemName", canvas.transform, true, typeof(Text), typeof(CanvasGroup), typeof(HDK_UIFade));
        camera.SetActive(true);

        // A null parent makes the key a root object of the Level2 scene.
        var key = Child("Key", null, true, typeof(Collider), typeof(HDK_InteractObject));
        key.tag = "Key";
        key.layer = 8;
        key.transform.position = new Vector3(0, 0, 1.5f);
        key.GetComponent<HDK_InteractObject>().ItemName = "Cell key";
        key.GetComponent<HDK_InteractObject>().Examined = true;
    }
}
