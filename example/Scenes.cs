// The scenes and prefabs as the Unity project holds them, built in code from the project's own
// classes. Art is left out: sprites, lights and texts are blank placeholder objects.
using System;
using System.Collections.Generic;
using MoreMountains.Feedbacks;
using TMPro;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.UI;

static class Scenes
{
    public const float Lane = 3.9f;

    public static void Register()
    {
        var start = Section("Section_Start");
        Resources.Add("Prefabs", start);
        Resources.Add("Sections/FirstArea", Section("Section_F1"));
        Resources.Add("Sections/FirstArea", Section("Section_F2"));
        Resources.Add("Sections/SecondArea", Section("Section_S1"));
        Resources.Add("Sections/ThirdArea", Section("Section_T1"));

        Engine.RegisterScene("MainMenu", () => Common(false));
        Engine.RegisterScene("GameScene", () =>
        {
            Common(true);
            Make("GameManager", null, 0, 0, typeof(GameManager));
            var map = Make("MapGeneration", null, 0, 0, typeof(MapGeneration)).GetComponent<MapGeneration>();
            map.startSection = start;
            map.difference = new Vector2(0, 20);
            map.currentSections = new List<GameObject>();
            map.FirstSection = new List<GameObject>();
            map.SecondSection = new List<GameObject>();
            map.ThirdSection = new List<GameObject>();
        });
    }

    static GameObject Make(string name, GameObject parent, float x, float y, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    // What both scenes hold: camera, scene changer, player and the menus' canvas.
    static void Common(bool game)
    {
        Make("Main Camera", null, 0, 1, typeof(Camera), typeof(CameraAspect), typeof(CameraMovement)).transform.localPosition = new Vector3(0, 1, -10);

        var changer = Make("SceneManagerOD", null, 0, 0, typeof(SceneManagerOD));
        for (int i = 1; i <= 3; i++)
        {
            var transition = Make("Transition" + i, changer, 0, 0, typeof(RectTransform), typeof(TransitionClose)).GetComponent<TransitionClose>();
            transition.top = Make("Panel_TransitionTop", transition.gameObject, 0, 0, typeof(RectTransform));
            transition.bot = Make("Panel_TransitionBottom", transition.gameObject, 0, 0, typeof(RectTransform));
        }

        var player = Make("Player", null, 0, 0, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(PlayerMovement));
        player.tag = "Player";
        var movement = player.GetComponent<PlayerMovement>();
        movement.playerSprite = Make("Sprite_Player", player, 0, 0, typeof(SpriteRenderer));
        movement.light2D = Make("Light_Player", player, 0, 0, typeof(Light2D)).GetComponent<Light2D>();
        foreach (var feedback in new[] { "Feedback_PlayerJump", "Feedback_PlayerDashLeft", "Feedback_PlayerDashRight", "Feedback_PlayerDeath" })
            Make(feedback, player, 0, 0, typeof(MMFeedbacks));

        var canvas = Make("Canvas", null, 0, 0, typeof(RectTransform));
        Menu(canvas, typeof(Menu_Start), "Panel_StartMenu", !game, "Button_Play", "Button_Quit");
        Menu(canvas, typeof(Menu_Pause), "Panel_Menu", false);
        Make("Text_Height", Menu(canvas, typeof(Menu_Score), "Panel_Height", game), 0, 0, typeof(RectTransform), typeof(TextMeshProUGUI));
    }

    // A menu object named after its script, holding its panel; the panel's first child holds the buttons.
    static GameObject Menu(GameObject canvas, Type script, string panelName, bool shown, params string[] buttons)
    {
        var panel = Make(panelName, Make(script.Name, canvas, 0, 0, typeof(RectTransform), script), 0, 0, typeof(RectTransform));
        panel.SetActive(shown);
        if (buttons.Length > 0)
        {
            var holder = Make("Buttons", panel, 0, 0, typeof(RectTransform));
            foreach (var button in buttons)
                Make(button, holder, 0, 0, typeof(RectTransform), typeof(Button));
        }
        return panel;
    }

    static GameObject Section(string name)
    {
        return Make(name, null, 0, 0);
    }
}
