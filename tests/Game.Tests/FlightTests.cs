/*
 * Plays levels frame by frame with held keys and clicks, then checks the craft's height, yaw and
 * tilt, HUD values, gauge needles, annunciator colours and engine volumes. Helpers read a named
 * audio source's volume, the angle drawn after a gauge plate, and the signed yaw change while a
 * key is held. Several tests write static settings such as SETTINGS.AltitudeHoldAutomaticMode and
 * Game1.FuelBurnRate before playing.
 */
using UnityEngine;
using Xunit;

public class FlightTests
{
    static float Volume(string source)
    {
        return Play.Find<AudioSource>(source).volume;
    }

    // the angle of the needle drawn over the gauge's plate
    static float Needle(Play p, string plate)
    {
        // Finds the first entry equal to the plate's draw and takes the next one, so the needle
        // must be drawn straight after its plate.
        return GUI.draws[GUI.draws.IndexOf(p.Draw(plate)) + 1].angle;
    }

    // how far the craft turns (degrees, -180..180) while the key is held
    static float Turn(Play p, KeyCode key, int frames)
    {
        float yaw = LevelTests.Craft.eulerAngles.y;
        Input.PressKey(key);
        p.Frames(frames);
        Input.ReleaseKey(key);
        // Adding 540 keeps the dividend positive because both angles lie in 0..360: yaw 350 to 10
        // gives (10 - 350 + 540) % 360 - 180 = 20, and 10 to 350 gives -20.
        return (LevelTests.Craft.eulerAngles.y - yaw + 540) % 360 - 180;
    }

    [Fact]
    public void CursorKeysThrustAndWasdTiltAndTurn()
    {
        using (Play p = LevelTests.Level("Island Test #1").Frames(100))
        {
            float y0 = LevelTests.Craft.position.y;
            Input.PressKey(KeyCode.UpArrow);
            p.Frames(100);
            Assert.InRange(LevelTests.Craft.GetComponent<HUD_POWER>().zero2one, 0.99f, 1f);
            Assert.InRange(Needle(p, "power_plate"), 134, 135);
            Assert.InRange(Volume("as_EngineRumble"), 0.29f, 0.31f);
            Assert.InRange(Volume("as_EngineHiss"), 0.04f, 0.06f);
            Assert.True(Volume("as_EngineWhine") > 0);
            Assert.InRange(LevelTests.Craft.GetComponent<HUD_FUEL>().zero2one, 0.99f, 0.999f);
            Assert.True(LevelTests.Craft.position.y > y0 + 2);
            Assert.True(Camera.main.transform.position.y > y0 + 5);
            Input.ReleaseKey(KeyCode.UpArrow);
            p.Frames(60);
            Assert.Equal(0, LevelTests.Craft.GetComponent<HUD_POWER>().zero2one);
            // After 60 frames released, power must be exactly 0, the needle at -135 to one decimal
            // place and the rumble silent, against about 135 at full thrust.
            Assert.Equal(-135, Needle(p, "power_plate"), 1);
            Assert.Equal(0, Volume("as_EngineRumble"));

            // A must turn towards negative yaw and D towards positive, each by more than 5
            // degrees.
            Assert.True(Turn(p, KeyCode.A, 30) < -5);
            Assert.True(Turn(p, KeyCode.D, 60) > 5);
            Input.PressKey(KeyCode.W);
            Input.PressKey(KeyCode.RightArrow);
            p.Frames(30);
            Vector3 tilt = LevelTests.Craft.Find("Pivot").localRotation.eulerAngles;
            // Euler angles come back in 0..360, so a tilt of -12 about z reads as 348.
            Assert.Equal(45, tilt.x, 1);
            Assert.Equal(360 - 12, tilt.z, 1);
        }
    }

    // Island Test #1 with the hold off and a tank of 1 burning at the rate given, after 150 frames
    // of full thrust (UpArrow still held)
    static Play FullThrustOnASmallTank(float burnRate)
    {
        Play p = new Play("playing_jetpack").Frames(2);
        SETTINGS.AltitudeHoldAutomaticMode = false;
        Game1.FuelBurnRate = burnRate;
        p.Click("Island Test #1");
        Game1.MaxFuelQuantity = 1;
        Input.PressKey(KeyCode.UpArrow);
        // UpArrow is still pressed on return, so each caller releases it inside its using block.
        return p.Frames(150);
    }

