/*
 * Exercises the camera raycast that highlights interactable objects in front of the player and
 * acts on them when Fire1 is pressed. Player builds a first-person rig with the ray component on a
 * camera under a head-bob holder, set to hit layer 8, with pickup clips and crosshair and
 * item-name UI. Look moves any earlier target aside and places a new tagged box on that layer
 * ahead of the camera. Press sets Fire1 down and steps the engine once, so the checks after it see
 * the press already handled. Player has to run first in each test, because the ray, its mask and
 * its UI fields are only set there.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class PlayerRaycastTests : LevelScene
{
    PlayerRaycast ray;
    GameObject player, item;

    /// <summary>
    /// Each clip is 800 mono samples at 8000 Hz, so 0.1 s long, and is named so the sounds played
    /// can be checked by name.
    /// </summary>
    static AudioClip[] Clip(string name) => new[] { AudioClip.Create(name, 800, 1, 8000, false) };

    void Player()
    {
        Level();
        player = Make("Player", typeof(FirstPersonController), typeof(HDK_Flashlight), typeof(HDK_Stamina));
        var holder = Child("CamHolder", player.transform, true, typeof(HeadBobController));
        ray = Add<PlayerRaycast>("Camera", holder.transform);
        ray.gameObject.AddComponent<AudioSource>();
        // Only layer 8 is hit by the ray, so Look and the wall in the first test both put their
        // objects on it.
        ray.layerMaskInteract = 1 << 8;
        (ray.KeyPickup, ray.GeneralPickup, ray.PaperPickup, ray.CantPickup) = (Clip("Key"), Clip("Pickup"), Clip("Paper"), Clip("Cant")[0]);
        ray.normal_Crosshair = Child("Crosshair", canvas.transform);
        ray.interact_Crosshair = Child("InteractCrosshair", canvas.transform, false);
        ray.ItemNameText = Child("ItemName", canvas.transform, true, typeof(Text), typeof(CanvasGroup), typeof(HDK_UIFade));
        // Activation comes last so the ray starts with every field above already assigned.
        Activate(ray);
    }

    GameObject Look(string tag, params System.Type[] types)
    {
        // The earlier target is moved to (9, 9, 9), off the forward ray, rather than destroyed, so
        // the test's references to it stay valid.
        if (item) item.transform.position = Vector3.one * 9;
        item = Box(tag, 0, types);
        item.layer = 8;
        item.transform.position = Vector3.forward * 1.5f;
        item.AddComponent<HDK_InteractObject>();
        return item;
    }

    static void Press()
    {
        CrossPlatformInputManager.SetButtonDown("Fire1");
        Engine.Step();
    }

    [Fact]
    public void LookingAtItemsHighlightsThemAndFire1TakesThem()
    {
        Player();
        OnPicked();
        var lamp = Look("Untagged");
        var light = Child("Glow", lamp.transform, true, typeof(Light)).GetComponent<Light>();
        light.enabled = false;
        Engine.Step();
        Assert.True(light.enabled);
        Assert.Equal((false, true), (ray.normal_Crosshair.activeSelf, ray.interact_Crosshair.activeSelf));
        // Another interactable, then a plain object on the mask, in front of the lamp.
        var wall = Box("Untagged", 0, typeof(HDK_InteractObject));
        wall.layer = 8;
        wall.transform.position = Vector3.forward;
        // At z = 1 the wall is nearer than the lamp at 1.5, so the ray now hits it and the lamp's
        // light goes out.
        Engine.Step();
        Assert.False(light.enabled);
        Object.Destroy(wall.GetComponent<HDK_InteractObject>());
        // Destroy only takes effect at the end of a frame, so time is run before checking that the
        // plain wall leaves the normal crosshair showing.
        Engine.Run(0.04f);
        Assert.True(ray.normal_Crosshair.activeSelf);
        Move(wall, 9);
        foreach (var tag in new[] { "Key", "LockPick", "OtherInteractable" })
        {
            var taken = Look(tag, typeof(HDK_WithEmission)).GetComponent<HDK_InteractObject>();
            (taken.ItemName, taken.Examined) = (tag + "!", true);
            var fade = ray.ItemNameText.GetComponent<CanvasGroup>();
            // Alpha is zeroed so the 1 expected after 0.6 s can only come from the name fading in.
            fade.alpha = 0;
            Engine.Run(0.6f);
            Assert.True(taken.GetComponent<HDK_WithEmission>().rayed);
            Assert.Equal(tag + "!", Label(ray.ItemNameText));
            Assert.Equal(1, fade.alpha);
            Assert.True(ui.pickUpButton.activeSelf);
            Press();
            // The extra step lets the deferred Destroy land, so the taken item then compares equal
            // to null.
            Engine.Step();
            Assert.False(taken);
            Assert.False(ui.pickUpButton.activeSelf);
        }
        // The expected string is the initials of the three tags, in the order they were taken.
        Assert.Equal("KLO", fired);
        // Only the Key tag gets the key clip; LockPick and OtherInteractable both play the general
        // pickup clip.
        Assert.Equal("Key Pickup Pickup", Played(ray));
        Assert.Equal("Tap Equip Tap Equip Tap Equip", Played(gm));
        Look("Key");
        Engine.Step();
        // A new key that was never marked examined leaves the name label empty.
        Assert.Null(Label(ray.ItemNameText));
    }

    [Fact]
    public void PaperNoteOpensThenClosesOnTheNextPress()
    {
        Player();
        var note = Child("Note", canvas.transform, true, typeof(CanvasGroup), typeof(HDK_UIFade)).GetComponent<CanvasGroup>();
        note.alpha = 0;
        Look("Paper", typeof(HDK_Note)).GetComponent<HDK_Note>().UI_Note = note.gameObject;
        var (walk, bob, stamina) = (player.GetComponent<FirstPersonController>(), ray.GetComponentInParent<HeadBobController>(), player.GetComponent<HDK_Stamina>());
        // The first press opens the note and at once stops walking and head bob and marks stamina
        // busy.
        Press();
        Assert.Equal((false, false, true), (walk.enabled, bob.enabled, stamina.isBusy));
        Engine.Run(0.6f);
        Assert.Equal(1, note.alpha);
        // The second press fades the note back out and gives movement back.
        Press();
        Engine.Run(0.6f);
        Assert.Equal(0, note.alpha);
        Assert.Equal((true, true, false), (walk.enabled, bob.enabled, stamina.isBusy));
        Assert.Equal("Paper Paper", Played(ray));
    }

    [Fact]
    public void DoorsFlashlightBatteriesAudioAndExamineActOnFire1()
    {
        Player();
        // five_battery is static, so it is set here rather than carried over from another test.
        HDK_Flashlight.five_battery = false;
        var flashlight = player.GetComponent<HDK_Flashlight>();
        var door = Look("Door", typeof(HDK_DynamicObject)).GetComponent<HDK_DynamicObject>();
        (door.Free, door.Locked, door.wasLocked) = (true, true, true);
        Press();
        Assert.Equal((true, false), (door.isOpen, door.wasLocked));
        Assert.Contains("The door is locked", logs);
        var torch = Look("Flashlight");
        Press();
        Assert.True(flashlight.hasFlashlight);
        Assert.False(torch);
        flashlight.batteries = 4;
        var battery = Look("FlashlightBattery");
        Press();
        Assert.False(battery);
        battery = Look("FlashlightBattery");
        Press();
        // At 5 batteries a second battery is not taken and the count stays at 5.
        Assert.True(battery);
        Assert.Equal(5, flashlight.batteries);
        var radio = Look("PlayAudio", typeof(AudioSource), typeof(HDK_PlayableAudio));
        radio.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Audio/Knocking");
        Press();
        Press();
        // Two presses still leave a single Knocking entry.
        Assert.Equal("Knocking", Played(radio.transform));
        Look("Examine").GetComponent<HDK_InteractObject>().Interactable = true;
        Press();
        Look("Examine");
        Press();
        // Across all presses in this test only three ray clips play, and the last is the
        // cant-pickup clip.
        Assert.Equal("Pickup Pickup Cant", Played(ray));
    }
}
