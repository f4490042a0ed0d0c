using UnityEngine;
using Xunit;

// The stand-in's state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from Host.Reset() and plays a level that Level builds, as the example does.</summary>
public abstract class LevelTest
{
    protected Level l;

    protected LevelTest() => Host.Reset();

    protected static void Touches(params Touch[] touches)
    {
        Input.SetTouches(touches);
        Host.Frame();
    }

    protected Touch On(GameObject target, TouchPhase phase, int finger = 0, float dx = 0, float dy = 0) =>
        l.TouchOn(target, phase, finger, dx, dy);

    /// <summary>Holds a touch on the control for that many frames after the one it begins in.</summary>
    protected void Hold(GameObject target, int frames, int finger = 0)
    {
        Touches(On(target, TouchPhase.Began, finger));
        for (int i = 0; i < frames; i++)
            Touches(On(target, TouchPhase.Stationary, finger));
    }

    /// <summary>A touch that begins on the control, then moves by delta for that many frames.</summary>
    protected void Drag(GameObject target, Vector2 delta, int frames, int finger = 0)
    {
        Touches(On(target, TouchPhase.Began, finger));
        Touch moved = On(target, TouchPhase.Moved, finger);
        moved.deltaPosition = delta;
        for (int i = 0; i < frames; i++)
            Touches(moved);
    }

    /// <summary>The task level with its car task opened and the engine running.</summary>
    protected void Drive()
    {
        l = Level.Task();
        Host.Frame();
        l.CarTask.gameObject.SetActive(true);
        Host.Run(2.1f);
    }

    /// <summary>A new object under no parent, inactive until the test has wired it, as a scene would.</summary>
    protected static GameObject Make(string name, Vector3 position = default) => Level.Make(name, null, position, false);

    protected static void Near(float expected, float actual, float within = 0.01f) =>
        Assert.InRange(actual, expected - within, expected + within);
}
