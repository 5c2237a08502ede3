/*
 * Drives the world map scene and its shop through taps, swipes and key presses. Map resets the
 * host, fills the store catalogue, builds the manager and registers a load callback. For the map
 * scene, that callback builds the GUI, the mission window, one episode of three missions and the
 * camera carrying menu_map, then lets the caller's set change the map or PlayerPrefs last. For any
 * other scene, it builds only an instantiater and the player. The static fields hold what the
 * latest Map call built, so TapOn, Window and Buy act on the most recent map, even in tests that
 * call Map more than once.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests
{
    /// <summary>
    /// Each Map call sets these anew. After a second Map call in the same test, they point at the
    /// second map.
    /// </summary>
    static menu_map map;
    static Transform gui, shop;
    static GUITexture window;
    static mission_map[] missions;

    // The world map loaded after the start-up scene: its camera (with the map and billing scripts) looks
    // down on an episode of three missions; the first weapon is the starting gun; the GUI holds the counters, the shop and the dialogs.
    static gamemanager Map(Action<menu_map> set = null, params GameObject[] bought)
    {
        Host.Reset("load_menu", "MainMenuMap", "level2", "arena");
        // The products as the store's console lists them.
        foreach (string sku in new[] { "10000s", "50000s", "500000s", "1000000s", "10g", "50g", "100g", "500g", "1000g", "10000g" })
            SA_Singleton<AndroidInAppPurchaseManager>.instance.catalog[sku] = "1 USD for " + sku;
        gamemanager gm = null;
        Host.Scene(() => gm = Level.Manager());
        Host.onLoadLevel = name =>
        {
            // Leaving the map for a level builds only an instantiater and the player, without the
            // build step that Level.Play offers.
            if (name != "MainMenuMap") { Level.Child(null, "instantiater").tag = "instantiater"; Level.Player(); return; }
            Type tex = typeof(GUITexture), text = typeof(GUIText);
            GameObject g = Level.Child(null, "GUI");
            g.tag = "GUI";
            gui = g.transform;
            Level.Children(g, tex, "fuel", "fuel_red", "shop", "loading", "natif_ico", "G+", "$+", "share", "share_screen");
            Level.Children(g, text, "G_nums", "$_nums");
            GameObject w = Level.Child(g, "window_notfuel", tex);
            Level.Children(w, text, "time");
            Level.Children(w, tex, "full_tank", "close_button");
            foreach (string poor in new[] { "window_nomoney", "window_nogold" })
            {
                w = Level.Child(g, poor, tex);
                Level.Children(w, text, "deal");
                Level.Children(w, tex, "shop", "offer", "close_button", "offer_ico");
            }
            w = Level.Child(g, "window_shop", tex);
            shop = w.transform;
            foreach (string root in new[] { "weapons", "percs", "money" }) Level.Child(w, root);
            Level.Children(w, text, "cost");
            Level.Children(w, tex, "money_ico", "bay_button", "purchased", "weapons_button", "powerups_button", "money_button", "map_button");
            Level.Children(Level.Child(w, "window_weapon_slot", tex), tex, "slot_1", "slot_2", "slot_3");
            Level.Children(Level.Child(w, "window_weapon_bay", tex), tex, "equpe", "ok", "weapon_screen");
            Level.Children(Level.Child(w, "window_wait_connect", tex), tex, "close_button");
            Level.Children(Level.Child(w, "window_gift", tex), tex, "getit_button");
            Level.Children(Level.Child(g, "dialog_main", tex), tex, "dialog_text", "dialog_ok_button", "dialog_persone");
            Level.Children(Level.Child(g, "window_rate_game", tex), tex, "yes_rate", "no_rate", "close_button");
            Level.Children(Level.Child(g, "window_exit_game", tex), tex, "yes_exit", "no_exit", "close_button");
            Level.Children(Level.Child(g, "window_get_free", tex), tex, "title", "yes", "no", "close_button");
            Level.Flat(g);
            // Flat has zeroed every GUITexture under the GUI, including the shop window's, so the
            // shop gets scale one back here.
            shop.localScale = Vector3.one;
            // These objects are hidden after Flat for the same reason as in Level:
            // GetComponentsInChildren would skip them if they were inactive.
            foreach (Transform t in gui) if (t.name.StartsWith("window") || t.name == "dialog_main" || t.name == "natif_ico" || t.name == "share_screen") t.gameObject.SetActive(false);
            // The shop's own sub-windows start hidden as well. The shop window itself is one of
            // the gui windows hidden above.
            foreach (Transform t in shop) if (t.name.StartsWith("window")) t.gameObject.SetActive(false);
            window = Level.Child(null, "mission_window", tex).guiTexture;
            window.tag = "mission_window";
            Level.Children(window.gameObject, tex, "screen_closed", "play_button", "screen", "close_button");
            Level.Flat(window.gameObject);

            GameObject episode = Level.Child(null, "episode");
            episode.tag = "episode";
            missions = new mission_map[3];
            for (int i = 0; i < 3; i++)
            {
                GameObject m = Level.Child(episode, "mission", typeof(Rigidbody), typeof(BoxCollider), typeof(Renderer));
                // The missions stand at x = -4, 0 and 4, all under the camera.
                m.transform.position = new Vector3(4 * i - 4, 0, 0);
                missions[i] = m.AddComponent<mission_map>();
                // Named materials let a test read which of the three states a mission shows.
                missions[i].mission_textures = new[] { new Material("closed"), new Material("open"), new Material("in progress") };
                missions[i].close_button_level = new Texture("locked");
                missions[i].play_button_level = new Texture("play");
                // Every mission points at level 2, and playing one ends in the scene named level2.
                missions[i].level = 2;
            }

            GameObject cam = Level.Child(null, "Main Camera", typeof(Camera), typeof(AudioSource), typeof(My_Billing), typeof(shareMap));
            cam.tag = "MainCamera";
            cam.transform.position = new Vector3(0, 20, 0);
            // Twenty units up and turned 90 degrees about x, the camera looks straight down, so
            // each mission projects to its own screen point.
            cam.transform.rotation = Quaternion.Euler(90, 0, 0);
            map = cam.AddComponent<menu_map>();
            map.sound_enter = new AudioClip("enter", 1);
            map.episodes = new[] { episode };
            map.fuel_ind = new Texture[11];
            map.map_help_textures = new[] { new Texture(), new Texture(), new Texture(), new Texture() };
            map.offer_textures = map.persons_textures = new[] { new Texture() };
            // No episode has the index -1, so these entries match nothing unless set gives them
            // real values, as the dialog test does with 0.
            map.rate_episode = map.offer_episode = map.end_episode = -1;
            map.bonus_money = Host.Prefab(() => Level.Child(null, "bonus", typeof(BoxCollider), typeof(map_money)));
            // The tag goes on the prefab, so every coin spawned from it can be counted with
            // FindGameObjectsWithTag.
            map.bonus_money.tag = "bonus";
            map.bonus_money.GetComponent<map_money>().firework = Host.Prefab(() => Level.Child(null, "firework"));
            // Slot 0 holds the starting gun, and the guns passed in as bought follow in the order
            // given.
            map.weapons = new GameObject[bought.Length + 1];
            map.weapons[0] = Level.Weapon(10);
            bought.CopyTo(map.weapons, 1);
            // Every per-weapon array is sized to weapons, one entry per gun.
            int n = map.weapons.Length;
            map.weapons_guis = new GameObject[n];
            map.weapons_costs = new int[n];
            map.weapons_for_gold = new bool[n];
            map.have_weapons = new int[n];
            map.weapon_gui_prefab = Host.Prefab(() => Level.Child(null, "weapon_gui", tex, typeof(GUICorrection)));
            map.percs = new[] { Host.Prefab(() => Level.Child(Level.Child(null, "shield", tex, typeof(GUICorrection)), "sum", text).transform.parent.gameObject) };
            map.percs_guis = new GameObject[1];
            map.percs_sum = new GUIText[1];
            map.percs_costs = new[] { 3 };
            map.have_percs = new int[7];
            map.moneys = new[] { Host.Prefab(() => Level.Child(null, "10000s", tex, typeof(GUICorrection))) };
            map.moneys_gui = new GameObject[1];
            map.prices = new string[11];
            // set runs last, after everything is built and still inside the load, so its
            // PlayerPrefs and field changes are in place before the step below.
            if (set != null) set(map);
        };
        Application.LoadLevel("MainMenuMap");
        Host.Step(0.02f);
        return gm;
    }

    /// <summary>
    /// Projects the object's world position through the map camera and taps that screen point.
    /// </summary>
    static void TapOn(Component c) { Host.Tap(map.camera.WorldToScreenPoint(c.transform.position)); }

    /// <summary>
    /// Finds a window or one of its buttons under the map GUI by path, for example
    /// "window_notfuel/full_tank".
    /// </summary>
    static Transform Window(string name) { return gui.Find(name); }

    [Fact]
    public void TheMapShowsMissionsByProgressAndPlaysOneForAUnitOfFuel()
    {
        gamemanager gm = Map(m =>
        {
            PlayerPrefs.SetInt("MapHelp", 1);
            PlayerPrefs.SetInt("Mission", 1);
            PlayerPrefs.SetInt("Fuel", 10);
        });
        // With Mission at 1, mission 0 shows open, mission 1 in progress and mission 2 closed.
        Assert.Equal(new[] { "open", "in progress", "closed" }, Array.ConvertAll(missions, m => m.renderer.material.name));
        Host.Run(0.6f);
        TapOn(missions[2]);
        Assert.True(window.gameObject.activeSelf);
        // A closed mission opens the window with the locked texture on its play button, and the
        // close button hides it again.
        Assert.Equal("locked", window.transform.Find("play_button").guiTexture.texture.name);
        Level.Tap(window.transform.Find("play_button"));
        Level.Tap(window.transform.Find("close_button"));
        Assert.False(window.gameObject.activeSelf);
        Host.Run(0.6f);
        TapOn(missions[1]);
        Assert.Equal("play", window.transform.Find("play_button").guiTexture.texture.name);
        Level.Tap(window.transform.Find("play_button"));
        Host.Run(2f);
        Assert.Equal("level2", Application.loadedLevelName);
        // Playing costs one unit of fuel, from 10 down to 9.
        Assert.Equal(9, PlayerPrefs.GetInt("Fuel"));
        // the next unit of fuel comes five minutes on, a real time even near the hour's end
        DateTime next = new DateTime(PlayerPrefs.GetInt("Year"), PlayerPrefs.GetInt("Month"), PlayerPrefs.GetInt("Day"), PlayerPrefs.GetInt("Hour"), PlayerPrefs.GetInt("Minute"), PlayerPrefs.GetInt("Second"));
        // The saved time must lie between 4.9 and 5 minutes from now, which allows for the seconds
        // the test itself takes.
        Assert.InRange((next - DateTime.Now).TotalMinutes, 4.9, 5);
        // After this mission starts, the manager's cur_prize reads 100.
        Assert.Equal(100, gm.cur_prize);
        Assert.Empty(Host.failures);
    }

    /// <summary>
    /// Marks the map help as seen, which keeps the help dialogs shut, then sets one more key.
    /// </summary>
    static void Settled(string key, int value)
    {
        PlayerPrefs.SetInt("MapHelp", 1);
        PlayerPrefs.SetInt(key, value);
    }

    [Fact]
    public void WithoutFuelTheMapOffersAFullTankForGoldAndFuelComesBackWhenItsTimeHasCome()
    {
        Map(m =>
        {
            // A refill time a year ahead means no fuel comes back during this part of the test.
            Settled("Year", DateTime.Now.Year + 1);
            PlayerPrefs.SetInt("gold", 1);
        });
        Host.Run(0.6f);
        TapOn(missions[0]);
        Level.Tap(window.transform.Find("play_button"));
        Assert.True(Window("window_notfuel").gameObject.activeSelf);
        Host.Run(0.6f);
        Level.Tap(Window("window_notfuel/full_tank"));
        // One gold is too little for a full tank. The nogold window opens, and closing it returns
        // to the notfuel window in the nofuel state.
        Assert.True(Window("window_nogold").gameObject.activeSelf);
        Level.Tap(Window("window_nogold/close_button"));
        Assert.Equal("nofuel", map.state);
        Assert.True(Window("window_notfuel").gameObject.activeSelf);
        PlayerPrefs.SetInt("gold", 2);
        Host.Run(0.6f);
        Level.Tap(Window("window_notfuel/full_tank"));
        // With two gold the tank is bought: fuel reaches 10, gold drops to 0 and the map returns
        // to the levels state. With 1 gold short and 2 gold spent in full, the price is 2.
        Assert.Equal(10, map.fuel);
        Assert.Equal(0, PlayerPrefs.GetInt("gold"));
        Assert.Equal("levels", map.state);

        Map(m =>
        {
            // A refill time a year past has already come, so within three frames the fuel goes
            // from 8 to 10.
            Settled("Year", DateTime.Now.Year - 1);
            PlayerPrefs.SetInt("Fuel", 8);
        });
        Host.Frames(3);
        Assert.Equal(10, map.fuel);
        Assert.Empty(Host.failures);
    }

    [Fact]
    public void TappingTheDailyBonusMoneyFliesItToTheCounterForFiftyBaks()
    {
        Map(m => Settled("Mission", 4));
        Host.Run(0.6f);
        GameObject[] coins = GameObject.FindGameObjectsWithTag("bonus");
        // With Mission at 4, five bonus coins lie on the map.
        Assert.Equal(5, coins.Length);
        // Sorting by distance from the world origin gives a fixed choice of which coin to tap.
        Array.Sort(coins, (a, b) => a.transform.position.magnitude.CompareTo(b.transform.position.magnitude));
        TapOn(coins[0].transform);
        Host.Run(2f);
        Assert.Equal(50, PlayerPrefs.GetInt("baks"));
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("bonus").Length);
        // After a pickup, the next bonus day is stored as tomorrow's day of the month.
        Assert.Equal(DateTime.Now.Day + 1, PlayerPrefs.GetInt("Day_money"));
        Assert.Empty(Host.failures);

        // a player coming back on the bonus day with a full tank
        Map(m =>
        {
            Settled("Mission", 4);
            PlayerPrefs.SetInt("Fuel", 10);
            PlayerPrefs.SetInt("Year_money", DateTime.Now.Year);
            PlayerPrefs.SetInt("Month_money", DateTime.Now.Month);
            PlayerPrefs.SetInt("Day_money", DateTime.Now.Day);
        });
        Host.Run(0.6f);
        // On the stored bonus day, all five coins are back, here with a full tank.
        Assert.Equal(5, GameObject.FindGameObjectsWithTag("bonus").Length);
    }

    [Fact]
    public void TheMapDialogsAnswerTheirButtons()
    {
        Map();
        Transform dialog = Window("dialog_main");
        for (int i = 0; i < 4; i++)
        {
            Assert.True(dialog.gameObject.activeSelf);
            // The four help textures show in order, one per ok tap. After the last one the dialog
            // stays closed and MapHelp is 1.
            Assert.Same(map.map_help_textures[i], dialog.Find("dialog_text").guiTexture.texture);
            Level.Tap(dialog.Find("dialog_ok_button"));
            Host.Run(0.6f);
        }
        Assert.False(dialog.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("MapHelp"));
        // Escape opens the exit window, and while it is open a tap on G+ leaves the shop closed.
        Host.Press(KeyCode.Escape);
        Level.Tap(gui.Find("G+"));
        Assert.False(Window("window_shop").gameObject.activeSelf);
        Level.Tap(Window("window_exit_game/no_exit"));
        Assert.False(Window("window_exit_game").gameObject.activeSelf);
        Host.Run(0.6f);
        Host.Press(KeyCode.Escape);
        Level.Tap(Window("window_exit_game/yes_exit"));
        // yes_exit quits, which the host records in Application.quit.
        Assert.True(Application.quit);

        Map(m =>
        {
            Settled("Mission", 0);
            m.rate_episode = m.rate_mission = 0;
            // Mission 0 gets its own dialog, which shows when the mission is tapped. Its ok button
            // closes it and leaves the map in the levels state.
            missions[0].dialog = true;
            missions[0].dialog_texture = new Texture();
        });
        Host.Run(0.6f);
        Level.Tap(Window("window_rate_game/yes_rate"));
        Assert.False(Window("window_rate_game").gameObject.activeSelf);
        Assert.StartsWith("market://", Application.lastURL);
        Host.Run(0.6f);
        TapOn(missions[0]);
        dialog = Window("dialog_main");
        Assert.Same(missions[0].dialog_texture, dialog.Find("dialog_text").guiTexture.texture);
        Host.Run(0.6f);
        Level.Tap(dialog.Find("dialog_ok_button"));
        Assert.False(dialog.gameObject.activeSelf);
        Assert.Equal("levels", map.state);

        Map(m =>
        {
            Settled("Mission", 0);
            m.offer_episode = m.offer_mission = 0;
            m.gameObject.AddComponent<tapjoy>();
            // The seven points waiting at TapjoyPlugin become gold once the map runs. Then yes on
            // window_get_free raises offersShown by one.
            TapjoyPlugin.pendingPoints = 7;
        });
        int offers = TapjoyPlugin.offersShown;
        Host.Run(0.6f);
        Assert.Equal(7, PlayerPrefs.GetInt("gold"));
        Level.Tap(Window("window_get_free/yes"));
        Assert.False(Window("window_get_free").gameObject.activeSelf);
        Assert.Equal(offers + 1, TapjoyPlugin.offersShown);
        Host.Run(0.6f);
        Level.Tap(gui.Find("share"));
        Assert.True(gui.Find("share_screen").gameObject.activeSelf);
        AndroidSocialGate.image = null;
        // The share screen stays up while the picture is taken. After 1.1 seconds an image has
        // reached AndroidSocialGate, no ReadPixels error was logged and the screen is hidden
        // again.
        Host.Run(1.1f);
        Assert.NotNull(AndroidSocialGate.image);
        Assert.DoesNotContain(Debug.errors, e => e.StartsWith("ReadPixels"));
        Assert.False(gui.Find("share_screen").gameObject.activeSelf);
        Assert.Empty(Host.failures);
    }

    /// <summary>
    /// Makes a 20-damage gun priced at cost, in gold when forGold is true and in baks otherwise.
    /// </summary>
    static GameObject Priced(int cost, bool forGold)
    {
        GameObject gun = Level.Weapon(20);
        gun.GetComponent<weapon>().weapon_cost = cost;
        gun.GetComponent<weapon>().weapon_for_gold = forGold;
        return gun;
    }

    // The shop's carousel: a swipe brings the next item to the middle.
    static void Next() { Host.Swipe(new Vector2(480, 320), new Vector2(-75, 0)); }

    /// <summary>
    /// Waits 0.6 seconds, then taps the buy button for the item in the middle of the carousel.
    /// </summary>
    static void Buy()
    {
        Host.Run(0.6f);
        Level.Tap(shop.Find("bay_button"));
    }

    [Fact]
    public void TheShopSellsWeaponsForBaksOrGoldAndEquipsThemInASlot()
    {
        gamemanager gm = Map(m =>
        {
            Settled("baks", 1000);
            PlayerPrefs.SetInt("gold", 5);
            PlayerPrefs.SetInt("gift", 0);
        }, Priced(500, false), Priced(10, true));
        Host.Run(0.6f);
        Level.Tap(gui.Find("shop"));
        Level.Tap(shop.Find("weapons_button"));
        Host.Step(0.02f);
        // The weapons carousel opens on the starting gun, which is already marked purchased.
        Assert.True(shop.Find("purchased").gameObject.activeSelf);
        Next();
        Assert.Equal("500", shop.Find("cost").guiText.text);
        Buy();
        Assert.Equal(500, PlayerPrefs.GetInt("baks"));
        // Buying takes 500 of the 1000 baks, and weapon1 records the purchase.
        Assert.Equal(1, PlayerPrefs.GetInt("weapon1"));
        Level.Tap(shop.Find("window_weapon_bay/equpe"));
        Host.Run(0.6f);
        Level.Tap(shop.Find("window_weapon_slot/slot_2"));
        // Equipping into slot_2 puts the gun into weapon_equpe[1] and stores its index, 1, under
        // Weapon_slot_2.
        Assert.Same(map.weapons[1], gm.weapon_equpe[1]);
        Assert.Equal(1, PlayerPrefs.GetInt("Weapon_slot_2"));
        Next();
        Buy();
        // The gold gun costs 10 but only 5 gold is held, so the nogold window opens and weapon2
        // stays 0.
        Assert.True(Window("window_nogold").gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("weapon2"));
        Level.Tap(Window("window_nogold/close_button"));
        // Closing the nogold window leaves the map in the shop state.
        Assert.Equal("shop", map.state);
        Assert.Empty(Host.failures);
    }

    [Fact]
    public void TheShopGivesItsGiftSellsPerksForGoldAndSendsTheShortToTheNoMoneyWindow()
    {
        gamemanager gm = Map(m =>
        {
            Settled("gold", 5);
            PlayerPrefs.SetInt("baks", 100);
        }, Priced(500, false));
        // With gift not set, natif_ico shows, and opening the shop first brings up the gift
        // window.
        Assert.True(gui.Find("natif_ico").gameObject.activeSelf);
        Host.Run(0.6f);
        Level.Tap(gui.Find("shop"));
        Assert.True(shop.Find("window_gift").gameObject.activeSelf);
        Host.Run(0.6f);
        Level.Tap(shop.Find("window_gift/getit_button"));
        // The gift is one perc1, which the manager counts in reanimators.
        Assert.Equal(1, PlayerPrefs.GetInt("perc1"));
        Assert.Equal(1, gm.reanimators);
        Buy();
        Assert.Equal(2, PlayerPrefs.GetInt("gold"));
        Assert.Equal(1, PlayerPrefs.GetInt("perc0"));
        // The shield costs 3 gold, so 5 drops to 2, while perc0 and the manager's sheelds both
        // reach 1.
        Assert.Equal(1, gm.sheelds);
        Buy();
        Assert.True(Window("window_nogold").gameObject.activeSelf);
        // With 2 gold left, a second shield is refused, the nogold window opens and perc0 stays 1.
        Assert.Equal(1, PlayerPrefs.GetInt("perc0"));
        Level.Tap(Window("window_nogold/close_button"));
        Level.Tap(shop.Find("weapons_button"));
        Next();
        Buy();
        // 100 baks fall short of the 500-baks gun, so the nomoney window opens and the baks stay
        // at 100.
        Assert.True(Window("window_nomoney").gameObject.activeSelf);
        Assert.Equal(100, PlayerPrefs.GetInt("baks"));
        Assert.Equal("nomoney", map.state);
        Assert.Empty(Host.failures);
    }

    [Fact]
    public void TheMoneyTabShowsTheStorePricesAndAnUnpaidPackCreditsNothing()
    {
        Map(m =>
        {
            Settled("gift", 0);
            // free_g goes first in the list, so one swipe brings the 10000s pack to the middle.
            m.moneys = new[] { Host.Prefab(() => Level.Child(null, "free_g", typeof(GUITexture), typeof(GUICorrection))), m.moneys[0] };
            m.moneys_gui = new GameObject[2];
        });
        Host.Run(0.6f);
        Level.Tap(gui.Find("$+"));
        // The store is reachable here, so no wait window appears and the money tab shows.
        Assert.False(shop.Find("window_wait_connect").gameObject.activeSelf);
        Assert.True(shop.Find("money").gameObject.activeSelf);
        Next();
        Assert.Equal("1 USD for 10000s", shop.Find("cost").guiText.text);
        Buy();
        // The store answers this buy with a failure message, and no baks are credited.
        Assert.Equal("Product Purchase Failed", AndroidMessage.shown[AndroidMessage.shown.Count - 1]);
        Assert.Equal(0, PlayerPrefs.GetInt("baks"));
        // Only a paid answer, which the test gives in the store's place, credits the pack.
        BillingResult paid = new BillingResult(BillingResult.BILLING_RESPONSE_RESULT_OK, "paid");
        paid.purchase = new GooglePurchaseTemplate { SKU = "50g" };
        // on_product_purchased hands the result to the purchase manager's listeners. They credit
        // 50 gold and consume the SKU, which shows as the last consumed entry.
        SA_Singleton<AndroidInAppPurchaseManager>.instance.dispatch("on_product_purchased", paid);
        Assert.Equal(50, PlayerPrefs.GetInt("gold"));
        Assert.Equal("50g", SA_Singleton<AndroidInAppPurchaseManager>.instance.consumed.Last());
        Assert.Empty(Host.failures);
    }
}
