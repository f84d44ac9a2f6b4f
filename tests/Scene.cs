// Builds the objects of a job's scene for the tests, with the names, tags and fields its scripts
// look up, as a scene file would hold them. Each test starts from an empty world.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class SceneExtensions
{
    public static T With<T>(this GameObject go, params (string field, object value)[] fields) where T : Component, new()
    {
        var c = go.AddComponent<T>();
        foreach (var (field, value) in fields) Host.Set(c, field, value);
        return c;
    }

    public static T Set<T>(this T c, string field, object value)
    {
        Host.Set(c, field, value);
        return c;
    }

    public static bool Got(this Animator a, string trigger) => Host.Triggers(a).Contains(trigger);
}

public abstract class Scene
{
    protected Text label, story;
    protected GameObject player;
    protected Transform cam;
    protected ItemInteraction item;
    protected PlayerInteraction pint;
    protected FirstPersonController fpc;

    protected Scene(int level = 0)
    {
        Host.Reset();
        Host.Load(level);
    }

    protected static GameObject Make(string name, float x = 0, float y = 0, float z = 0, Transform parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent);
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    protected static AudioSource Sound(string name) => Make(name).With<AudioSource>();

    // Something the player can aim at: tagged "Interactive" with a small box collider.
    protected static GameObject Thing(string name, float x = 0, float y = 1.8f, float z = 2) =>
        Box(Make(name, x, y, z, tag: "Interactive"), 0.4f);

    protected static GameObject Box(GameObject go, float size, bool trigger = false)
    {
        go.With<BoxCollider>(("size", new Vector3(size, size, size)), ("isTrigger", trigger));
        return go;
    }

    // The player "FPSController" at the origin with its camera looking along +z from y 1.8, and the
    // canvas texts and sounds that its scripts find by name.
    protected void Player()
    {
        var canvas = Make("Canvas");
        label = Make("Text", parent: canvas.transform).With<Text>();
        story = Make("StoryText").With<Text>();
        Sound("ClickSFX");
        Sound("flashlightSFX");
        player = Make("FPSController", 0, 1, 0, tag: "Player");
        player.With<CharacterController>();
        player.With<Rigidbody>();
        fpc = player.With<FirstPersonController>();
        cam = Make("FirstPersonCharacter", 0, 1.8f, 0, player.transform).transform;
        cam.gameObject.With<Camera>();
        cam.gameObject.With<postVHSPro>();
        Make("Flashlight", 0, 1.8f, 0, cam).With<Light>();
        item = player.With<ItemInteraction>();
        pint = player.With<PlayerInteraction>();
    }

    // Aims the camera at an object and clicks it (button 0 left, 1 right), then runs a frame.
    protected void Click(GameObject target, int button = 0)
    {
        cam.LookAt(target.transform.position);
        Host.Click(button);
        Host.Step();
    }
}
