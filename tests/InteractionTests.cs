using UnityEngine;
using Xunit;

public class InteractionTests : Scene
{
    [Fact]
    public void C2_MotelKeysAndDoors()
    {
        Player();
        var banner = Make("Banner");
        var bannerAnim = banner.With<Animator>();
        item.Set("objectiveScript", banner.With<objectiveScript>(("anim", bannerAnim), ("objective", banner.With<UnityEngine.UI.Text>())))
            .Set("brokenKeyCue", Sound("BrokenKeyCue")).Set("TrevorVoiceThree", Sound("Trevor"));
        var key = Thing("BrokenKey");
        var door = Thing("Kate Door Main_B", 0, 1.8f, -2);
        var doorAnim = door.With<Animator>();
        var creak = door.With<AudioSource>();
        var locked = Sound("Locked");
        var bx = door.GetComponent<BoxCollider>();
        var doorScript = door.With<DoorOperationScript>(("isLocked", true), ("doorLockSound", locked), ("bx", bx));
        Host.Step();

        Click(door);
        Assert.True(locked.isPlaying);
        Assert.False(doorScript.Open);

        Click(key);
        Assert.False(key.activeSelf);
        Assert.True(item.hasBrokenKey);
        Assert.True(PlayerInteraction.checkpunt);
        Assert.Equal("These look like room keys. They don't work on this door", story.text);
        Assert.True(bannerAnim.Got("Fadeout"));

        Click(door);
        Assert.True(doorScript.Open);
        Assert.True(doorAnim.Got("Open") && creak.isPlaying);
        Assert.False(bx.enabled);
        Host.Run(1.1f);
        Assert.True(bx.enabled);
        Click(door);
        Assert.False(doorScript.Open);
        Assert.True(doorAnim.Got("Close"));
    }
}
