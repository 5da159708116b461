/*
 * Covers assorted world and UI behaviour: walking students, the tackle takedown, throwing,
 * scripted door animations and sounds, camera motion, small UI helpers, an object pool and water
 * tiles. New places an object with extra components at (x, 0, z) and makes any collider on it a
 * trigger. Off builds an inactive object, On tests for an active object by name, and Has reads an
 * Animator bool. TakeDown builds a shared scene in fields that its two tests then drive through
 * the tackle, each checking only after enough engine time has run.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class WorldTests : TestScene
{
    static T New<T>(float x = 0, float z = 0, params Type[] more) where T : Component
    {
        var go = Make(typeof(T).Name, more);
        go.transform.position = new Vector3(x, 0, z);
        // The component is reused when one of the extra types already added it.
        var c = go.GetComponent<T>() ?? go.AddComponent<T>();
        // Colliders are triggers.
        if (go.GetComponent<Collider>() is Collider box) box.isTrigger = true;
        return c;
    }

    static GameObject Off(string name, params Type[] types)
    {
        var go = Make(name, types);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// GameObject.Find only returns active objects, so an inactive one reads as false.
    /// </summary>
    static bool On(string name) => GameObject.Find(name);

    static bool Has(Component c, string flag) => c.GetComponent<Animator>().GetBool(flag);

    [Fact]
    public void StudentsPatrolStopNearPlayerAndTurnInZones()
    {
        var walker = New<ExtraStudentsWalking>(0, 0, typeof(Collider), typeof(NavMeshAgent), typeof(Animator));
        // Starts on waypoint 1.
        var w = walker.waypoints = new[] { New<Collider>(6).transform, New<Collider>().transform, New<Collider>(0, 6).transform };
        foreach (var t in w) t.tag = "Waypoint";
        // Waypoints sit at (6, 0, 0), the origin and (0, 0, 6); each pair is the waypoint index
        // expected as the agent's destination after running that many more seconds.
        foreach (var (i, time) in new[] { (0, 0.1f), (1, 2), (2, 1.2f), (0, 1.6f) })
        {
            Engine.Run(time);
            Assert.Equal(w[i].position, walker.GetComponent<NavMeshAgent>().destination);
        }
        walker.GetComponent<Animator>().SetBool("Walking", true);
        var player = New<Collider>().transform;
        player.position = walker.transform.position;
        player.tag = "Player";
        Engine.Step();
        // A player placed on the walker stops it, turning Walking off within one step.
        Assert.False(Has(walker, "Walking"));

        New<ExtraStudentsWalk>(50, 0, typeof(Collider)).NextWaypoint = New<Transform>(60);
        var pushed = New<Rigidbody>(50, 0, typeof(Collider));
        pushed.tag = "ExtraStudent";
        Engine.Run(0.04f);
        Assert.Equal(new Vector3(1, 0, 0), pushed.transform.forward);
        // A walk zone at x = 50 with its next waypoint at x = 60 turns an overlapping student to
        // face +x and moves it at one unit per second along that line.
        Assert.Equal(new Vector3(1, 0, 0), pushed.velocity);
    }

    TakeDownTrigger trigger;
    TakeDownAttack attack;
    FightingScript police, guard;

    /// <summary>
    /// Police stand at (0, 5) and the guard at (20, 5), with the trigger at the origin.
    /// </summary>
    void TakeDown(bool canDie)
    {
        police = New<FightingScript>(0, 5, typeof(Animator));
        guard = New<FightingScript>(20, 5, typeof(NavMeshAgent));
        attack = Off("Tackle", typeof(Image), typeof(TakeDownAttack)).GetComponent<TakeDownAttack>();
        attack.objectsToGather = new[] { guard.gameObject };
        trigger = New<TakeDownTrigger>(0, 0, typeof(Collider));
        trigger.btnTackle = attack.gameObject;
        trigger.player = New<Animator>(0, -10, typeof(Collider)).transform;
        trigger.police = police.transform;
        // The button keeps an earlier zone's near position; this zone has one only when the police can die.
        attack.nearPos = New<Transform>(0, 3);
        trigger.nearPos = canDie ? attack.nearPos : null;
        trigger.currentObject = Off("Cell");
        trigger.canDieObject = canDie;
        Engine.Step();
        // The player starts at z = -10 and only steps onto the trigger after the first step, so
        // the zone sees it arrive.
        trigger.player.position = Vector3.zero;
        Engine.Step();
    }

    [Fact]
    public void TakeDownKillsPoliceOpensCellGathersGuards()
    {
        TakeDown(true);
        // Entering the zone shows the tackle button and hands the police to it.
        Assert.True(On("Tackle") && attack.police == police.transform);
        attack.TackleAttack();
        Assert.False(attack.GetComponent<Image>().enabled || police.enabled);
        // The player jumps to the near position at z = 3, since this zone has one.
        Assert.Equal(new Vector3(0, 0, 3), trigger.player.position);
        Assert.True(Has(trigger.player, "tackle") && Has(police, "tackled"));
        Engine.Run(5.1f);
        // After 5.1 s the police is dead and the cell object is hidden.
        Assert.True(police.health == 0 && Has(police, "Die") && !On("Cell"));
        Engine.Run(3);
        // Three seconds more shows the cell again, removes the trigger and points the guard at the
        // police.
        Assert.True(On("Cell") && trigger == null && guard.otherTarget == police.transform);
        Engine.Run(1);
        // One more second moves the guard from x = 20 toward the police by 3 to 5 units.
        Assert.InRange(guard.transform.position.x, 15, 17);
    }

    [Fact]
    public void TakeDownWithoutDyingOpensCell()
    {
        TakeDown(false);
        attack.TackleAttack();
        // With no near position in this zone, the player stays at the origin.
        Assert.Equal(Vector3.zero, trigger.player.position);
        Engine.Run(5.1f);
        Assert.True(On("Cell") && trigger == null && police.health == 100 && !Has(police, "Die"));
    }

    [Fact]
    public void ThrowButtonAimsThenThrowsWithForce()
    {
        var thrower = Make("ThrowAnimation", typeof(Animation), typeof(ThrowingScript)).GetComponent<ThrowingScript>();
        var hand = thrower.transform;
        hand.parent = Make("Camera").transform;
        hand.parent.parent = Make("CamHolder").transform;
        // A Player, CamHolder and Camera chain is built above the hand.
        hand.parent.parent.parent = Make("Player").transform;
        var clip = new AnimationClip { length = 0.5f };
        // The Throw event fires 0.05 s into the 0.5 s Fire clip, so after 0.1 s the ball has been
        // thrown.
        clip.AddEvent(new AnimationEvent { functionName = "Throw", time = 0.05f });
        hand.GetComponent<Animation>().AddClip(clip, "Fire");
        thrower.aimImage = Off("Aim");
        thrower.objectInHand = Make("Stone");
        (thrower.throwObjectPrefab = Make("Ball", typeof(Rigidbody), typeof(Collider))).GetComponent<Collider>().enabled = false;
        thrower.objectStartPosition = New<Transform>();
        // The target is 2 units ahead of the start along z.
        thrower.objectTargetPosition = New<Transform>(0, 2);
        var button = New<ThrowButtonScript>(0, 0, typeof(Button));
        var normal = (button.normalAxis = Make("Normal", typeof(TouchController))).GetComponent<TouchController>();
        var mouse = (button.MouseAxis = Off("Mouse", typeof(TouchController))).GetComponent<TouchController>();
        // The mouse controller starts disabled so the button press has to turn it on.
        mouse.controllerEnabled = false;
        Engine.Step();
        button.OnThrowButtonDown();
        // Pressing swaps the normal stick for the mouse axis and shows the aim image.
        Assert.True(On("Aim") && On("Mouse") && !On("Normal") && mouse.controllerEnabled && !normal.controllerEnabled);
        button.OnThrowButtonUp();
        Assert.True(normal.controllerEnabled && !mouse.controllerEnabled);
        Engine.Run(0.1f);
        var thrown = GameObject.Find("Ball(Clone)");
        Assert.Equal(new Vector3(0, 0, 0.4f), thrown.GetComponent<Rigidbody>().velocity);
        Assert.False(thrown.GetComponent<Collider>().enabled || On("Stone") || On("Aim"));
        Engine.Run(0.1f);
        Assert.True(thrown.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void EnvironmentSetsDoorsAndPlaysSounds()
    {
        var env = New<EnvironmentAnimator>(0, 0, typeof(AudioSource));
        var door = env.ObjectToAnimate = New<Animator>();
        env.OpenRoom1Door();
        Assert.True(door.GetBool("Door1Open"));
        env.CloseRoom1Door();
        env.OpenRoom1Drawer();
        env.CloseRoom3Door();
        env.ObjectToAnimate = null;
        env.OpenRoom2Door();
        Assert.Equal(new[] { "OpenDrawer1" }, door.parameters.Select(p => p.name).Where(door.GetBool));
        // With the animator cleared, OpenRoom2Door only logs 'Animator not set', the single log
        // here; of the earlier door calls only the drawer bool stays true.
        Assert.Equal(new[] { "Animator not set" }, logs);
        env.ClownLaughLong();
        env.MaleScream();
        env.MonsterRoar();
        env.AlarmSoundCaller(true);
        Engine.Run(1.1f);
        var played = env.GetComponent<AudioSource>().played.Select(c => c.name);
        // ClownLaughLong is called first, yet its two clips come last, after 1.1 s of running.
        Assert.Equal("DoorOpen DoorClose DoorOpen DoorSlam ScreamMale MonsterRoar Alarm ClownLaugh1 ClownLaugh2", string.Join(" ", played));
    }

    [Fact]
    public void CameraShakesToRestFollowCameraTrailsTurnsBobs()
    {
        var shake = Add<CameraShake>();
        var rest = shake.transform.localPosition = Vector3.one;
        Activate(shake).shakeDuration = 0.1f;
        Engine.Step();
        Assert.NotEqual(rest, shake.transform.localPosition);
        Engine.Run(0.2f);
        // The shake moves the camera off its rest point for its 0.1 s and by 0.2 s it is back
        // exactly at (1, 1, 1).
        Assert.Equal(rest, shake.transform.localPosition);

        var follow = New<SmoothFollow>(0, -10);
        follow.target = New<Transform>();
        var cam = follow.transform;
        Engine.Step();
        // The follow camera starts 10 units behind the target and rises 0.1 to 0.3 in its first
        // step.
        Assert.InRange(cam.position.y, 0.1f, 0.3f);
        Engine.Run(5);
        // After 5 s it settles at height 5, to two decimal places.
        Assert.Equal(5, cam.position.y, 2);
        CFInput.SetAxis("Mouse X", 1000);
        Engine.Step();
        // The large Mouse X value is applied for one step only, then reset so later steps are
        // unaffected.
        CFInput.SetAxis("Mouse X", 0);
        // That single step swings the camera around the target to x between -8 and -4.
        Assert.InRange(cam.position.x, -8, -4);
        var y = cam.position.y;
        follow.canShake = true;
        Engine.Run(0.8f);
        // With canShake on, 0.8 s raises the camera by 0.01 to 0.1 units.
        Assert.InRange(cam.position.y, y + 0.01f, y + 0.1f);
    }

    [Fact]
    public void UiHelpersShowHideAndPose()
    {
        New<ActivateOnEnable>().EasyTweenStart = Off("Panel", typeof(EasyTween)).GetComponent<EasyTween>();
        New<AppearAndDisappear>();
        var button = New<Button>(0, 0, typeof(HideForSecondsScript));
        button.GetComponent<HideForSecondsScript>().HideObjectCaller();
        var item = Off("Item", typeof(EasyTween), typeof(PlayUIAnim)).GetComponent<PlayUIAnim>();
        item.PlayAnim();
        Assert.True(Has(New<AnimationInStart>(0, 0, typeof(Animator)), "isScared"));
        var hit = Add<GetHitAnimation>();
        hit.getHitLevel = true;
        Activate(hit).gameObject.AddComponent<Animator>();
        // GetHitAnimation logs 'Enabled' on activation, before its Animator is added.
        Assert.Contains("Enabled", logs);
        Engine.Step();
        Assert.True(On("Panel") && On("Item") && !button.interactable && !Has(hit, "GetHit"));
        Engine.Run(1.5f);
        // GetHit only turns on after 1.5 s; the button is still not interactable then.
        Assert.True(Has(hit, "GetHit") && On("AppearAndDisappear") && !button.interactable);
        Engine.Run(1.5f);
        item.PlayAnim();
        // By 3 s the button is interactable again, AppearAndDisappear has hidden itself, and the
        // second PlayAnim hides Item.
        Assert.True(button.interactable && !On("AppearAndDisappear") && !On("Item"));
    }

    [Fact]
    public void PoolHandsOutFreeObjectsAndRemakesDestroyed()
    {
        var pool = New<Pool>();
        pool.CreatePool(Make("Bullet"), 2);
        var a = pool.GetObject();
        var b = pool.GetObject();
        // A pool of 2 hands out two distinct active objects and then nothing.
        Assert.True(a.activeSelf && b.activeSelf && a != b && !pool.GetObject());
        UnityEngine.Object.Destroy(a);
        Engine.Step();
        var c = pool.GetObject();
        // Destroying one lets the next call return a new active object distinct from b.
        Assert.True(c && c != b && c.activeSelf);
    }

    [Fact]
    public void WaterTilesPassEachCameraToReflectionAndBase()
    {
        var water = New<WaterBase>(0, 0, typeof(PlanarReflection));
        New<WaterTile>(0, 0, typeof(MeshRenderer)).transform.parent = water.transform;
        var lone = New<WaterTile>(0, 0, typeof(MeshRenderer), typeof(PlanarReflection), typeof(WaterBase));
        var cams = new[] { New<Camera>(), New<Camera>() };
        Engine.Step();
        Assert.Equal(cams, water.GetComponent<PlanarReflection>().cameras);
        Assert.Equal(cams, water.cameras);
        // Every camera in the scene is passed to the water's reflection and base; a child tile
        // reports its parent, and a lone tile with its own reflection reports itself.
        Assert.True(water.tile.parent == water.transform && lone.GetComponent<PlanarReflection>().tile == lone.transform);
    }
}
