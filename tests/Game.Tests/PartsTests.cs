/*
 * Tests single components and helpers: HUD_TEMP placement, SpawnPointTracker, TTL, LavaUVSwirler,
 * MyUtils.SetLayerRecursively and the material cache in ColoredMaterials. Most cases add their own
 * objects to a running main-menu Play and run frames so the components' updates happen. The
 * ColoredMaterials case needs no running scene.
 */
using UnityEngine;
using Xunit;

public class PartsTests
{
    // gauges sit three across, centred: (800 - 3 * 78 - 6) / 2 = 280, 78 apart; captions under them
    [Fact]
    public void TempGaugeDrawsInItsSlotWithTheCaptionUnder()
    {
        using (Play p = new Play("mainmenu"))
        {
            // ij values 0 and 20 place the plates at x 280 and 436, that is the first slot and 280
            // + 2 × 78.
            new GameObject("t0").AddComponent<HUD_TEMP>().ij = 0;
            new GameObject("t2").AddComponent<HUD_TEMP>().ij = 20;
            p.Frames(2);
            GUIDraw[] plates = GUI.draws.FindAll(d => d.text == "rpm_plate").ToArray();
            GUIDraw[] captions = GUI.draws.FindAll(d => d.text == "GAS TEMP").ToArray();
            Assert.Equal(new Rect(280, 6, 60, 60), plates[0].rect);
            Assert.Equal(new Rect(436, 6, 60, 60), plates[1].rect);
            // The caption starts at y 66, which is the plate's top (6) plus its height (60).
            Assert.Equal(new Rect(436, 66, 60, 15), captions[1].rect);
        }
    }

    [Fact]
    public void SpawnPointTrackerMovesToARegisteredPoint()
    {
        using (Play p = new Play("mainmenu"))
        {
            Transform t = new GameObject("craft").transform;
            t.position = Vector3.up * 10;
            // With every point cleared there is nowhere to move, so the position stays the same.
            SpawnPointTracker.ClearAll();
            SpawnPointTracker.MoveMeToRandomPoint(t);
            Assert.True(t.position == Vector3.up * 10);

            // With a single ground point, the move goes there and sets yaw to 90.
            SpawnPointTracker.AddGround(new Vector3(5, 0, 5), 90);
            SpawnPointTracker.MoveMeToRandomPoint(t);
            Assert.True(t.position == new Vector3(5, 0, 5));
            Assert.Equal(90, t.eulerAngles.y, 3);

            // The choice is random, but Play seeds Random with 1, so the 50 tries give the same
            // result on every run.
            SpawnPointTracker.AddAir(new Vector3(-5, 20, 0), 0);
            bool reachedAir = false;
            for (int i = 0; i < 50 && !reachedAir; i++)
            {
                SpawnPointTracker.MoveMeToRandomPoint(t);
                reachedAir = t.position == new Vector3(-5, 20, 0);
            }
            Assert.True(reachedAir);
        }
    }

    [Fact]
    public void TTLDestroysItsObjectAfterAgeLimit()
    {
        using (Play p = new Play("mainmenu"))
        {
            GameObject go = new GameObject("shot");
            go.AddComponent<TTL>().ageLimit = 0.1f;
            p.Frames(3);
            // A destroyed UnityEngine object converts to false, which the check after 7 more
            // frames relies on.
            Assert.True(go);
            p.Frames(7);
            Assert.False(go);
        }
    }

    [Fact]
    public void LavaUVSwirlerScrollsTheOffset()
    {
        using (Play p = new Play("mainmenu"))
        {
            GameObject lava = GameObject.CreatePrimitive(PrimitiveType.Plane);
            lava.AddComponent<LavaUVSwirler>();
            p.Frames(10);
            // The offset must be non-zero after 10 frames and must change over the next 10.
            Vector2 first = lava.renderer.material.mainTextureOffset;
            p.Frames(10);
            Assert.NotEqual(Vector2.zero, first);
            Assert.NotEqual(first, lava.renderer.material.mainTextureOffset);
        }
    }

    [Fact]
    public void SetLayerRecursivelyReachesGrandchildren()
    {
        using (Play p = new Play("mainmenu"))
        {
            GameObject root = new GameObject("root");
            GameObject child = new GameObject("child");
            GameObject grandchild = new GameObject("grandchild");
            child.transform.parent = root.transform;
            grandchild.transform.parent = child.transform;
            MyUtils.SetLayerRecursively(root, 9);
            Assert.Equal(new[] { 9, 9, 9 }, new[] { root.layer, child.layer, grandchild.layer });
        }
    }

    [Fact]
    public void ColoredMaterialsGivesOneMaterialPerColour()
    {
        // No Play is needed here. The same colour must return the same instance, and a different
        // colour a different one.
        Material green = ColoredMaterials.Get(Color.green);
        Assert.Same(green, ColoredMaterials.Get(Color.green));
        Assert.Equal(Color.green, green.color);
        Assert.NotSame(green, ColoredMaterials.Get(Color.white));
    }
}
