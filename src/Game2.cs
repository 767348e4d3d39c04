/*
 * Static state for game mode 2. InitGame resets score, wave and health and creates the player,
 * which InitWave needs. InitWave then builds the next level and respawns the player, but only once
 * until waveInitted is cleared again, and InitGame is the only place here that clears it.
 */
using UnityEngine;

public class Game2
{
    public static int    score;
    public static int    wave;
    public static float  health;
    
    public static bool waveInitted;

    // "root" gameobjects
    public static Game2LevelController g2lc;
    public static Game2PlayerController g2pc;

    public static void InitGame()
    {
        score = 0;
        wave = 0;
        health = 100;

        g2lc = null;
        waveInitted = false;

        g2pc = Game2PlayerController.Attach();
    }

    public static void InitWave()
    {
        if (!waveInitted)
        {
            if (g2lc != null && g2lc) Object.Destroy(g2lc);

            wave++;

            g2lc = Game2LevelController.Create();
            g2pc.Respawn(new Vector3(-11,2,-11), 45);

            waveInitted = true;
        }
    }
}
