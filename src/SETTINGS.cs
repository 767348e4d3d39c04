/*
 * Holds game settings. Sound levels, ad counters and altitude-hold mode go through PlayerPrefs on
 * every read and write, while the public fields below live only in memory. Audio levels are stored
 * as step indices into fixed volume tables, and ad counters persist only while some advertising is
 * enabled.
 */
using UnityEngine;

public static class SETTINGS
{
	#region Advertising
	private const int MAXADVERTISEMENTS = 999999;
	private const string s_OnReceiveAdLifetime = "OnReceiveAdLifetime";
	private const string s_OnAdShownLifetime = "OnAdShownLifetime";
	private const string s_OnFailedToReceiveAd = "OnFailedToReceiveAd";

	public const float DebounceTime = 1.0f; //seconds

	public static int OnReceiveAdLifetime {
		// With advertising off, reads report MAXADVERTISEMENTS shown and received (failures 0) and
		// writes are dropped.
		get { return (AnyAdvertisingEnabled())? PlayerPrefs.GetInt(s_OnReceiveAdLifetime, 0) : MAXADVERTISEMENTS; }
		set { if (AnyAdvertisingEnabled()) PlayerPrefs.SetInt(s_OnReceiveAdLifetime, value); }
	}

	public static int OnAdShownLifetime {
		get { return (AnyAdvertisingEnabled())? PlayerPrefs.GetInt(s_OnAdShownLifetime, 0) : MAXADVERTISEMENTS; }
		set { if (AnyAdvertisingEnabled()) PlayerPrefs.SetInt(s_OnAdShownLifetime, value); }
	}

	public static int OnFailedToReceiveAd {
		get { return (AnyAdvertisingEnabled())? PlayerPrefs.GetInt(s_OnFailedToReceiveAd, 0) : 0; }
		set { if (AnyAdvertisingEnabled()) PlayerPrefs.SetInt(s_OnFailedToReceiveAd, value); }
	}
	#endregion

	#region audio settings
	private static string s_SFXValue = "SFXValue";
	private static string s_BGMValue = "BGMValue";

	/// <summary>
	/// Step 0 is silence; the defaults are SFX step 3 (1.0) and BGM step 1 (0.2).
	/// </summary>
	private static float[] BGMVolumes = new float[] { 0.0f, 0.2f, 0.4f, 1.0f };
	private static float[] SFXVolumes = new float[] { 0.0f, 0.3f, 0.6f, 1.0f };

	public static int MaxSFXSteps { get { return SFXVolumes.Length; } }

	public static float SFXVolume {
		get {
			return (SFXValue >= 0 && SFXValue <= SFXVolumes.Length)? SFXVolumes[ SFXValue ] : 1.0f;
		}
	}

	public static float BGMVolume {
		get {
			return (BGMValue >= 0 && BGMValue <= BGMVolumes.Length)? BGMVolumes[ BGMValue ] : 1.0f;
		}
	}

	public static int SFXValue {
		get {
			// Reads clamp to 0..3, so any stored value still indexes the table.
			int sfx = PlayerPrefs.GetInt(s_SFXValue, 3);
			if (sfx < 0) sfx = 0;
			if (sfx > SFXVolumes.Length-1) sfx = SFXVolumes.Length-1;
			return sfx;
		}
		set { 
			int seValue = value;
			// Writing past the last step wraps to 0, so stepping value+1 cycles 3 back to 0;
			// negative values are stored as given and clamped on read.
			if (seValue >= SFXVolumes.Length)
				seValue = 0;
			PlayerPrefs.SetInt(s_SFXValue, seValue);
		}
	}

	public static int BGMValue {
		get {
			int bgm = PlayerPrefs.GetInt(s_BGMValue, 1);
			if (bgm < 0) bgm = 0;
			if (bgm > BGMVolumes.Length-1) bgm = BGMVolumes.Length-1;
			return bgm;
		}
		set { 
			int bgmValue = value;
			if (bgmValue >= BGMVolumes.Length)
				bgmValue = 0;
			PlayerPrefs.SetInt(s_BGMValue, bgmValue);
		}
	}

	public static bool EnableSFX {
		get { return SFXValue > 0; }
	}
	
	public static bool EnableBGM {
		get { return BGMValue > 0; }
	}

	public static JetpackMode jetpackMode;
	public static bool useLandscape = true;
	private static string s_AltitudeHoldAutomaticMode = "AltitudeHoldAutomaticMode";
	public static bool AltitudeHoldAutomaticMode {
        // Defaults to on when never saved.
        get { return PlayerPrefs.GetInt(s_AltitudeHoldAutomaticMode, 1) != 0; }
		set { PlayerPrefs.SetInt(s_AltitudeHoldAutomaticMode, value? 1 : 0); }
	}
	#endregion

	#region Vehicle_1
	/// <summary>
	/// 4 selects the firefighter builder, the last entry in CreateGeometryFuncs.
	/// </summary>
	public static int playerShipType = 4;
	public static int playerShipBodyTexture = 2;
    #endregion

#region ADVERTISING POLICY
	/**
	 * AdvertisingBannerEnabled().
	 *
	 * We disable all banners.
	 *
	 * Returns TRUE should we enable banner display..
	 */
	public static bool AdvertisingBannerEnabled() {
		return (UnitySingleton<configure>.Instance.Monitor)? false : false;
	}

	/**
	 * AdvertisingInterstitialEnabled().
	 * 
	 * Enable interstitials.
	 * 
	 * Returns TRUE should we enable interstitial display.
	 */
	public static bool AdvertisingInterstitialEnabled() {
		// Interstitials are on exactly when Monitor is false; banners are off either way, so
		// AnyAdvertisingEnabled follows interstitials.
		return (UnitySingleton<configure>.Instance.Monitor)? false : true;
	}

	/**
	 * AnyAdvertisingEnabled().
	 *
	 * Returns TRUE should we show any type of advertisement.
	 */
	public static bool AnyAdvertisingEnabled() {
		return (AdvertisingBannerEnabled() || AdvertisingInterstitialEnabled());
	}
#endregion
}
