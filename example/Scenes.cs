/*
 * Builds the objects of one of 43 scenes each time the engine asks. Index 0 is the menu, 41 the
 * help screen and 42 the custom screen. Indices 1 to 40 share one level layout; level 1 adds a
 * tutorial, and every other level adds a rating dialog instead. Each scene starts with the camera.
 * Obj places objects in world units at z 0, with the scale standing for width and height. Box,
 * Ball, Bomb, Cannon and Hud add colliders, rigidbodies, audio and scripts, with their fields
 * filled by named placeholder textures and clips. Build runs while the engine's loading flag is
 * set, so Awake on the scripts added here waits until the whole scene exists.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the scenes that the scripts expect, with placeholder textures, clips and labels in the
/// Inspector fields. The world is seen by an orthographic camera 20 units high.
/// </summary>
static class Scenes
{
    /// <summary>
    /// Index 0 is "menu", 1 to 40 are "level1" to "level40", 41 is "help" and 42 is "custom";
    /// Application.LoadLevel(name) looks names up in this array.
    /// </summary>
    public static readonly string[] Names = Enumerable.Range(0, 43)
        .Select(i => i == 0 ? "menu" : i == 41 ? "help" : i == 42 ? "custom" : "level" + i).ToArray();

    /// <summary>
    /// The same order as the codes Application.systemLanguage maps to its enum values, so entry i
    /// of a Labels array belongs to language value i.
    /// </summary>
    static readonly string[] Languages = { "en", "es", "pt", "ru", "de", "fr", "it", "zh", "ja" };

    public static void Build(int index)
    {
        Camera();
        if (index == 0) Menu();
        else if (index == 41)
        {
            help screen = Obj("help", 0, 0).AddComponent<help>();
            // Take(7) keeps en through it and drops the zh and ja entries.
            screen.str_chose_lang = Labels("Help text").Take(7).ToArray();
            screen.help_china = new Texture("help_china");
            screen.help_japan = new Texture("help_japan");
            Hud(Obj("hud", 0, 0));
        }
        else if (index == 42)
        {
            Obj("custom", 0, 0).AddComponent<materialChang>().textureBoll = Textures("boll", 3);
            Hud(Obj("hud", 0, 0));
        }
        else Level(index);
    }

    static void Menu()
    {
        // The tag lets scripts find the music object; dontdestroy's Awake, run after the build,
        // keeps it across later loads.
        GameObject music = Obj("soundtrec1", 0, 0, tag: "soundtrec1");
        music.AddComponent<dontdestroy>();
        Audio(music, "music", 120).Play();

        GameObject menuObject = Obj("menu", 0, 0);
        Audio(menuObject, "click", 0.2f);
        menu m = menuObject.AddComponent<menu>();
        m.str_Score = Labels("Score");
        m.str_Play = Labels("Play");
        m.str_Settings = Labels("Settings");
        m.str_Help = Labels("Help");
        m.menu_china = new Texture("menu_china");
        m.menu_japan = new Texture("menu_japan");
        m.icon = new Texture("star");

        // The idle animations have 4, 4 and 6 frames, shown every 3, 5 and 7 units of interval.
        GameObject hedgehog = Obj("ezhik", -8, -2);
        hedgehog.AddComponent<Renderer>();
        EzhikAnimate anim = hedgehog.AddComponent<EzhikAnimate>();
        anim.MorganieTexture = Textures("morganie", 4);
        anim.MashetTexture = Textures("mashet", 4);
        anim.PokazuetTexture = Textures("pokazuet", 6);
        anim.intervalMorganie = 3;
        anim.intervalMashet = 5;
        anim.intervalPokazuet = 7;

        GameObject loop = Obj("umv", 0, 6);
        loop.AddComponent<Renderer>();
        UMVAnim umv = loop.AddComponent<UMVAnim>();
        umv.youTexture = Textures("umv", 4);
        umv.speedAnim = 0.5f;

        GameObject logo = Obj("logo", 0, 0);
        logo.AddComponent<GUITexture>().pixelInset = new Rect(200, 300, 400, 150);
        logo.AddComponent<menuSkale>();

        Obj("zabor", 2, -8).AddComponent<menuZaborPos>();
        Obj("stats", 0, 0).AddComponent<WWWzapros>();
    }

    /// <summary>
    /// The cannon at the lower left holds the ball on a box; three more boxes hold two bombs and
    /// the hammer; the cubes stand on a shelf at the upper left; a second cannon at the right has
    /// another ball ("bollOthe") on a box above it.
    /// </summary>
    static void Level(int index)
    {
        // The ground's top is at y -9 (centre -9.5, height 1). The walls' inner faces are at x
        // ±16. Together they box the 20-unit-high view.
        Obj("ground", 0, -9.5f, 34, 1).AddComponent<BoxCollider>();
        Obj("wall", 16.5f, 0, 1, 20).AddComponent<BoxCollider>();
        Obj("wall", -16.5f, 0, 1, 20).AddComponent<BoxCollider>();

        // The cannon's 2x2 trigger is centred at (-12,-6). The ball box sits above it at y -3, its
        // top at -2.5, and the ball rests at y -2.
        Cannon(-12, -6);
        GameObject ballBox = Box("ballBox", "destrBox", -12, -3);
        GameObject ball = Ball("Sphere", "boll", -12, -2);
        Audio(ball, "boll", 0.3f);
        Hud(ball);
        // Ball always makes a child named "Plane", so this Find returns it.
        GameObject plane = ball.transform.Find("Plane").gameObject;
        Ezhik_transformation curl = plane.AddComponent<Ezhik_transformation>();
        curl.AnimationGroupe = Textures("groupe", 8);
        curl.AnimationUnGroupe = Textures("ungroupe", 8);

        // The bomb boxes' tops are at y 1, and each Bomb is placed just above at 1.5.
        GameObject bombBox = Box("bombBox", "destrBox", -4, 0.5f);
        Bomb(-4);
        Box("boxIn", "destrBoxIn", -4, -2);
        Box("palkaBox", "destrBox", 2, 0.5f);
        Bomb(2);
        Box("palka", "destructPalka", 2, -2);

        Box("hammerBox", "destrBox", 8, 0.5f);
        GameObject hammer = Obj("molotok", 8, 1.5f);
        hammer.AddComponent<BoxCollider>();
        hammer.AddComponent<Rigidbody>();
        Audio(hammer, "hammer", 0.4f);
        hammer.AddComponent<molotokMove>();
        hammer.AddComponent<audioPlayFromColision>().collisionSound = new AudioClip("hammerHit", 0.3f);
        // The rope object and its anchor both sit at (8,5); lineJoin gets the hammer and the
        // anchor as its two ends.
        GameObject rope = Obj("rope", 8, 5);
        rope.AddComponent<LineRenderer>();
        lineJoin join = rope.AddComponent<lineJoin>();
        join.fstJoin = hammer.transform;
        join.sndJoin = Obj("ropeAnchor", 8, 5).transform;

        Obj("glaz", 0, 8).AddComponent<glazMove>();
        Cannon(13, 2);
        Box("otheBox", "destrBox", 13, 5);
        Ball("bollOthe", "bollOthe", 13, 6);

        bezierTriangle triangle = Obj("triangle", 12, 8).AddComponent<bezierTriangle>();
        triangle.p0 = new Vector3(0, 0, 0);
        triangle.p1 = new Vector3(1, 2, 0);
        triangle.p2 = new Vector3(2, 0, 0);
        triangle.newUV = new[] { new Vector2(0, 0), new Vector2(0.5f, 1), new Vector2(1, 0) };

        // The shelf spans x -9.5 to -3.5 with its top at 5.5, so both cubes, dropped at y 6 and x
        // -8 and -5, start on it.
        Obj("shelf", -6.5f, 5, 6, 1).AddComponent<BoxCollider>();
        Cube("cube", -8, true);
        Cube("cube2", -5, false);

        if (index == 1)
        {
            // The tutorial gets the ball's box and the first bomb's box as its two targets.
            helpMission tutorial = Obj("helpMission", 0, 0).AddComponent<helpMission>();
            tutorial.helpBoxObj01 = ballBox;
            tutorial.helpBoxObj02 = bombBox;
        }
        else
        {
            GameObject rate = Obj("rateIt", 0, 0);
            Audio(rate, "click", 0.2f);
            RateIt dialog = rate.AddComponent<RateIt>();
            // The dialog's click is the same clip as the AudioSource just added.
            dialog.click = rate.audio.clip;
            dialog.empty_button = new Texture("empty_button");
            dialog.next_button = new Texture("next_button");
            dialog.BoxMenu = new Texture("BoxMenu");
        }
    }

    static void Cannon(float x, float y)
    {
        GameObject cannon = Obj("speedTrg", x, y, 2, 2);
        // A trigger, so the ball passes through it rather than colliding.
        cannon.AddComponent<BoxCollider>().isTrigger = true;
        Audio(cannon, "cannon", 0.5f);
        cannon.AddComponent<addForceOn>();
        Child(cannon, "pushkaCell", 1.5f, 0);
    }

    static GameObject Ball(string name, string tag, float x, float y)
    {
        GameObject ball = Obj(name, x, y, tag: tag);
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<SphereCollider>();
        // The texture is on the child, so the ball itself has no Renderer.
        Child(ball, "Plane", 0, 0).AddComponent<Renderer>().material.mainTexture = new Texture("ezhik");
        return ball;
    }

    static void Bomb(float x)
    {
        GameObject bomb = Obj("bomb", x, 1.5f);
        bomb.AddComponent<Rigidbody>();
        bomb.AddComponent<BoxCollider>();
        Audio(bomb, "bounce", 0.3f);
        bombCollision b = bomb.AddComponent<bombCollision>();
        b.bollSound1 = bomb.audio.clip;
        b.boomSound = new AudioClip("boom", 1.5f);
        // Prefabs stay out of the scene, so they are not listed among live objects and their
        // scripts are not woken.
        b.fx = Engine.Prefab("fx");
        b.fx2 = Engine.Prefab("fx2");
        b.starScore = 10;
        Child(bomb, "Plane", 0, 0).AddComponent<Renderer>().material.mainTexture = new Texture("bomb");
    }

    static void Cube(string name, float x, bool upOn)
    {
        GameObject cube = Obj(name, x, 6);
        cube.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
        cube.AddComponent<BoxCollider>();
        cube.AddComponent<Rigidbody>().mass = 20;
        cube.AddComponent<addforseCube>().upOn = upOn;
    }

    /// <summary>The home and restart buttons and the score, with the box-smashing input.</summary>
    static void Hud(GameObject o)
    {
        // Only an object with no AudioSource gets the click one; the ball keeps its "boll" source.
        if (o.audio == null) Audio(o, "click", 0.2f);
        psichic p = o.AddComponent<psichic>();
        p.bollSound1 = new AudioClip("bollHit", 0.3f);
        p.clickSound = new AudioClip("click", 0.2f);
        p.homeText = new Texture("home");
        p.beckText = new Texture("restart");
        p.boxDestr = new[] { new AudioClip("boxDestr1", 0.3f), new AudioClip("boxDestr2", 0.3f), new AudioClip("boxDestr3", 0.3f) };
        p.particlPref = Engine.Prefab("particle");
        p.starPref = Engine.Prefab("star");
    }

    static void Camera()
    {
        GameObject cam = Obj("Main Camera", 0, 0, tag: "MainCamera");
        // At z -10 the camera sits in front of the z 0 plane that every object is placed on.
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<UnityEngine.Camera>();
    }

    static GameObject Obj(string name, float x, float y, float width = 1, float height = 1, string tag = "Untagged")
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, 0);
        // The scale carries the size: Obj("ground", 0, -9.5f, 34, 1) is 34 units wide and 1 high.
        o.transform.localScale = new Vector3(width, height, 1);
        return o;
    }

    static GameObject Box(string name, string tag, float x, float y)
    {
        GameObject box = Obj(name, x, y, 2, 1, tag);
        box.AddComponent<BoxCollider>();
        return box;
    }

    static GameObject Child(GameObject parent, string name, float x, float y)
    {
        GameObject child = new GameObject(name);
        // The parent is set first, so the local position that follows is relative to it.
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector3(x, y, 0);
        return child;
    }

    static AudioSource Audio(GameObject o, string clip, float length)
    {
        AudioSource source = o.AddComponent<AudioSource>();
        source.clip = new AudioClip(clip, length);
        return source;
    }

    static Texture[] Textures(string name, int count)
    {
        // Textures("umv", 4) gives umv1, umv2, umv3 and umv4.
        return Enumerable.Range(1, count).Select(i => new Texture(name + i)).ToArray();
    }

    /// <summary>One entry a language, in Lid order.</summary>
    static string[] Labels(string text)
    {
        // Labels("Play") gives nine entries, from "Play (en)" to "Play (ja)".
        return Languages.Select(l => text + " (" + l + ")").ToArray();
    }
}
