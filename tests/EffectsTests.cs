/*
 * Steps the example scene with Engine.Run and checks the effect scripts against elapsed time: the
 * pooled plume's spawn delay and return timer, the smoke emitters, the night wake and the wind
 * gauge. Each test gets a fresh scene from SceneTest, which puts back the statics set here.
 */
using UnityEngine;
using Xunit;

public class EffectsTests : SceneTest
{
    /// <summary>
    /// A null result stands for no plume in play: once a plume returns, the tests expect this name
    /// lookup to miss it.
    /// </summary>
    static GameObject Plume()
    {
        return GameObject.Find("PlumeVerticle(Clone)");
    }

    [Fact]
    public void APlumeSpawnsAfterTheDelay()
    {
        // With the 0.2 s step below, this places the spawn delay between 0.9 s and 1.1 s of run
        // time.
        Engine.Run(0.9f);
        Assert.Null(Plume());

        Engine.Run(0.2f);
        Assert.Equal(new Vector3(10f, 999.45f, 20f), Plume().transform.position);
        Assert.Equal(45f, Plume().transform.rotation.eulerAngles.y);
    }

    [Fact]
    public void EffectsReturnWithinAStepOfTheHUDGoingOff()
    {
        Engine.Run(1.1f);
        GameDataManager.HUDActive = false;
        Engine.Run(0.02f);

        Assert.Null(Plume());
        Assert.False(scene.hudObject.gameObject.activeSelf);
    }

    [Fact]
    public void APlumeReturnsAfterItsTimerAndRunsItAgainWhenReused()
    {
        Engine.Run(1.1f);
        GameObject first = Plume();
        Engine.Run(2.1f);
        Assert.Null(Plume());
        Assert.True(scene.hudObject.gameObject.activeSelf);

        // Asking the pool again after the return must hand back the very same object, not a new
        // one.
        GameObject again = ObjectPoolManager.CreatePooled(scene.plume, new Vector3(0f, 999.45f, 0f), Quaternion.Euler(0, 45, 0));
        Assert.Same(first, again);
        // Alive after 1 s and gone after 2.1 s more, so reuse restarts the timer rather than
        // keeping the spent one.
        Engine.Run(1f);
        Assert.True(again.activeSelf);
        Engine.Run(1.1f);
        Assert.False(again.activeSelf);
    }

    [Fact]
    public void SmokeStopsBelowTheSurfaceOrWithTheHUDOff()
    {
        Engine.Run(0.02f);
        Assert.True(scene.fireAbove.smokeEmitter.emit);
        Assert.False(scene.fireBelow.smokeEmitter.emit);

        GameDataManager.HUDActive = false;
        Engine.Run(0.02f);
        Assert.False(scene.fireAbove.smokeEmitter.emit);
    }

    [Fact]
    public void AWakeFadesGrowsDriftsAndRestarts()
    {
        GameDataManager.isNight = true;
        WakeManager wake = scene.wake;
        Engine.Run(1.5f);
        Assert.Equal(4.75f, wake.sprite.width, 2);
        Assert.Equal(-0.75f, wake.transform.localPosition.x, 2);
        Assert.Equal(0.5f, wake.currentcolor.r);
        Assert.Equal(0.35f, wake.currentcolor.a, 2);

        // After the 3 s countdown it starts again, moved on by startmodifier, and fades in.
        Engine.Run(1.6f);
        Assert.InRange(wake.transform.localPosition.x, 0.9f, 1f);
        Assert.InRange(wake.sprite.width, 4f, 4.1f);
        Assert.InRange(wake.currentcolor.a, 0f, 0.1f);
        Assert.Equal(6f, wake.timer);
    }

    [Fact]
    public void TheWindGaugeTurnsWithTheWindAndTheCamera()
    {
        Windmeter.windmeterenabled = true;
        Windmeter.winddirection = 30f;
        Input.Drag(10f, -10f);
        Engine.Run(0.02f);

        Assert.Equal(20f, ManualCameraZoom.x);
        Assert.Equal(-20f, scene.gauge.transform.rotation.eulerAngles.x);
        Assert.Equal(-140f, scene.needle.transform.localRotation.eulerAngles.y);

        // The gauge's pitch is held to at least 10 degrees.
        Input.Drag(0f, 30f);
        Engine.Run(0.02f);
        Assert.Equal(-10f, scene.gauge.transform.rotation.eulerAngles.x);
    }

    [Fact]
    public void TheWindGaugeIsHiddenWhenDisabled()
    {
        Engine.Run(0.02f);
        Assert.False(scene.gauge.gameObject.activeSelf);
        Assert.False(scene.needle.gameObject.activeInHierarchy);
    }
}
