using System;
using UnityEngine;
using Xunit;

public class MapTests
{
    static menu_map map;
    static Transform gui, shop;
    static GUITexture window;
    static mission_map[] missions;

    // The world map loaded after the start-up scene: its camera (with the map and billing scripts) looks
    // down on an episode of three missions; the GUI holds the counters, the shop and the dialogs.
    static gamemanager Map(Action<menu_map> set = null, params GameObject[] weapons)
    {
        Host.Reset("load_menu", "MainMenuMap", "level2", "arena");
        gamemanager gm = null;
        Host.Scene(() => gm = Level.Manager());
        Host.onLoadLevel = name =>
        {
            if (name != "MainMenuMap") { Level.Child(null, "instantiater").tag = "instantiater"; Level.Player(); return; }
            Type tex = typeof(GUITexture), text = typeof(GUIText);
            GameObject g = Level.Child(null, "GUI");
            g.tag = "GUI";
            gui = g.transform;
            Level.Children(g, tex, "fuel", "fuel_red", "shop", "loading", "natif_ico", "G+", "$+", "share");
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
            foreach (Transform t in gui) if (t.name.StartsWith("window") || t.name == "dialog_main" || t.name == "natif_ico") t.gameObject.SetActive(false);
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
                m.transform.position = new Vector3(4 * i - 4, 0, 0);
                missions[i] = m.AddComponent<mission_map>();
                missions[i].mission_textures = new[] { new Material("closed"), new Material("open"), new Material("in progress") };
                missions[i].close_button_level = new Texture("locked");
                missions[i].play_button_level = new Texture("play");
                missions[i].level = 2;
            }

            GameObject cam = Level.Child(null, "Main Camera", typeof(Camera), typeof(AudioSource), typeof(My_Billing));
            cam.tag = "MainCamera";
            cam.transform.position = new Vector3(0, 20, 0);
            cam.transform.rotation = Quaternion.Euler(90, 0, 0);
            map = cam.AddComponent<menu_map>();
            map.sound_enter = new AudioClip("enter", 1);
            map.episodes = new[] { episode };
            map.fuel_ind = new Texture[11];
            map.map_help_textures = new[] { new Texture(), new Texture(), new Texture(), new Texture() };
            map.offer_textures = map.persons_textures = new[] { new Texture() };
            map.rate_episode = map.offer_episode = map.end_episode = -1;
            map.bonus_money = Host.Prefab(() => Level.Child(null, "bonus", typeof(BoxCollider), typeof(map_money)));
            map.bonus_money.GetComponent<map_money>().firework = Host.Prefab(() => Level.Child(null, "firework"));
            map.weapons = weapons;
            int n = weapons.Length;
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
            if (set != null) set(map);
        };
        Application.LoadLevel("MainMenuMap");
        Host.Step(0.02f);
        return gm;
    }

    static void TapOn(Component c) { Host.Tap(map.camera.WorldToScreenPoint(c.transform.position)); }

    static Transform Window(string name) { return gui.Find(name); }

    [Fact]
    public void TheMapShowsMissionsByProgressAndPlaysOneForAUnitOfFuel()
    {
        gamemanager gm = Map(m =>
        {
            PlayerPrefs.SetInt("MapHelp", 1);
            PlayerPrefs.SetInt("Mission", 1);
            PlayerPrefs.SetInt("Fuel", 10);
        }, Level.Weapon(10));
        Assert.Equal(new[] { "open", "in progress", "closed" }, Array.ConvertAll(missions, m => m.renderer.material.name));
        Host.Run(0.6f);
        TapOn(missions[2]);
        Assert.True(window.gameObject.activeSelf);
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
        Assert.Equal(9, PlayerPrefs.GetInt("Fuel"));
        Assert.Equal(100, gm.cur_prize);
        Assert.Empty(Host.failures);
    }
}
