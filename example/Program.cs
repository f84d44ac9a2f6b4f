// Plays the Unity player's part in one short scripted run: it builds, as the motel scene holds
// them, the player, one "BrokenKey" and the locked "Kate Door Main_B", then aims and clicks.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

static class Program
{
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    static T With<T>(this GameObject go, params (string field, object value)[] fields) where T : Component, new()
    {
        var c = go.AddComponent<T>();
        foreach (var (field, value) in fields) Host.Set(c, field, value);
        return c;
    }

    static void Main()
    {
        Host.AddScene(0, "Motel", BuildMotel);
        Host.Load(0);
        Host.Step();

        var cam = GameObject.Find("FirstPersonCharacter").transform;
        var key = GameObject.Find("BrokenKey").transform;
        var door = GameObject.Find("Kate Door Main_B");
        Text label = GameObject.Find("Text").GetComponent<Text>(), story = GameObject.Find("StoryText").GetComponent<Text>();
        void Show(string step) => Console.WriteLine($"{step,-22} label: \"{label.text}\"  story: \"{story.text}\"");

        cam.LookAt(key.position);
        Host.Step();
        Show("aim at the key");
        Host.Click(0);
        Host.Step();
        Show("click the key");
        cam.LookAt(door.transform.position);
        Host.Step();
        Show("aim at the door");
        Host.Click(0);
        Host.Step();
        Show("click the door");
        Console.WriteLine("door open: " + door.GetComponent<DoorOperationScript>().Open);
    }

    static void BuildMotel()
    {
        var canvas = Make("Canvas");
        Make("Text", canvas.transform).With<Text>();
        Make("StoryText", canvas.transform).With<Text>();
        Make("ClickSFX").With<AudioSource>();
        Make("flashlightSFX").With<AudioSource>();
        var banner = Make("Objective");
        var objectives = banner.With<objectiveScript>(("anim", banner.With<Animator>()), ("objective", banner.With<Text>()));

        var player = Make("FPSController", null, 0, 1, 0);
        player.tag = "Player";
        player.With<CharacterController>();
        player.With<Rigidbody>();
        var fpc = player.With<FirstPersonController>();
        var eye = Make("FirstPersonCharacter", player.transform, 0, 1.8f, 0);
        var cam = eye.With<Camera>();
        eye.With<AudioListener>();
        eye.With<postVHSPro>();
        Make("Flashlight", eye.transform, 0, 1.8f, 0).With<Light>();
        var item = player.With<ItemInteraction>(("objectiveScript", objectives),
            ("brokenKeyCue", Make("BrokenKeyCue").With<AudioSource>()),
            ("TrevorVoiceThree", Make("TrevorVoiceThree").With<AudioSource>()));
        var pint = player.With<PlayerInteraction>();
        var pauseCanvas = Make("PauseCanvas");
        pauseCanvas.SetActive(false);
        player.With<pauseScript>(("pauseCanvas", pauseCanvas), ("fpsControl", fpc), ("pint", pint), ("iint", item),
            ("pauseMusic", Make("PauseMusic").With<AudioSource>()), ("vhs", eye.GetComponent<postVHSPro>()));

        var key = Make("BrokenKey", null, 0, 1.8f, 2);
        key.tag = "Interactive";
        key.With<BoxCollider>(("size", new Vector3(0.2f, 0.2f, 0.2f)));

        var door = Make("Kate Door Main_B", null, 2, 1.8f, 2);
        door.tag = "Interactive";
        var frame = door.With<BoxCollider>(("size", new Vector3(1, 2, 0.2f)));
        door.With<Animator>();
        door.With<AudioSource>();
        door.With<DoorOperationScript>(("isLocked", true), ("doorLockSound", Make("DoorLock").With<AudioSource>()),
            ("slam", Make("DoorSlam").With<AudioSource>()), ("outsidePeek", Make("OutsidePeek")), ("insidePeek", Make("InsidePeek")),
            ("playercam", cam), ("fpcontrol", fpc), ("bx", frame));
    }
}
