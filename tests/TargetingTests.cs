using UnityEngine;
using Xunit;

public class TargetingTests : Play
{
    [Fact]
    public void next_target_cycles_the_other_ships_wraps_and_restarts_when_the_target_is_gone()
    {
        mission();
        GameObject targetcamera = new GameObject("target camera");
        targetcamera.AddComponent<TargetCameraScript>();
        run();
        // The second navpoint's wave is hidden, so its enemy is not a target.
        game.onNextTargetEvent(press);
        Assert.Equal(demo.enemies[0], player.getTarget());
        game.onNextTargetEvent(press);
        Assert.Equal(demo.capship, player.getTarget());
        game.onNextTargetEvent(press);
        Assert.Equal(demo.enemies[0], player.getTarget());

        run();
        // The target camera sits 15 from the target on the player's side, looking at it.
        Assert.Equal(new Vector3(0, 0, 135), targetcamera.transform.position);
        near(1, Vector3.Dot(targetcamera.transform.forward, Vector3.forward));

        game.onNextTargetEvent(press);
        Object.Destroy(demo.capship);
        run();
        Assert.True(player.getTarget() == null);
        game.onNextTargetEvent(press);
        Assert.Equal(demo.enemies[0], player.getTarget());
    }
}
