using UnityEngine;

public class Game1
{
    // for loading, mainmenu will write this value and puush the game forwards..
    public static float MaxFuelQuantity;
    public static float FuelBurnRate;

    public static PlayerType1Controller pt1c;
    public static GameObject theLevel;

    public static bool enableFlightInstruments;
    public static bool enableAltitudeHold;

    public static void InitGame()
    {
        pt1c = null;
        theLevel = null;

        SpawnPointTracker.ClearAll();


        // unless something else set it, give it default values.
        FuelBurnRate = 1;
        MaxFuelQuantity = 300;
        enableFlightInstruments = true;
        enableAltitudeHold = true;
    }
}
