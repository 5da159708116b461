/*
 * Tests the shop screen's unlock, selection and paging buttons, which keep their state in
 * PlayerPrefs, and the level component that reads those prefs back. Shop builds the shop with four
 * weapons, two shoe textures, and two card panels of four weapon and five outfit cards. Each card
 * holds three plain children plus a marker child named after its lock key and tagged Flag; only
 * the first card starts visible, and an UnlockItems object ends each panel. Prefs joins the
 * integer value of each key into one digit string, so a whole row of prefs is compared in one
 * assert.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static MenuTests;

public class ShopTests : TestScene
{
    static GameObject[] Items(Transform parent, int count, bool shown = true) => Enumerable.Range(0, count).Select(i => Obj(parent, shown)).ToArray();

    /// <summary>
    /// GetInt returns 0 for a missing key, so unset prefs show up as zeros.
    /// </summary>
    static string Prefs(params string[] keys) => string.Concat(keys.Select(k => PlayerPrefs.GetInt(k)));

    static string Sides(ShopByGarlara s) => On(s.PrisonerObject, s.WithCostumesObject, s.WeaponsPanel, s.OutFitspanel);

    static string Cards(GameObject panel) => On(panel.transform.Cast<Transform>().Select(t => t.gameObject).ToArray());

    static GameObject Panel(out GameObject panel, params string[] locks)
    {
        panel = Obj(null);
        foreach (var name in locks)
        {
            var card = Obj(panel.transform, name == locks[0]);
            Items(card.transform, 3);
            Obj(card.transform).name = name;
            // Index 3 is the marker made just above, after the three children from Items.
            card.transform.GetChild(3).tag = "Flag";
        }
        var unlock = Obj(panel.transform);
        unlock.name = "UnlockItems";
        // The UnlockItems object becomes the panel's unlock button.
        return unlock;
    }

    static ShopByGarlara Shop()
    {
        var s = Add<ShopByGarlara>();
        s.PrisonerObject = Obj(null);
        s.WithCostumesObject = Obj(null);
        // All four weapons sit under one child of the prisoner object.
        s.Weapons = Items(Obj(s.PrisonerObject.transform).transform, 4);
        s.Shoes = new[] { new Texture(), new Texture() };
        s.PlayerShoes = New<SkinnedMeshRenderer>();
        s.unlockWeaponsBtn = Panel(out s.WeaponsPanel, "Axe", "Knife", "Bat", "Gun");
        s.unlockOutfitsBtn = Panel(out s.OutFitspanel, "O0", "O1", "O2", "O3", "O4");
        s.unlockAllBtn = Obj(null);
        Activate(s);
        // One step lets the shop's start-up code run before any test reads it.
        Engine.Step();
        return s;
    }

    static EnableSeletedItem Selected(string pref, Transform parent = null, bool shown = true, Texture[] textures = null)
    {
        var e = Add<EnableSeletedItem>("Item", parent);
        e.gameObject.AddComponent<SkinnedMeshRenderer>();
        e.ItemPlayerPrefName = pref;
        e.Items = Items(e.transform, 3, shown);
        // Texture mode is chosen only by whether textures were passed.
        e.TextureType = textures != null;
        e.TextureItems = textures;
        return Activate(e);
    }

    [Fact]
    public void ShopDressesPlayerSavesSelectionAndPages()
    {
        // Weapons are marked unlocked before the shop is built, so the first expected digits
        // reflect that pref.
        PlayerPrefs.SetInt("WeaponsUnlocked", 1);
        var s = Shop();
        Assert.Equal("110 1010", On(s.unlockAllBtn, s.unlockOutfitsBtn, s.unlockWeaponsBtn) + " " + Sides(s));
        // The argument is a name and an index; index 1 picks the second shoe texture and the
        // second weapon.
        s.ChangeTextureButtonClicked("Shoes 1");
        s.ChangeGameObjectButtonClicked("Weapon 1");
        Assert.Same(s.Shoes[1], s.PlayerShoes.material.mainTexture);
        Assert.Equal("0100 0110 121", On(s.Weapons) + " " + Sides(s) + " " + Prefs("SelectedShoes", "SelectedWeapon", "SelectedPlayer"));
        s.SwitchPlayer();
        Assert.Equal("1010 0", Sides(s) + " " + Prefs("SelectedPlayer"));
        s.OutFitsBtnClicked();
        Assert.Equal("1001", Sides(s));
        s.WeaponsBtnClicked();
        s.ChangeOrder();
        // Each panel lists its cards and then its UnlockItems object, so the weapons string has
        // five digits and the outfits string six.
        Assert.Equal("01000 010001", Cards(s.WeaponsPanel) + " " + Cards(s.OutFitspanel));
        s.ResetBtnClicked();
        Assert.Equal("0000 0", On(s.Weapons) + " " + Prefs("SelectedWeapon"));
    }

    [Theory]
    [InlineData("UnLockAllWeapons", "10", "011")]
    [InlineData("UnLockAllOufits", "01", "101")]
    [InlineData("UnlockAll", "11", "000")]
    public void PackUnlocksItsItems(string id, string packs, string shown)
    {
        var s = Shop();
        s.UnlockBtnGetInAppId(id);
        // The first two keys are the pack flags and the last two are each panel's final card, so
        // packs appears twice when a pack unlocks every card in it.
        Assert.Equal(packs + packs, Prefs("WeaponsUnlocked", "OutfitsUnlocked", "Gun", "O4"));
        Assert.Equal(shown, On(s.unlockWeaponsBtn, s.unlockOutfitsBtn, s.unlockAllBtn));
    }

    [Fact]
    public void OtherIdUnlocksOnlyThatItem()
    {
        var s = Shop();
        foreach (var name in new[] { "Knife", "Bat", "Gun" })
        {
            // The check repeats before each unlock, so one item's unlock must not flag the pack or
            // change the next item.
            Assert.Equal("001", Prefs("WeaponsUnlocked", name) + On(s.unlockWeaponsBtn));
            s.ChangeOrder();
            s.UnlockBtnGetPrefName(name);
            s.UnlockBtnGetInAppId(name);
            // GameObject.Find only returns active objects, so the card's marker is hidden once the
            // item is unlocked.
            Assert.True(PlayerPrefs.GetInt(name) == 1 && !GameObject.Find(name));
        }
        Assert.Equal("000", Prefs("WeaponsUnlocked", "O1") + On(s.unlockWeaponsBtn));
        s.BackBtnPressed();
        Engine.Step();
        // Unity's overloaded equality makes the destroyed shop compare equal to null after a step.
        Assert.True(s == null);
    }

    [Fact]
    public void LevelShowsItemsChosenInShop()
    {
        // The cap pref is set directly and never through the shop, so the level reads whatever is
        // stored.
        PlayerPrefs.SetInt("SelectedCap", 2);
        var s = Shop();
        s.ChangeTextureButtonClicked("Shoes 1");
        s.ChangeGameObjectButtonClicked("Weapon 0");
        s.NextBtnPressed();
        Engine.Step();
        Assert.True(s == null);
        // The destroyed shop's Shoes array is a managed field and stays readable.
        var shoes = Selected("Shoes", null, true, s.Shoes);
        var cap = Selected("Cap");
        var hero = New<HeroCtrl>();
        var zones = Items(null, 3, false);
        // The three hidden zones go to the joystick so the level's effect on them can be checked.
        Make("Joystick", typeof(TouchController)).GetComponent<TouchController>().touchZones = zones.Select(z => z.AddComponent<TouchZone>()).ToArray();
        var weapon = Selected("Weapon", hero.transform, false);
        Assert.Same(s.Shoes[1], shoes.GetComponent<SkinnedMeshRenderer>().material.mainTexture);
        Assert.Equal("001 100 001", On(cap.Items) + " " + On(weapon.Items) + " " + On(zones));
        // Selecting weapon 0 makes it the hero's hand weapon and puts the hero in combat state.
        Assert.Equal((weapon.Items[0], HeroCtrl.BaseState.Combat), (hero.weapons.sword_Hand, hero.baseState));
    }
}
