/*
 * Builds the objects that the game's scripts look up by name and tag: the gamemanager with its
 * windows, the player with its GUI, weapon prefabs and cannibal enemies. Play joins them. It
 * resets the host with the scene names, builds the manager in the first scene and registers a load
 * callback. That callback runs the caller's build, adds an instantiater if the build made none,
 * and then adds the player, before the level loads and the host steps once. Tap works with Flat: a
 * flattened button has no size, so Spot gives each one its own small inset on its first tap.
 */
using System;
using UnityEngine;

// The host's part of a game level: the objects that the level's scripts look up by name and tag.
static class Level
{
    public static GameObject Child(GameObject parent, string name, params Type[] types)
    {
        GameObject g = new GameObject(name, types);
        if (parent != null) g.transform.parent = parent.transform;
        return g;
    }

    public static void Children(GameObject parent, Type type, params string[] names)
    {
        foreach (string n in names) Child(parent, n, type);
    }

    // GUITextures get no size of their own: Tap gives a button its place on the screen.
    public static void Flat(GameObject root)
    {
        // With a zero scale, a GUITexture's pixelInset alone sets its screen rectangle, and Spot
        // relies on this.
        foreach (GUITexture t in root.GetComponentsInChildren<GUITexture>()) t.transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Counts the buttons Spot has placed. Nothing here resets it, so each newly placed button
    /// lands further right for the whole run.
    /// </summary>
    static int taps;

    public static Vector2 Spot(Transform button)
    {
        GUITexture t = button.guiTexture;
        // Only a button with no width is placed, so a button that a script or an earlier tap has
        // sized keeps its rect. The first placed button gets (20,0,10,10) and the second gets
        // (40,0,10,10).
        if (t.pixelInset.width == 0) t.pixelInset = new Rect(20 * ++taps, 0, 10, 10);
        // For a placed button this is the middle of its 10x10 inset, for example (25,5) for the
        // first one.
        return new Vector2(t.pixelInset.x + 5, 5);
    }

    public static void Tap(Transform button) { Host.Tap(Spot(button)); }

    // The gamemanager that the menu starts and keeps across levels, with its windows, buttons and texts.
    public static gamemanager Manager()
    {
        GameObject m = Child(null, "gamemanager", typeof(AudioSource));
        m.tag = "manager";
        Type tex = typeof(GUITexture), text = typeof(GUIText);
        Children(m, tex, "pause_button", "black_splash", "loading");
        GameObject w = Child(m, "window_win", tex);
        Children(w, text, "kills", "headshots", "money collect", "reward for mission", "total");
        Children(w, tex, "replay", "continue");
        w = Child(m, "window_lose", tex);
        Children(w, text, "money collect");
        Children(w, tex, "replay", "continue", "reanimate");
        Children(Child(m, "window_buy_defibrillator", tex), tex, "buy", "no_thanks");
        Children(Child(m, "window_nogold", tex), tex, "offer", "close_button");
        Children(Child(m, "window_wait_connect", tex), tex, "close_button");
        w = Child(m, "window_pause", tex);
        Children(w, text, "secvensety");
        Children(w, tex, "min", "max", "auto_shot", "manual_shot", "autoaim", "replay", "continue", "mainmenu");
        Children(Child(m, "window_help", tex), tex, "window", "next_help_button");
        w = Child(m, "window_win_arena", tex);
        Children(w, tex, "share", "GPS_button", "continue");
        Children(w, text, "kills", "headshots", "money", "arena_total");
        Flat(m);
        // Windows are hidden only after Flat has run, because GetComponentsInChildren without an
        // argument skips inactive objects and would leave them unflattened.
        foreach (Transform t in m.transform) if (t.name.StartsWith("window")) t.gameObject.SetActive(false);
        gamemanager gm = m.AddComponent<gamemanager>();
        gm.need_help = false;
        gm.weapon_equpe = new GameObject[3];
        gm.help_textures = new Texture[6];
        // The pause window's autoaim button starts with the same texture as autoaim_on_texture, so
        // it begins in the on state.
        gm.autoaim_on_texture = m.transform.Find("window_pause/autoaim").guiTexture.texture = new Texture();
        gm.autoaim_off_texture = new Texture();
        // The prefab's root is "money", which has a Rigidbody, and its "coin" child holds the
        // collider and the money script. transform.root climbs from the coin back to that root.
        gm.money_pref = Host.Prefab(() => Child(Child(null, "money", typeof(Rigidbody)), "coin", typeof(SphereCollider), typeof(money)).transform.root.gameObject);
        gm.headshotobject = Host.Prefab(() => Child(null, "headshot"));
        gm.doublekillbject = Host.Prefab(() => Child(null, "double kill"));
        gm.multikillbject = Host.Prefab(() => Child(null, "multi kill"));
        return gm;
    }

    // Starts the manager in the menu, then loads a game level that holds the player and what build adds.
    public static gamemanager Play(Action build, string level = "level2", bool help = false)
    {
        // Reset gets the names of every scene that LoadLevel may be asked for in these tests.
        Host.Reset("load_menu", "MainMenuMap", "level2", "arena", "tutorial");
        gamemanager gm = null;
        Host.Scene(() => gm = Manager());
        // weapon_equpe exists only after Manager has filled it, so the first slot gets its
        // 10-damage gun here.
        gm.weapon_equpe[0] = Weapon(10);
        gm.need_help = help;
        // Runs on every level load. The caller's build goes first, so it can supply its own
        // instantiater before the fallback is made.
        Host.onLoadLevel = name =>
        {
            build();
            if (GameObject.FindGameObjectWithTag("instantiater") == null) Child(null, "instantiater").tag = "instantiater";
            Player();
        };
        Application.LoadLevel(level);
        // One step lets the loaded level's scripts start before the caller uses the manager.
        Host.Step(0.02f);
        return gm;
    }

    // The player with its camera, bullets counter and buttons (it looks along +z).
    public static player_control Player()
    {
        GameObject p = Child(null, "Player", typeof(BoxCollider));
        p.tag = "Player";
        GameObject cam = Child(p, "Main Camera", typeof(Camera), typeof(SphereCollider), typeof(autoaim));
        // As a trigger, the camera's sphere overlaps other colliders without pushing them.
        cam.collider.isTrigger = true;
        cam.tag = "MainCamera";
        // The camera sits two units above the player's origin.
        cam.transform.localPosition = new Vector3(0, 2, 0);
        Child(p, "bullets", typeof(TextMesh));
        Child(p, "way", typeof(NavMeshAgent));
        Child(null, "croos_hit", typeof(GUITexture)).tag = "croos_hit";
        GameObject gui = Child(null, "GUI");
        gui.tag = "GUI";
        Children(gui, typeof(GUITexture), "fire", "change_weapon", "kill_all", "max_demage", "end_level", "god_mode", "inf_bullets", "autoaim");
        // The buttons are flattened like the manager's, so Tap can give each one a spot.
        Flat(gui);
        return p.AddComponent<player_control>();
    }

    public static GameObject Weapon(int demage)
    {
        return Host.Prefab(() =>
        {
            GameObject w = Child(null, "gun", typeof(AudioSource));
            Child(w, "fire_privot");
            weapon gun = w.AddComponent<weapon>();
            gun.fire_demage = demage;
            gun.bullets = 30;
            gun.rays = 1;
            gun.need_muzle = false;
            gun.blood_eff = Child(null, "blood");
            gun.shkvark_eff = Child(null, "shkvark");
            return w;
        });
    }

    // A cannibal's body: its hit collider and the ten ragdoll bones its death pushes.
    public static GameObject Body(GameObject parent, string name)
    {
        GameObject e = Child(parent, name, typeof(Animator), typeof(NavMeshAgent), typeof(AudioSource));
        e.tag = "enemy_man";
        GameObject body = Child(e, "body", typeof(BoxCollider), typeof(enemy_colliders));
        body.tag = "enemy";
        // The hit box is 4x10x4 and centred on the enemy's origin, so it spans from 5 below to 5
        // above it.
        body.GetComponent<BoxCollider>().size = new Vector3(4, 10, 4);
        // The bones are named bone0 to bone9, and each has a Rigidbody and a BoxCollider.
        for (int i = 0; i < 10; i++) Child(e, "bone" + i, typeof(Rigidbody), typeof(BoxCollider));
        return e;
    }

    public static Canibal_II Enemy(Vector3 position, int health)
    {
        GameObject e = Body(null, "canibal");
        GameObject body = e.transform.Find("body").gameObject;
        // A speed of 0 keeps the cannibal at the position given, so tests know where it stands.
        e.GetComponent<NavMeshAgent>().speed = 0;
        Canibal_II c = e.AddComponent<Canibal_II>();
        c.health = health;
        AudioClip[] clip = { new AudioClip() };
        // All four sound lists share one array holding one clip, so every sound pick finds a clip.
        c.die_sounds = c.headshoot_sounds = c.hit_sounds = c.skream_sounds = clip;
        c.hit_colliders = new Collider[] { body.collider };
        c.can_trow = c.trow = false;
        e.transform.position = position;
        return c;
    }
}
