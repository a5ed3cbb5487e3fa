using System.Collections;
using UnityEngine;
using Xunit;

public class EngineTests : HostTest
{
    class Delayed : MonoBehaviour
    {
        public bool done;
        public IEnumerator Act() { yield return new WaitForSeconds(1f); done = true; }
    }

    [Fact]
    public void DialogButtonTappedThroughInputRaisesItsClickAndCoroutinesWaitScaledTime()
    {
        Camera cam = Scenes.HudCamera();
        DialogButton button = Scenes.TapButton("Play", null, Scenes.HudOrigin.x + 2, 1);
        button.cam = cam;
        Delayed delayed = Scenes.With<Delayed>(Scenes.Obj("Timer"));
        GameObject clicked = null;
        button.TouchDown_Click_Event += g => clicked = g;
        Engine.Step();

        Host.Tap(Scenes.Obj("Elsewhere", null, Scenes.HudOrigin.x - 5, -3).AddComponent<BoxCollider>().gameObject);
        Assert.Null(clicked);
        Host.Tap(button.gameObject);
        Assert.Same(button.gameObject, clicked);

        Time.timeScale = 0.5f;
        delayed.StartCoroutine(delayed.Act());
        Engine.Run(1.5f);
        Assert.False(delayed.done);
        Engine.Run(0.6f);
        Assert.True(delayed.done);
    }
}
