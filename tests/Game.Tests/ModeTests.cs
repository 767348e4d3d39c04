/*
 * Checks the jumpjet, fpjet and test scenes by sending keys, mouse drags and clicks, then checking
 * positions, yaw, velocities and created objects found by name. Frame counts separate each phase
 * (settle, jump, land, shoot, move), so one input's effect has ended before the next begins.
 * NoErrors is also used by LevelTests and fails when any log line contains Exception.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ModeTests
{
    static Transform Named(string name)
    {
        // Find returns null for an unknown name, and .transform then throws, so a missing object
        // fails the test at the lookup.
        return GameObject.Find(name).transform;
    }

    // within 5 cm: the first physics step has already run
    static bool Near(Transform t, Vector3 at)
    {
        return (t.position - at).magnitude < 0.05f;
    }

    internal static void NoErrors(Play p)
    {
        Assert.DoesNotContain(p.Log, l => l.Contains("Exception"));
    }

    static float Yaw(string name)
    {
        // eulerAngles.y is given in degrees from 0 to 360.
        return Named(name).eulerAngles.y;
    }

    [Fact]
    public void JumpJetWalksJumpsAndShoots()
    {
        using (Play p = new Play("playing_jumpjet").Frames(1))
        {
            // The player starts at (-11, 2, -11) with the camera gimbal yawed to 45.
            Transform player = Named("Game2PlayerController.Attach();");
            Assert.True(Near(player, new Vector3(-11, 2, -11)));
            Assert.Equal(45, Yaw("CameraGimbal"), 3);

            // After 50 frames the player rests at about 1.5. Space lifts it more than 0.3 above
            // that within 10 frames, and after 90 more it is back at the same height.
            p.Frames(50);
            float y = player.position.y;
            Assert.Equal(1.5f, y, 1);
            p.Key(KeyCode.Space).Frames(10);
            Assert.True(player.position.y > y + 0.3f);
            p.Frames(90);
            Assert.Equal(y, player.position.y, 2);

            Vector3 at = player.position;
            // Tab fires a shot that, within 5 frames, is more than 1 unit along both +x and +z,
            // while the player stays put. After 52 frames the shot is gone.
            p.Key(KeyCode.Tab);
            Transform shot = Named("Game2ShotController.Create();");
            p.Frames(5);
            Assert.True(Near(player, at));
            Assert.True(shot.position.x > at.x + 1 && shot.position.z > at.z + 1);
            p.Frames(47);
            Assert.Null(GameObject.Find("Game2ShotController.Create();"));

            at = player.position;
            // Holding Up for 10 frames moves the player along +x and +z. Holding Right for 10
            // frames turns the gimbal from 45 to about 75.
            Input.PressKey(KeyCode.UpArrow);
            p.Frames(10);
            Input.ReleaseKey(KeyCode.UpArrow);
            Assert.True(player.position.x > at.x + 1 && player.position.z > at.z + 1);
            Input.PressKey(KeyCode.RightArrow);
            p.Frames(10);
            Input.ReleaseKey(KeyCode.RightArrow);
            Assert.Equal(75, Yaw("CameraGimbal"), 1);

            at = player.position;
            // Dragging the mouse 140 pixels up from (160, 450) over 10 frames moves the player
            // forward, by more than 1.5 in x and 0.3 in z.
            Input.PressMouse(160, 450);
            p.Frames(1);
            Input.MoveMouse(160, 310);
            p.Frames(10);
            Input.ReleaseMouse();
            p.Frames(1);
            Assert.True(player.position.x > at.x + 1.5f && player.position.z > at.z + 0.3f);

            y = player.rigidbody.velocity.y;
            // A click at (520, 560) raises the vertical velocity by more than 5, and a click at
            // (750, 320) fires a shot.
            p.Click(520, 560).Frames(1);
            Assert.True(player.rigidbody.velocity.y > y + 5);
            p.Click(750, 320);
            Assert.NotNull(GameObject.Find("Game2ShotController.Create();"));
        }
    }

    [Fact]
    public void FPJetLiftsWhileTheMouseIsHeld()
    {
        using (Play p = new Play("playing_fpjet"))
        {
            // The landingpad1 object is made before any frame runs. By frame 2 the pad controller
            // sits at its position and the object has been removed.
            new GameObject("landingpad1").transform.position = new Vector3(5, 0, 5);
            p.Frames(2);
            Transform ship = Named("Game3PlayerController.Create();");
            Assert.True(Near(ship, new Vector3(0, 10, -10)));
            Assert.True(Named("LandingPadController.Create();").position == new Vector3(5, 0, 5));
            Assert.Null(GameObject.Find("landingpad1"));
            Assert.True(p.Frames(1).Shows("makeslidestrip_modified"));

            // Holding the mouse for 50 frames gives upward velocity with yaw still 0. Moving it
            // right to x 700 turns the yaw to between 5 and 90, and 50 frames after release the
            // ship is falling.
            Input.PressMouse(400, 300);
            p.Frames(50);
            Assert.True(ship.rigidbody.velocity.y > 0);
            Assert.Equal(0, ship.eulerAngles.y, 3);
            Input.MoveMouse(700, 300);
            p.Frames(20);
            Input.ReleaseMouse();
            Assert.InRange(ship.eulerAngles.y, 5, 90);
            p.Frames(50);
            Assert.True(ship.rigidbody.velocity.y < 0);
        }
    }

    [Fact]
    public void WaterSheetMovesToTheClickAboveTheBottomStrip()
    {
        using (Play p = new Play("testwraptrimesh").Frames(2))
        {
            Transform sheet = Named("MakeTerrainLowPolyOcean.Create();");
            // A click at y 545 leaves the sheet at the origin, and a click at y 530 moves it, so
            // the bottom strip's edge lies between those rows.
            p.Click(420, 545);
            Assert.True(sheet.position == Vector3.zero);
            p.Click(420, 530);
            // 35 × tan(30°) / 300 ≈ 0.0674. The click at (420, 530) is 20 right of and 230 below
            // the centre (400, 300), so x ≈ 1.35 and z ≈ -15.5.
            float metresPerPixel = 35 * Mathf.Tan(Mathf.PI / 6) / 300;
            Assert.Equal(20 * metresPerPixel, sheet.position.x, 2);
            Assert.Equal(-230 * metresPerPixel, sheet.position.z, 2);
        }
    }

    [Fact]
    public void IslandFactoryMakesThreeIslandsAndTheCameraCircles()
    {
        using (Play p = new Play("testislandfactory").Frames(2))
        {
            // The three islands must sit at z -40, 0 and 40.
            float[] z = Object.FindObjectsOfType<Transform>().Where(t => t.name == "IslandFactory.Create();").Select(t => t.position.z).OrderBy(v => v).ToArray();
            Assert.Equal(new float[] { -40, 0, 40 }, z);
            // The camera starts 70 from the vertical axis and moves within 10 frames.
            Vector3 cam = Camera.main.transform.position;
            p.Frames(10);
            Assert.False(Camera.main.transform.position == cam);
            Assert.Equal(70, new Vector2(cam.x, cam.z).magnitude, 2);
        }
    }

    [Fact]
    public void TestScenesBuildWhatTheyShowWithoutErrors()
    {
        using (Play p = new Play("testcraters").Frames(30))
        {
            NoErrors(p);
            Transform[] all = Object.FindObjectsOfType<Transform>();
            Assert.Equal(49, all.Count(t => t.name == "Plane"));
            // The clone must exist and the object named without (Clone) must not.
            Assert.Contains(all, t => t.name == "CraterFactory.Create();(Clone)");
            Assert.DoesNotContain(all, t => t.name == "CraterFactory.Create();");
        }
        using (Play p = new Play("testheightmap").Frames(30))
        {
            NoErrors(p);
            Vector3[] v = Named("geometry").GetComponent<MeshFilter>().mesh.vertices;
            // The mesh must have 32 × 32 vertices, all at height -30.
            Assert.Equal(32 * 32, v.Length);
            Assert.All(v, c => Assert.Equal(-30, c.y));
        }
        using (Play p = new Play("ztestonly_StaticOverlay").Frames(2))
        {
            // Single requires exactly one particle system. Its emission rate is sampled over 20
            // frames, and the minimum and maximum must fall in separate ranges, so the rate has to
            // vary.
            ParticleSystem ps = Object.FindObjectsOfType<ParticleSystem>().Single();
            float[] rates = new float[20];
            for (int i = 0; i < rates.Length; i++)
            {
                p.Frames(1);
                rates[i] = ps.emissionRate;
            }
            Assert.InRange(rates.Min(), 4.9f, 7f);
            Assert.InRange(rates.Max(), 13f, 15.1f);
            NoErrors(p);
        }
    }
}