    [Fact]
    public void RunningOutOfFuelCutsThrustAndFlashesTheWarning()
    {
        using (Play p = FullThrustOnASmallTank(1))
        {
            Assert.True(LevelTests.Craft.GetComponent<HUD_FUEL>().zero2one <= 0);
            Assert.Equal(0, LevelTests.Craft.GetComponent<HUD_POWER>().zero2one);
            int lit = 0;
            for (int i = 0; i < 30; i++)
            {
                lit += p.Frames(1).Shows("low_fuel_light") ? 1 : 0;
            }
            // A light lit on every frame or on none would count 30 or 0, so 5 to 25 checks that it
            // flashes.
            Assert.InRange(lit, 5, 25);
            Input.ReleaseKey(KeyCode.UpArrow);
        }
    }

    [Fact]
    public void FuelTurnedOffInSettingsDoesNotBurn()
    {
        using (Play p = FullThrustOnASmallTank(0))
        {
            // With a burn rate of 0 the tank stays exactly full through 150 frames of thrust.
            Assert.Equal(1, LevelTests.Craft.GetComponent<HUD_FUEL>().zero2one);
            Assert.True(LevelTests.Craft.GetComponent<HUD_POWER>().zero2one > 0.9f);
            Input.ReleaseKey(KeyCode.UpArrow);
        }
    }

    [Fact]
    public void AnnunciatorsAnswerTaps()
    {
        using (Play p = LevelTests.Level("Island Test #1"))
        {
            Assert.Equal(Color.grey, p.Draw("AUTO\nHOLD").color);
            Assert.Equal(Color.grey, p.Draw("ALT.\nHOLD").color);
            // Tapping AUTO HOLD turns automatic mode on and lights both lamps; tapping ALT. HOLD
            // then turns automatic mode off and greys it, and a second tap lights it again while
            // automatic mode stays off.
            p.Click("AUTO\nHOLD");
            Assert.True(SETTINGS.AltitudeHoldAutomaticMode);
            Assert.Equal(Color.cyan, p.Draw("AUTO\nHOLD").color);
            Assert.NotEqual(Color.grey, p.Draw("ALT.\nHOLD").color);
            p.Click("ALT.\nHOLD");
            Assert.False(SETTINGS.AltitudeHoldAutomaticMode);
            Assert.Equal(Color.grey, p.Draw("ALT.\nHOLD").color);
            p.Click("ALT.\nHOLD");
            Assert.False(SETTINGS.AltitudeHoldAutomaticMode);
            Assert.NotEqual(Color.grey, p.Draw("ALT.\nHOLD").color);
        }
    }

    [Fact]
    public void AutomaticHoldEngagesOnTouchHoversAndDropsOnABump()
    {
        using (Play p = LevelTests.Level("Island Test #1").Frames(100))
        {
            float ground = LevelTests.Craft.position.y;
            SETTINGS.AltitudeHoldAutomaticMode = true;
            p.Key(KeyCode.UpArrow).Frames(400);
            // After 400 frames the hold must be on, vertical speed within 0.5 either way, and the
            // craft more than 0.5 above its start.
            Assert.NotEqual(Color.grey, p.Draw("ALT.\nHOLD").color);
            Assert.InRange(LevelTests.Craft.rigidbody.velocity.y, -0.5f, 0.5f);
            Assert.True(LevelTests.Craft.position.y > ground + 0.5f);

            // A cube one unit above the craft must grey the hold within 25 frames and leave the
            // craft falling faster than 2 units per second.
            GameObject.CreatePrimitive(PrimitiveType.Cube).transform.position = LevelTests.Craft.position + Vector3.up;
            p.Frames(25);
            Assert.Equal(Color.grey, p.Draw("ALT.\nHOLD").color);
            Assert.True(LevelTests.Craft.rigidbody.velocity.y < -2);
        }
    }

    [Fact]
    public void OldRocketClonesItsLegsAndTexturesItsBody()
    {
        using (Play p = new Play("mainmenu"))
        {
            // Index t of SETTINGS.playerShipBodyTexture is matched to these names; null at 0 means
            // the body has no texture.
            string[] textures = { null, "plbm_red", "checkered_yellow" };
            for (int t = 0; t < 3; t++)
            {
                SETTINGS.playerShipBodyTexture = t;
                Transform rocket = PlayerType1Controller.CreateGeometryFuncs[3](t).transform;
                int legs = 0;
                foreach (Transform child in rocket)
                {
                    legs += child.name.StartsWith("leg") ? 1 : 0;
                }
                Assert.Equal(3, legs);
                Texture tex = rocket.Find("body").renderer.material.mainTexture;
                Assert.Equal(textures[t], tex == null ? null : tex.name);
            }
        }
    }
}
