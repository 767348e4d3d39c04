/*
 * Checks the levels offered by the jetpack scene's chooser: that each one builds, and how the
 * thruster tutorial, helipad flags, pad goals, waypoint course and ocean behave. Each test opens a
 * Play session, usually through Level, then runs frames and checks GUI text, object positions, the
 * log and the scene name. Craft looks up the player object by name on every read, so it works only
 * after a level has created it. SETTINGS members are set before the click that builds a level,
 * because the level reads them at that point.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    // starts playing_jetpack, hold off and the default ship, and picks a level by its button text
    internal static Play Level(string name)
    {
        SETTINGS.playerShipType = 4;
        Play p = new Play("playing_jetpack").Frames(2);
        // This is set after the chooser has run two frames and before the click, so the value is
        // in place when the chosen level builds the craft.
        SETTINGS.AltitudeHoldAutomaticMode = false;
        // Click already runs two frames, so with the three added here the level gets five frames
        // to build before the caller checks it.
        return p.Click(name).Frames(3);
    }

    internal static Transform Craft
    {
        // GameObject.Find returns null when no object has the name, and reading .transform then
        // throws, so a missing craft fails the test here.
        get { return GameObject.Find("PlayerType1Controller").transform; }
    }

    [Fact]
    public void EachChooserButtonBuildsItsLevelAndTheCraft()
    {
        // Each pair holds a button text and a text that level must show; null means no
        // level-specific text is checked.
        var levels = new[]
        {
            ("Tutorial: Thruster", "Welcome to Main Thruster Tutorial!"),
            ("Original Cubes (with helipads)", "Goals:"),
            ("Fractal Cubes", null),
            ("Castle One: Blocks", null),
            ("Castle Two: Towers", null),
            ("Craters1", null),
            ("Craters1 (with Corner Waypoints)", "Waypoint 1 / 7"),
            ("Height Map", null),
            ("T)rimesh Lowpoly Ocean", null),
            ("Island Test #1", null),
            ("Grooming Backlog", null),
        };
        foreach (var (button, shown) in levels)
        {
            // Each level gets a fresh Play, and the button text is the assert message, so a
            // failure names the level.
            using (Play p = Level(button))
            {
                Assert.True(Game1.theLevel != null, button);
                Assert.False(p.Shows("Choose a level type:"), button);
                Assert.NotNull(GameObject.Find("PlayerType1Controller"));
                ModeTests.NoErrors(p);
                bool tutorial = button.StartsWith("Tutorial");
                // Non-tutorial levels must show all three readouts. The tutorial must not show all
                // three at once.
                Assert.Equal(!tutorial, p.Shows("POWER") && p.Shows("V.S.I.") && p.Shows("FUEL"));
                if (shown != null)
                {
                    Assert.True(p.Shows(shown), button);
                }
            }
        }
    }

    [Fact]
    public void TutorialTeachesTheThrusterThenReplays()
    {
        SETTINGS.jetpackMode = JetpackMode.Jetpack;
        using (Play p = Level("Tutorial: Thruster"))
        {
            // The 260 frames give the tutorial time to reach its first instruction.
            p.Frames(260);
            Assert.True(p.Shows("Place finger on thruster control area"));
            // Counts how many of 50 frames show HERE. A count from 10 to 40 requires the prompt to
            // blink, rather than stay on or stay off.
            int here = 0;
            for (int i = 0; i < 50; i++)
            {
                here += p.Frames(1).Shows("HERE") ? 1 : 0;
            }
            Assert.InRange(here, 10, 40);

            Input.PressKey(KeyCode.UpArrow);
            // Holds the thruster for up to 300 frames until Liftoff! appears. The craft must stay
            // below 20 until then and be between 20 and 21 when the text shows.
            for (int i = 0; i < 300 && !p.Frames(1).Shows("Liftoff!"); i++)
            {
                Assert.True(Craft.position.y < 20);
            }
            Assert.InRange(Craft.position.y, 20, 21);
            Assert.False(p.Shows("HERE"));
            Input.ReleaseKey(KeyCode.UpArrow);
            // After the key is released, waits up to 500 frames for the completion text. By then
            // the craft must be back below 2.
            for (int i = 0; i < 500 && !p.Shows("Main Thruster Tutorial Completed."); i++)
            {
                p.Frames(1);
            }
            Assert.True(Craft.position.y < 2);
            Assert.True(p.Shows("Main Thruster Tutorial Completed."));
            // 160 frames after completion, the tutorial has gone through replay and back to
            // playing_jetpack.
            p.Frames(160);
            Assert.Contains("Loaded scene replay", p.Log);
            Assert.Equal("playing_jetpack", p.Scene);
        }
    }

    [Fact]
    public void RestingOnAPadRaisesItsFlagGreen()
    {
        using (Play p = new Play("testhelipad").Frames(40))
        {
            Transform flag = GameObject.Find("flag1").transform;
            Assert.Same(ColoredMaterials.Get(Color.white), flag.renderer.material);
            // A rigidbody without gravity and with a capsule collider, placed 1 unit up, acts as a
            // craft resting on the pad.
            GameObject body = new GameObject("body");
            body.AddComponent<Rigidbody>().useGravity = false;
            body.AddComponent<CapsuleCollider>().transform.position = Vector3.up;
            // After 12 frames the flag is still white and partly raised (local y 0.5 to 1.5).
            // After 15 more it is green at y 2, to three decimals. The capture therefore finishes
            // between frame 12 and frame 27 of resting.
            p.Frames(12);
            Assert.Same(ColoredMaterials.Get(Color.white), flag.renderer.material);
            Assert.InRange(flag.localPosition.y, 0.5f, 1.5f);
            p.Frames(15);
            Assert.Same(ColoredMaterials.Get(Color.green), flag.renderer.material);
            Assert.Equal(2, flag.localPosition.y, 3);
            ModeTests.NoErrors(p);
        }
    }

    [Fact]
    public void LandingOnEveryPadCompletesTheGoals()
    {
        using (Play p = Level("Original Cubes (with helipads)"))
        {
            // The expected count is the number of pads in the scene, so the test follows any
            // change to the level's pads.
            LandingSiteCapturable[] pads = Object.FindObjectsOfType<LandingSiteCapturable>();
            Assert.True(p.Shows("Goals:\n0 / " + pads.Length));
            for (int i = 0; i < pads.Length; i++)
            {
                // The craft is placed 1.1 above each pad with zero velocity and gets 40 frames to
                // capture it. With 4 pads, for example, the text after the first pad is "Goals:\n1
                // / 4" and after the last it is "Goals are\ncomplete!".
                Craft.position = pads[i].transform.position + Vector3.up * 1.1f;
                Craft.rigidbody.velocity = Vector3.zero;
                p.Frames(40);
                string goals = i + 1 < pads.Length ? "Goals:\n" + (i + 1) + " / " + pads.Length : "Goals are\ncomplete!";
                Assert.True(p.Shows(goals), goals);
            }
        }
    }

    [Fact]
    public void FlyingThroughTheWaypointsFinishesTheCourse()
    {
        // The craft is moved to each of these points in order and gets 5 frames at each, which is
        // enough for the counter to advance.
        Vector3[] waypoints =
        {
            new Vector3(20, 10, 30), new Vector3(0, 20, 60), new Vector3(-40, 30, 90), new Vector3(90, 10, 90),
            new Vector3(90, 20, -90), new Vector3(-90, 30, -90), new Vector3(-90, 10, 90),
        };
        using (Play p = Level("Craters1 (with Corner Waypoints)"))
        {
            Assert.True(p.Shows("Waypoint 1 / 7\nTime: 0:00.00"));
            for (int i = 0; i < 7; i++)
            {
                Assert.True(p.Shows("Waypoint " + (i + 1) + " / 7"), "waypoint " + i);
                Craft.position = waypoints[i];
                p.Frames(5);
            }
            // Single requires exactly one draw that starts with "Course Complete!". Its time must
            // have moved from zero, and clicking its centre restarts the course with the timer
            // reset.
            GUIDraw done = GUI.draws.Single(d => d.text.StartsWith("Course Complete!"));
            Assert.DoesNotContain("Time: 0:00.00", done.text);
            p.Click(done.rect.center.x, done.rect.center.y);
            Assert.True(p.Shows("Waypoint 1 / 7\nTime: 0:00.00"));
        }
    }

    [Fact]
    public void TouchingTheOceanSinksTheCraftAndEndsTheGame()
    {
        using (Play p = Level("T)rimesh Lowpoly Ocean"))
        {
            // Waits up to 200 frames for the Player1SinkIntoLava component to appear on the craft
            // after it touches the ocean.
            for (int i = 0; i < 200 && Craft.GetComponent<Player1SinkIntoLava>() == null; i++)
            {
                p.Frames(1);
            }
            Assert.NotNull(Craft.GetComponent<Player1SinkIntoLava>());
            // At contact the craft is between 0.5 and 2 high. 38 frames later it has sunk 1.5, to
            // one decimal, while still in playing_jetpack. After 40 more frames the game is back
            // at mainmenu.
            float y = Craft.position.y;
            Assert.InRange(y, 0.5f, 2);
            p.Frames(38);
            Assert.Equal(y - 1.5f, Craft.position.y, 1);
            Assert.Equal("playing_jetpack", p.Scene);
            p.Frames(40);
            Assert.Equal("mainmenu", p.Scene);
        }
    }
}
