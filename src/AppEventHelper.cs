/*
 * Turns game moments into named analytics events and sends each one through LogEventSimple to
 * AppEventLogger.SendAppEventGeneric. Most methods send a fixed name on every call.
 * GameCenterAuthorized, ReportAudioLevels and ReportAdmobFailed check a static flag, so each sends
 * at most once per run, and the stats reporters put current SETTINGS values into the event name
 * itself.
 */
using UnityEngine;

public class AppEventHelper
{
    /// <summary>
    /// These once-only guards are static, so they stay set until the process restarts, not just for
    /// one scene.
    /// </summary>
    static bool  gcadone;
    static bool  soundreportdone;
    static bool  ReportedTheFirstAdmobError;

    static void LogEventSimple(string s)
    {
        AppEventLogger.SendAppEventGeneric(s);
    }

    public static void ApplicationLaunched()
    {
        LogEventSimple("AppLaunched");
    }
    public static void GameCenterAuthorized()
    {
        if (!gcadone)
        {
            gcadone = true;
            LogEventSimple("GameCenterAuthorized");
        }
    }

    public static void ReportAudioLevels()
    {
        if (!soundreportdone)
        {
            soundreportdone = true;
            LogEventSimple(string.Format("Audio/BGM:{0}/SFX:{1}", SETTINGS.BGMVolume, SETTINGS.SFXVolume));
        }
    }

    public static void PlayerEnteredStore()
    {
        LogEventSimple("PlayerEnteredStore");
    }

    public static void MainMenuToWebsiteViaCornerClick()
    {
        LogEventSimple("MainMenuToWebsiteViaCornerClick");
    }
    public static void MainMenuToRedditCombatFootage()
    {
        LogEventSimple("MainMenuToRedditCombatFootage");
    }
    public static void MainMenuToFacebook()
    {
        LogEventSimple("MainMenuToFacebook");
    }
    public static void MainMenuToTwitter()
    {
        LogEventSimple("MainMenuToTwitter");
    }

    public static void ReportAdmobStats()
    {
        // The lifetime counters are read from SETTINGS; for example 5 shown, 7 received and 2
        // failed gives AdmobStats/show:5/recd:7/fail:2.
        LogEventSimple(string.Format("AdmobStats/show:{0}/recd:{1}/fail:{2}", SETTINGS.OnAdShownLifetime, SETTINGS.OnReceiveAdLifetime, SETTINGS.OnFailedToReceiveAd));
    }

    public static void ReportAdmobFailed(string err)
    {
        if (!ReportedTheFirstAdmobError)
        {
            LogEventSimple(string.Format("AdmobFailed/err:{0}", err));
            ReportedTheFirstAdmobError = true;
        }
    }

    public static void StartGameBasic()
    {
        LogEventSimple("StartGameBasic");
    }
}
