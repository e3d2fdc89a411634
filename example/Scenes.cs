using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The two scenes as their scene files would build them (the scene files are not written).
/// </summary>
public static class Scenes
{
    /// <summary>The ground below the arena, tagged Plane, and the trigger zone of scene 1.</summary>
    public static Collider Ground, Zone;

    public static void Register()
    {
        EngineHost.RegisterScene(0, BuildLoading);
        EngineHost.RegisterScene(1, BuildGame);
    }

    /// <summary>Scene 0: the loading text and the services that stay for the whole run.</summary>
    static void BuildLoading()
    {
        var loading = new GameObject("Loading");
        loading.SetActive(false);
        Text text = loading.AddComponent<Text>();
        loading.AddComponent<EnterGame>().txt_100 = text;
        loading.SetActive(true);
        new GameObject("AdsManager").AddComponent<AdsManager>();
        new GameObject("ExitGame").AddComponent<ExitGame>();
        new GameObject("MessengerHelper").AddComponent<MessengerHelper>();
        new GameObject("VibrationManger").AddComponent<VibrationManger>();
    }

    /// <summary>Scene 1: camera, arena, ground, trigger zone, spawn points and the game's controllers.</summary>
    static void BuildGame()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.localPosition = new Vector3(0, 23, -17);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraManager>();

        var arena = new GameObject("play_scene");
        var ground = new GameObject("Plane") { tag = "Plane" };
        ground.transform.localPosition = new Vector3(0, -5, 0);
        Ground = ground.AddComponent<Collider>();
        Zone = new GameObject("TriggerZone").AddComponent<Collider>();

        // Spawn and roaming points: the centre and three rings of 12.
        var points = new GameObject("ScenePos");
        for (int i = 0; i < 37; i++)
        {
            var point = new GameObject("pos" + i);
            point.transform.SetParent(points.transform);
            double angle = i * System.Math.PI / 6;
            float radius = (i + 11) / 12 * 2f;
            point.transform.localPosition = new Vector3(radius * (float)System.Math.Cos(angle), 0, radius * (float)System.Math.Sin(angle));
        }
        points.AddComponent<ScenePos>();

        new GameObject("InputManager").AddComponent<InputManager>();
        new GameObject("PlayerController").AddComponent<PlayerController>().play_scene = arena;
        new GameObject("StartGame").AddComponent<StartGame>();
    }
}
