// The scenes and prefabs as the Unity project holds them, built in code from the project's own
// classes. Art is left out: sprites, lights and texts are blank placeholder objects.
using System;
using System.Collections.Generic;
using System.Linq;
using MoreMountains.Feedbacks;
using TMPro;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

/// <summary>
/// Register must run after Engine.Reset, which clears the builders and Resources it fills. The
/// scene builders it registers run later, on each SceneManager.LoadScene, and make fresh objects
/// every time.
/// </summary>
static class Scenes
{
    /// <summary>
    /// This is the x of the side lanes, -3.9 and 3.9, with the middle lane at 0. Pads, pickups, a
    /// rotator and the mover's end points use it.
    /// </summary>
    public const float Lane = 3.9f;

    /// <summary>
    /// The spark template is made once per Register and shared. It is registered under Prefabs and
    /// set as every Effect's m_Prefab.
    /// </summary>
    static GameObject spark;

    public static void Register()
    {
        // This is made before BuildSections because Effect stores spark into each section's effect
        // while the sections are built.
        spark = Make("Spark", null, 0, 0, typeof(SpriteRenderer));
        Resources.Add("Prefabs", spark);
        var sections = BuildSections();
        var start = sections[0];
        // sections[0], Section_Start, goes under Prefabs only and is also MapGeneration's
        // startSection. It is kept out of the area folders that the other sections go into.
        Resources.Add("Prefabs", start);
        // Each other section is filed under its area's name: Section_F1 and Section_F2 under
        // Sections/FirstArea, Section_S1 under Sections/SecondArea, and Section_T1 under
        // Sections/ThirdArea.
        foreach (var section in sections.Skip(1))
            Resources.Add("Sections/" + section.GetComponent<SectionData>().area, section);

        Engine.RegisterScene("MainMenu", () =>
        {
            // false shows the start menu panel and hides the height panel.
            Common(false);
            Title();
        });
        Engine.RegisterScene("GameScene", () =>
        {
            // true shows the height panel and hides the start menu.
            Common(true);
            Make("GameManager", null, 0, 0, typeof(GameManager));
            var map = Make("MapGeneration", null, 0, 0, typeof(MapGeneration)).GetComponent<MapGeneration>();
            map.startSection = start;
            map.difference = new Vector2(0, 20);
            // Every load of GameScene starts these lists empty. startSection is the template
            // registered above, not a copy.
            map.currentSections = new List<GameObject>();
            map.FirstSection = new List<GameObject>();
            map.SecondSection = new List<GameObject>();
            map.ThirdSection = new List<GameObject>();
        });
        // The layout tool's scene: one copy of each section, stacked by TestingSections.
        Engine.RegisterScene("TestingSections", () =>
        {
            // There is no Common here, so this scene has no camera, player or menus. Its sections
            // are a fresh build, not the registered templates.
            var tool = Make("TestingSections", null, 0, 0, typeof(TestingSections));
            foreach (var section in BuildSections())
                section.transform.parent = tool.transform;
        });
    }

