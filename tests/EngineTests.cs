/*
 * Checks that a DialogButton on a HUD camera raises TouchDown_Click_Event only when a host tap
 * lands on it; a tap on another collider leaves the handler unfired.
 */
using UnityEngine;
using Xunit;

public class EngineTests : HostTest
{
    [Fact]
    public void DialogButtonTappedThroughInputRaisesItsClick()
    {
        Camera cam = Scenes.HudCamera();
        DialogButton button = Scenes.TapButton("Play", null, Scenes.HudOrigin.x + 2, 1);
        button.cam = cam;
        GameObject clicked = null;
        button.TouchDown_Click_Event += g => clicked = g;
        Engine.Step();

        Host.Tap(Scenes.Obj("Elsewhere", null, Scenes.HudOrigin.x - 5, -3).AddComponent<BoxCollider>().gameObject);
        Assert.Null(clicked);
        Host.Tap(button.gameObject);
        Assert.Same(button.gameObject, clicked);
    }
}
