/*
 * Plays the free level: the tutorial, the mode trigger that loads another scene, the stored car
 * place and the free-mode minimap. Play builds the level, runs a frame, starts the game through
 * the organizer and waits two seconds. The tutorial test skips Play so it can walk the screens
 * itself. The car's place, stored in PlayerPrefs, carries over to a second Level.Free in the same
 * test.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The free level: tutorial, free-mode minimap, mode triggers and the car's stored place.</summary>
public class FreeLevelTests : LevelTest
{
    void Play()
    {
        l = Level.Free();
        Host.Frame();
        l.Organizer.StartTheGame();
        Host.Run(2);
    }

    /// <summary>
    /// Each pass taps twice and waits 0.5 s, after which the next screen is on and the one before
    /// it is off. The tap on the fourth screen shows the controls.
    /// </summary>
    [Fact]
    public void TutorialStepsThroughFourScreensThenStartsTheGameAndServesTheSettingsMenu()
    {
        l = Level.Free();
        Host.Frame();
        for (int screen = 1; screen <= 3; screen++)
        {
            l.Tap(l.NextScreenButt);
            l.Tap(l.NextScreenButt);
            Host.Run(0.5f);
            Assert.True(l.Tutorial.AllScreens[screen].activeSelf);
            Assert.False(l.Tutorial.AllScreens[screen - 1].activeSelf);
        }
        Assert.False(l.Pedals.activeSelf || l.PauseButton.activeSelf);
        l.Tap(l.NextScreenButt);
        Host.Run(0.5f);
        Assert.False(l.Tutorial.gameObject.activeSelf);
        Assert.True(l.Pedals.activeSelf && l.SteerControls[0].activeSelf && l.PauseButton.activeSelf);
        Host.Run(2);
        Assert.False(l.Car.StopOperating);

        l.Tap(l.PauseButton);
        l.Tap(l.Settings);
        Assert.False(l.Pedals.activeSelf || l.SteerControls[0].activeSelf);
        l.Tap(l.SettingsButtons[5]);
        Host.Run(0.5f);
        Assert.True(l.Pedals.activeSelf && l.SteerControls[0].activeSelf);
    }

    /// <summary>
    /// The car is moved and turned before the trigger so that its stored place can be checked after
    /// the reload. Tapping the button loads CraneMode at build index 2.
    /// </summary>
    [Fact]
    public void ModeTriggerShowsItsButtonWhoseTapStoresTheCarAndLoadsTheModeAndTheFreeLevelPutsItBack()
    {
        Play();
        l.Vehicle.transform.position = new Vector3(28, 0, 29);
        l.Vehicle.transform.eulerAngles = new Vector3(0, 45, 0);
        l.Vehicle.SendMessage("OnTriggerEnter", l.ModeTrigger.GetComponent<Collider>());
        Assert.True(l.ModeButton.activeSelf);
        Assert.Equal("CraneModeTexture", l.PosCheck.ModeMenuButtRend.material.mainTexture.name);
        l.Tap(l.ModeButton);
        Assert.Equal("CraneMode", SceneManager.GetActiveScene().name);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);

        l = Level.Free();
        Host.Frame();
        Assert.Equal(new Vector3(28, 0, 29), l.Vehicle.transform.position);
        Near(45, l.Vehicle.transform.eulerAngles.y);
        l.Vehicle.SendMessage("OnTriggerExit", l.ModeTrigger.GetComponent<Collider>());
        Assert.False(l.ModeButton.activeSelf);
    }

    /// <summary>
    /// AlternatePos is 5 along x from an alley at x -50, so -50 + 5 = -45 is stored while the car
    /// is inside. After the exit, 0 is stored instead.
    /// </summary>
    [Fact]
    public void InsideTheBackAlleyTheAlternatePositionIsStored()
    {
        Play();
        GameObject alley = Level.Make("BackAlley", null, new Vector3(-50, 0, 0));
        alley.tag = "carposcheck";
        Level.Make("AlternatePos", alley.transform, new Vector3(5, 0, 0));
        l.Vehicle.SendMessage("OnTriggerEnter", alley.AddComponent<Collider>());
        l.PosCheck.SetPosAndRot();
        Assert.Equal(-45, PlayerPrefs.GetFloat(Level.FreeScene + "PosX"));
        l.Vehicle.SendMessage("OnTriggerExit", alley.GetComponent<Collider>());
        l.PosCheck.SetPosAndRot();
        Assert.Equal(0, PlayerPrefs.GetFloat(Level.FreeScene + "PosX"));
    }

    /// <summary>
    /// With the car at (-10, 0, 7) facing 90, the minimap camera sits 100 above it and turns with
    /// it. Invisible puts the icon back under the first InCarIconParents entry.
    /// </summary>
    [Fact]
    public void FreeMiniMapFollowsTheCarAndPlacesTargetIcons()
    {
        Play();
        MiniMapFreeMode5 map = l.FreeMiniMap;
        Transform icon = map.InCarIconChilds[0], target = map.TargetIconsT[0];
        l.Vehicle.transform.position = new Vector3(-10, 0, 7);
        l.Vehicle.transform.eulerAngles = new Vector3(0, 90, 0);
        Host.Frame();
        Assert.Equal(new Vector3(-10, 100, 7), map.minicamT.position);
        Near(90, map.minicamT.eulerAngles.y);
        Assert.Equal(new Vector3(0, 0, 35), icon.localPosition);
        Assert.Equal((target.position - icon.parent.position).normalized, icon.parent.rotation * Vector3.forward);
        target.gameObject.SendMessage("OnBecameVisible");
        Assert.Null(icon.parent);
        Assert.Equal(target.position, icon.position);
        target.gameObject.SendMessage("OnBecameInvisible");
        Assert.Same(map.InCarIconParents[0], icon.parent);
    }

    /// <summary>
    /// Rects are compared as printed strings, so small float rounding does not fail the test. A
    /// 1000 upward pan stops at z -195.
    /// </summary>
    [Fact]
    public void FreeMiniMapOpensFullScreenPansWithinBoundsAndCloses()
    {
        Play();
        MiniMapFreeMode5 map = l.FreeMiniMap;
        Rect small = map.minicam.rect;
        l.Tap(map.minicamcollobj);
        Assert.Equal(new Rect(0.05f, 0.05f, 0.9f, 0.9f).ToString(), map.minicam.rect.ToString());
        Assert.Equal(CameraClearFlags.Color, map.minicam.clearFlags);
        Assert.True(map.closebuttonGO.activeSelf && map.minicamborderline.activeSelf && l.MainCam.minimapfing);
        Assert.False(map.minicamcollobj.activeSelf || map.minicammask.activeSelf);
        Touch pan = On(l.Hud, TouchPhase.Moved);
        pan.deltaPosition = new Vector2(0, 1000);
        Touches(pan);
        Assert.Equal(-195, map.minicamT.position.z);
        l.Tap(map.closebuttonGO);
        Assert.Equal(small.ToString(), map.minicam.rect.ToString());
        Assert.Equal(CameraClearFlags.Depth, map.minicam.clearFlags);
        Assert.True(map.minicamcollobj.activeSelf && map.minicammask.activeSelf && !l.MainCam.minimapfing);
        Assert.False(map.closebuttonGO.activeSelf);
    }
}