    /// <summary>
    /// Parents first, then sets localPosition, so x and y are relative to the parent, or to the
    /// world for a root. z is always 0. components may be empty, as for the Volume holder.
    /// </summary>
    static GameObject Make(string name, GameObject parent, float x, float y, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    // What both scenes hold: camera, scene changer, player, the menus' canvas and the volume.
    static void Common(bool game)
    {
        // The camera is moved after Make, which placed it at the origin, so it sits at y 1 and z
        // -10.
        Make("Main Camera", null, 0, 0, typeof(Camera), typeof(CameraAspect), typeof(CameraMovement)).transform.localPosition = new Vector3(0, 1, -10);

        var changer = Make("SceneManagerOD", null, 0, 0, typeof(SceneManagerOD));
        // Three transitions are made, each with a top and a bottom panel. Their names start with
        // Panel_, which is what Program.State filters panels by.
        for (int i = 1; i <= 3; i++)
        {
            var transition = Make("Transition" + i, changer, 0, 0, typeof(RectTransform), typeof(TransitionClose)).GetComponent<TransitionClose>();
            transition.top = Make("Panel_TransitionTop", transition.gameObject, 0, 0, typeof(RectTransform));
            transition.bot = Make("Panel_TransitionBottom", transition.gameObject, 0, 0, typeof(RectTransform));
        }

        // The player's own box is a solid 1 by 1, the collider's default size. Its enemy trigger
        // is a 0.8 by 0.8 untagged child.
        var player = Make("Player", null, 0, 0, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(PlayerMovement));
        player.tag = "Player";
        var movement = player.GetComponent<PlayerMovement>();
        movement.playerSprite = Make("Sprite_Player", player, 0, 0, typeof(SpriteRenderer));
        movement.light2D = Make("Light_Player", player, 0, 0, typeof(Light2D)).GetComponent<Light2D>();
        foreach (var feedback in new[] { "Feedback_PlayerJump", "Feedback_PlayerDashLeft", "Feedback_PlayerDashRight", "Feedback_PlayerDeath" })
            Feedback(player, feedback);
        Trigger(Make("Trigger_Enemy", player, 0, 0, typeof(BoxCollider2D), typeof(EnemyCollider)), 0.8f, 0.8f);

        var canvas = Make("Canvas", null, 0, 0, typeof(RectTransform));
        // shown sets each panel's start state: the start menu only in MainMenu, the height panel
        // only in GameScene, and every other panel hidden.
        Menu(canvas, typeof(Menu_Start), "Panel_StartMenu", !game, "Button_Play", "Button_Quit");
        Menu(canvas, typeof(Menu_Pause), "Panel_Menu", false);
        // Menu returns the panel, so Text_Height becomes its child, which is where Program.State
        // looks for the height text.
        Make("Text_Height", Menu(canvas, typeof(Menu_Score), "Panel_Height", game), 0, 0, typeof(RectTransform), typeof(TextMeshProUGUI));
        Menu(canvas, typeof(Menu_Settings), "Panel_SettingsMenu", false);
        Menu(canvas, typeof(Menu_Customize), "Panel_CustomizeMenu", false);
        Menu(canvas, typeof(Menu_Death), "Panel_Death", false, "Button_Retry", "Button_Menu");

        // One profile holds a PaniniProjection and a ChromaticAberration and is handed as temp to
        // both post-process scripts, so they share it.
        var profile = new VolumeProfile();
        profile.components.Add(new PaniniProjection());
        profile.components.Add(new ChromaticAberration());
        // This is a bare holder with only its Transform.
        var volume = Make("Volume", null, 0, 0);
        Make("PostProcess_Adjust", volume, 0, 0, typeof(PostProcess_Adjust)).GetComponent<PostProcess_Adjust>().temp = profile;
        Make("PostProcess_ChromaticAb", volume, 0, 0, typeof(PostProcess_ChromaticAb)).GetComponent<PostProcess_ChromaticAb>().temp = profile;
    }

    // The title screen's moving pieces.
    static void Title()
    {
        // WaitForOthers sits on the parent of the two letters, which start at local y 3 under it.
        var title = Make("Title", null, 0, 0, typeof(WaitForOthers));
        for (int i = 1; i <= 2; i++)
        {
            var letter = Make("Title_Letter" + i, title, 0, 3, typeof(Tween_MoveBetween));
            var move = letter.GetComponent<Tween_MoveBetween>();
            move.firstPoint = new Vector2(-i, 0);
            move.secondPoint = new Vector2(i, 0);
            // Letter 1 runs between x -1 and 1 with timeBetweenPoints 0.5; letter 2 runs between
            // -2 and 2 with 1.
            move.timeBetweenPoints = 0.5f * i;
            move.SameYAxis = true;
            // Each letter gets its own Feedback_TitleShake child.
            move.JumpFeedback = Feedback(letter, "Feedback_TitleShake");
        }
        var swing = Make("Title_Rotate", null, 0, 6, typeof(Tween_RotateBack)).GetComponent<Tween_RotateBack>();
        swing.rotate360 = false;
        swing.speed = 1;
        // The Light2D is on the same object, so the glow drives its own light.
        var glow = Make("Title_Glow", null, 0, 6, typeof(Light2D), typeof(Tween_LightGlow)).GetComponent<Tween_LightGlow>();
        glow.light2D = glow.GetComponent<Light2D>();
        glow.topIntensity = 1;
        glow.botIntensity = 0.4f;
        glow.time = 1;
        Make("Title_Scale", null, 0, -3, typeof(Tween_Scale)).GetComponent<Tween_Scale>().scaleTime = 2;
    }

    // A menu object named after its script, holding its panel; the panel's first child holds the buttons.
    static GameObject Menu(GameObject canvas, Type script, string panelName, bool shown, params string[] buttons)
    {
        // There are two levels: an object named after the script type, such as Menu_Start or
        // Menu_Death, under the canvas, and the panel under it. Only the panel is deactivated, so
        // the script's object stays active.
        var panel = Make(panelName, Make(script.Name, canvas, 0, 0, typeof(RectTransform), script), 0, 0, typeof(RectTransform));
        panel.SetActive(shown);
        // Menus without buttons get no holder at all.
        if (buttons.Length > 0)
        {
            var holder = Make("Buttons", panel, 0, 0, typeof(RectTransform));
            foreach (var button in buttons)
                Make(button, holder, 0, 0, typeof(RectTransform), typeof(Button));
        }
        return panel;
    }

    /// <summary>
    /// Each call makes a new set of objects. Register relies on Section_Start staying first.
    /// </summary>
    static GameObject[] BuildSections() => new[]
    {
        Section("Section_Start", SectionArea.FirstArea, SectionType.easy, "Where every run begins.", s =>
        {
            // Pads sit on both side lanes, the small one at y 0 and the super one at y 10.
            JumpPad(s, JumpPadType.small, -Lane, 0);
            JumpPad(s, JumpPadType.super, Lane, 10);
            // Sparks simulate in world space here and in local space in Section_F1.
            Effect(s, 0, 4, ParticleSystemSimulationSpace.World);
            Collectable(s, 0, 8);
        }),
        Section("Section_F1", SectionArea.FirstArea, SectionType.easy, "A laser, sparks and a pickup.", s =>
        {
            Effect(s, 0, 2, ParticleSystemSimulationSpace.Local);
            Collectable(s, Lane, 4);
            Laser(s, 10);
        }),
        Section("Section_F2", SectionArea.FirstArea, SectionType.medium, "A spinner, a mover and a slow zone.", s =>
        {
            // This is the only rotator with randomDirection on.
            Rotator(s, 0, 6, true);
            Mover(s, 12);
            SlowZone(s, 17);
        }),
        Section("Section_S1", SectionArea.SecondArea, SectionType.medium, "A super pad under a laser.", s =>
        {
            JumpPad(s, JumpPadType.super, -Lane, 2);
            Laser(s, 8);
            Rotator(s, Lane, 14, false);
        }),
        Section("Section_T1", SectionArea.ThirdArea, SectionType.hard, "Everything at once.", s =>
        {
            Mover(s, 6);
            Rotator(s, 0, 10, false);
            Laser(s, 14);
        }),
    };

    /// <summary>
    /// pieces receives the section root, so every piece's position is local to the section, which
    /// sits at the origin.
    /// </summary>
    static GameObject Section(string name, SectionArea area, SectionType difficulty, string notes, Action<GameObject> pieces)
    {
        var section = Make(name, null, 0, 0, typeof(SectionData));
        var data = section.GetComponent<SectionData>();
        data.area = area;
        data.difficulty = difficulty;
        data.notes = notes;
        pieces(section);
        return section;
    }

    /// <summary>
    /// go must already hold a BoxCollider2D, or GetComponent gives nothing to set. The size is
    /// before scale, since the overlap test multiplies it by the lossy scale. The tag defaults to
    /// Untagged, so only pieces given Enemy carry that tag.
    /// </summary>
    static GameObject Trigger(GameObject go, float width, float height, string tag = "Untagged")
    {
        var box = go.GetComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(width, height);
        go.tag = tag;
        return go;
    }

    /// <summary>
    /// The child takes the given name, and MMFeedbacks logs that name when played.
    /// </summary>
    static MMFeedbacks Feedback(GameObject parent, string name) => Make(name, parent, 0, 0, typeof(MMFeedbacks)).GetComponent<MMFeedbacks>();

    static void JumpPad(GameObject section, JumpPadType type, float x, float y)
    {
        // The pad is named after the enum value, JumpPad_small or JumpPad_super, and is a 2 by 0.5
        // untagged trigger.
        var pad = Trigger(Make("JumpPad_" + type, section, x, y, typeof(BoxCollider2D), typeof(JumpPad)), 2, 0.5f);
        var jump = pad.GetComponent<JumpPad>();
        jump.jumpType = type;
        jump.ActiveColor = new Color(0, 1, 0);
        jump.DeactiveColor = new Color(0.4f, 0.4f, 0.4f);
        Make("Sprite_Background", pad, 0, 0, typeof(SpriteRenderer));
        Make("Sprite_Triangle", pad, 0, 0, typeof(SpriteRenderer));
        Feedback(pad, "JumpPad_Feedback");
    }

    /// <summary>
    /// The pickup is a 1 by 1 untagged trigger.
    /// </summary>
    static void Collectable(GameObject section, float x, float y) =>
        Trigger(Make("Collectable", section, x, y, typeof(BoxCollider2D), typeof(Collectable)), 1, 1);

    // A beam across all three lanes that charges, fires and cools down.
    static void Laser(GameObject section, float y)
    {
        var laser = Make("LaserBeam", section, 0, y, typeof(LaserBeam)).GetComponent<LaserBeam>();
        laser.ChargeBeam_GO = Trigger(Make("ChargeBeam", laser.gameObject, 0, 0, typeof(BoxCollider2D), typeof(SpriteRenderer)), 12, 0.3f, "Enemy");
        laser.Beam_GO = Trigger(Make("Beam", laser.gameObject, 0, 0, typeof(BoxCollider2D), typeof(SpriteRenderer)), 12, 0.3f, "Enemy");
        // Both beams start at x scale 0.1, so their 12-wide boxes first cover only 1.2 units, from
        // x -0.6 to 0.6 around the section's middle.
        laser.ChargeBeam_GO.transform.localScale = laser.Beam_GO.transform.localScale = new Vector3(0.1f, 1, 1);
        laser.chargeBeamScale = 0.5f;
        laser.laserBeamScale = 1;
        laser.timeCharge = 1;
        laser.timeLaser = 0.5f;
        laser.easeCharge = laser.easeLaser = LeanTweenType.linear;
        laser.timeDelayStart = 0.5f;
        laser.timeDelayCharge = 1;
    }

    static void Rotator(GameObject section, float x, float y, bool randomDirection)
    {
        // The rotator itself has no collider; its Blade child is the 3 by 0.3 Enemy trigger.
        var rotator = Make("Rotator", section, x, y, typeof(Tween_Rotate), typeof(CameraInvisible));
        var rotate = rotator.GetComponent<Tween_Rotate>();
        rotate.randomDirection = randomDirection;
        rotate.RotationDirection = RotateDirection.right;
        rotate.easeType = LeanTweenType.linear;
        Trigger(Make("Blade", rotator, 0, 0, typeof(BoxCollider2D)), 3, 0.3f, "Enemy");
    }

    static void Mover(GameObject section, float y)
    {
        // The mover itself is the 1 by 1 Enemy trigger.
        var mover = Trigger(Make("Mover", section, 0, y, typeof(BoxCollider2D), typeof(Tween_MoveBetween)), 1, 1, "Enemy");
        var move = mover.GetComponent<Tween_MoveBetween>();
        // The end points lie on the two side lanes, at the same y the mover is placed at.
        move.firstPoint = new Vector2(-Lane, y);
        move.secondPoint = new Vector2(Lane, y);
        move.timeBetweenPoints = 1;
        move.JumpFeedback = Feedback(mover, "Feedback_Shake");
    }

    static void SlowZone(GameObject section, float y)
    {
        // This is a 12 by 2 untagged trigger across the lanes, holding Enemy_TimeScale and its two
        // feedback children.
        var zone = Trigger(Make("SlowZone", section, 0, y, typeof(BoxCollider2D), typeof(Enemy_TimeScale)), 12, 2);
        zone.GetComponent<Enemy_TimeScale>().Feedback_SlowDown = Feedback(zone, "Feedback_SlowDown");
        zone.GetComponent<Enemy_TimeScale>().Feedback_SpeedUp = Feedback(zone, "Feedback_SpeedUp");
    }

    static void Effect(GameObject section, float x, float y, ParticleSystemSimulationSpace space)
    {
        var effect = Make("Effect", section, x, y, typeof(ParticleSystem), typeof(AttachGameObjectsToParticles), typeof(ParticleDelete));
        var particles = effect.GetComponent<ParticleSystem>();
        // At most 5 particles exist. Emit gives each a life of 0.5 to 1 times startLifetime, here
        // 0.4 to 0.8 seconds.
        particles.main.maxParticles = 5;
        particles.main.startLifetime = 0.8f;
        particles.main.simulationSpace = space;
        // Every effect in every section points at the same spark template.
        effect.GetComponent<AttachGameObjectsToParticles>().m_Prefab = spark;
    }
}
