/*
 * Checks the main menu, the replay scene that routes by the stored mode, the pause and confirm
 * flow, the jetpack level chooser and the wrap-test scene's buttons. Each case starts a new Play,
 * sends clicks or keys, then checks the loaded scene, the log, SETTINGS, Time.timeScale or the GUI
 * draws. Cases driven by a table open a fresh Play for each row, so no state from the engine scene
 * carries between rows. Buttons reads GUI.draws at the moment it is called, so it reflects the
 * frames run so far.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    static string[] Buttons
    {
        // The order is the draw order, which the equality check on the five menu buttons depends
        // on.
        get { return GUI.draws.Where(d => d.kind == "button").Select(d => d.text).ToArray(); }
    }

    [Fact]
    public void MainMenuShowsTitleFiveButtonsAndBuildDate()
    {
        using (Play p = new Play("mainmenu").Frames(2))
        {
            // The first draw must be a non-empty label, which is the title.
            GUIDraw title = GUI.draws[0];
            Assert.Equal("label", title.kind);
            Assert.NotEmpty(title.text);
            Assert.Equal(new[] { "Start Playing Jetpack", "Start Playing JumpJet", "Start Playing FPJet", "water wrap test", "island factory" }, Buttons);
            // Draw uses Single, so the build date text must be drawn exactly once.
            Assert.Equal("label", p.Draw(BuildDate.s_BuildDate).kind);
        }
    }

    [Fact]
    public void ModeButtonsStoreTheModeAndGoViaReplay()
    {
        // Each row holds the button, the mode it must store and the scene it must end in.
        var modes = new[]
        {
            ("Start Playing Jetpack", JetpackMode.Jetpack, "playing_jetpack"),
            ("Start Playing JumpJet", JetpackMode.Jumpjet, "playing_jumpjet"),
            ("Start Playing FPJet", JetpackMode.FPJump, "playing_fpjet"),
        };
        foreach (var (button, mode, scene) in modes)
        {
            // Reset to None first, so a value left over from an earlier row cannot make the check
            // pass.
            SETTINGS.jetpackMode = JetpackMode.None;
            // The click goes through the replay scene, which shows in the log, and ends in the
            // mode's scene.
            using (Play p = new Play("mainmenu").Frames(1).Click(button))
            {
                Assert.Equal(mode, SETTINGS.jetpackMode);
                Assert.Contains("Loaded scene replay", p.Log);
                Assert.Equal(scene, p.Scene);
            }
        }
    }

    [Fact]
    public void MainMenuKeysPickAModeOpenTestScenesOrQuit()
    {
        var keys = new[]
        {
            (KeyCode.Return, "playing_jetpack"),
            (KeyCode.Space, "playing_jumpjet"),
            (KeyCode.W, "testwraptrimesh"),
            (KeyCode.I, "testislandfactory"),
        };
        foreach (var (key, scene) in keys)
        {
            using (Play p = new Play("mainmenu").Frames(1).Key(key).Frames(1))
            {
                Assert.Equal(scene, p.Scene);
                Assert.Equal(scene.StartsWith("playing"), p.Log.Contains("Loaded scene replay"));
            }
        }
        // Escape on the main menu asks the engine to quit instead of changing scene.
        using (Play p = new Play("mainmenu").Frames(1).Key(KeyCode.Escape))
        {
            Assert.True(Engine.QuitRequested);
        }
    }

    [Fact]
    public void TestSceneButtonsOpenTheirScenes()
    {
        foreach (var (button, scene) in new[] { ("water wrap test", "testwraptrimesh"), ("island factory", "testislandfactory") })
        {
            using (Play p = new Play("mainmenu").Frames(1).Click(button))
            {
                Assert.Equal(scene, p.Scene);
            }
        }
    }

    [Fact]
    public void ReplayLoadsTheStoredModesScene()
    {
        // With no mode stored, replay falls back to mainmenu.
        var modes = new[]
        {
            (JetpackMode.Jetpack, "playing_jetpack"),
            (JetpackMode.Jumpjet, "playing_jumpjet"),
            (JetpackMode.FPJump, "playing_fpjet"),
            (JetpackMode.None, "mainmenu"),
        };
        foreach (var (mode, scene) in modes)
        {
            SETTINGS.jetpackMode = mode;
            using (Play p = new Play("replay").Frames(1))
            {
                Assert.Equal(scene, p.Scene);
            }
        }
    }

    // while the level is being chosen no confirmation is needed: back arrow, Escape leaves at once
    [Fact]
    public void ChooserLeavesAtOnceToTheMainMenu()
    {
        using (Play p = new Play("playing_jetpack").Frames(2))
        {
            // After two frames the chooser is up, and the back arrow is drawn as a button.
            Assert.Equal("button", p.Draw("20141107_back_arrow").kind);
            p.Key(KeyCode.Escape);
            Assert.Equal("mainmenu", p.Scene);
        }
        using (Play p = new Play("playing_jetpack").Frames(2).Click("20141107_back_arrow"))
        {
            Assert.Equal("mainmenu", p.Scene);
        }
    }

    [Fact]
    public void EscapePausesInPlayThenResumesOrLeavesToReplay()
    {
        // Return picks the first level in the chooser, so the pause checks below run inside that
        // level.
        using (Play p = new Play("playing_jetpack").Frames(2).Key(KeyCode.Return).Frames(2))
        {
            // The first Escape pauses (timeScale 0) and shows a red Confirm?. A second Escape
            // resumes. The pause icon pauses again, a click at 400, 300 resumes and removes the
            // prompt, and Escape then Y leaves to replay with time back at 1.
            p.Key(KeyCode.Escape);
            Assert.Equal(0, Time.timeScale);
            Assert.Equal(Color.red, p.Draw("Confirm?").color);
            p.Key(KeyCode.Escape);
            Assert.Equal(1, Time.timeScale);
            p.Click("20140317_pause_icon");
            Assert.Equal(0, Time.timeScale);
            p.Click(400, 300);
            Assert.Equal(1, Time.timeScale);
            Assert.False(p.Shows("Confirm?"));
            p.Key(KeyCode.Escape).Key(KeyCode.Y);
            Assert.Equal("replay", p.Scene);
            Assert.Equal(1, Time.timeScale);
        }
    }

    // a test scene needs confirmation but has no level, so "Confirm?" leaves to the main menu
    [Fact]
    public void ConfirmLeavesATestSceneToTheMainMenu()
    {
        using (Play p = new Play("testwraptrimesh").Frames(2).Key(KeyCode.Escape))
        {
            // Escape only opens the prompt, so the scene stays the same until Confirm? is clicked.
            Assert.Equal("testwraptrimesh", p.Scene);
            p.Click("Confirm?");
            Assert.Equal("mainmenu", p.Scene);
            Assert.Equal(1, Time.timeScale);
        }
    }

    [Fact]
    public void ChooserShowsLevelsAndSavesTheAltitudeHoldToggle()
    {
        string[] levels =
        {
            "Tutorial: Thruster", "Original Cubes (with helipads)", "Fractal Cubes", "Castle One: Blocks",
            "Castle Two: Towers", "Craters1", "Craters1 (with Corner Waypoints)", "Height Map",
            "T)rimesh Lowpoly Ocean", "Island Test #1", "Grooming Backlog",
        };
        using (Play p = new Play("playing_jetpack").Frames(2))
        {
            Assert.True(p.Shows("Choose a level type:"));
            // The drawn texts that are level names must match this list in this order. Other draws
            // are ignored.
            Assert.Equal(levels, p.Texts.Where(levels.Contains).ToArray());
            // Green means on, the default with fresh prefs. The click turns the option off and
            // shows it gray.
            Assert.Equal(Color.green, p.Draw("Auto altitude hold").color);
            p.Click("Auto altitude hold");
            Assert.False(SETTINGS.AltitudeHoldAutomaticMode);
            Assert.Equal(Color.gray, p.Draw("Auto altitude hold").color);
        }
        // freshPrefs false keeps the prefs file from the session above, so the off state loads
        // back. Clicking turns it on again.
        using (Play p = new Play("playing_jetpack", freshPrefs: false).Frames(2))
        {
            Assert.False(SETTINGS.AltitudeHoldAutomaticMode);
            p.Click("Auto altitude hold");
            Assert.True(SETTINGS.AltitudeHoldAutomaticMode);
        }
    }

    [Fact]
    public void ChooserKeysPickALevelAndCreateTheCraft()
    {
        // Each row holds a chooser key and the name of the level object it must create.
        var keys = new[]
        {
            (KeyCode.Return, "MakeTutorial1Level.Create()"),
            (KeyCode.T, "MakeTerrainLowPolyOcean.Create();"),
        };
        foreach (var (key, level) in keys)
        {
            using (Play p = new Play("playing_jetpack").Frames(2).Key(key).Frames(3))
            {
                Assert.Equal(level, Game1.theLevel.name);
                Assert.False(p.Shows("Choose a level type:"));
                Assert.False(p.Shows("Auto altitude hold"));
                // GameObject converts to bool, which is true when the object exists.
                Assert.True(GameObject.Find("PlayerType1Controller"));
            }
        }
    }

    [Fact]
    public void WrapTestPresetReloadsAndTogglesFlipByButtonAndKey()
    {
        using (Play p = new Play("testwraptrimesh").Frames(2))
        {
            // Each Single requires exactly one such button. The starting Far Planes label must
            // agree with whether the FarPlane renderer is on.
            string far = Buttons.Single(b => b.StartsWith("Far Planes: "));
            string sharp = Buttons.Single(b => b.StartsWith("Sharp Edge: "));
            string preset = Buttons.Single(b => b.StartsWith("Preset #"));
            Assert.Equal(far == "Far Planes: YES", GameObject.Find("FarPlane").renderer.enabled);

            // The click flips both the label and the renderer, and the F key flips them back.
            p.Click(far);
            Assert.NotEqual(far, Buttons.Single(b => b.StartsWith("Far Planes: ")));
            Assert.NotEqual(far == "Far Planes: YES", GameObject.Find("FarPlane").renderer.enabled);
            p.Key(KeyCode.F).Frames(1);
            Assert.Contains(far, Buttons);
            Assert.Equal(far == "Far Planes: YES", GameObject.Find("FarPlane").renderer.enabled);

            // Sharp Edge works the same way: the click changes its label, and S restores it.
            p.Click(sharp);
            Assert.DoesNotContain(sharp, Buttons);
            p.Key(KeyCode.S).Frames(1);
            Assert.Contains(sharp, Buttons);

            // "Preset #" is 8 characters, so index 8 holds the preset digit.
            int n = int.Parse(preset.Substring(8, 1));
            p.Click(preset).Frames(1);
            // Clicking the preset reloads the scene, which gives a second load in the log, and
            // advances the preset as (n + 1) % 9. For example 3 becomes 4 and 8 becomes 0.
            Assert.Equal(2, p.Log.Count(l => l == "Loaded scene testwraptrimesh"));
            Assert.StartsWith("Preset #" + (n + 1) % 9 + ":", Buttons.Single(b => b.StartsWith("Preset #")));
        }
    }
}
