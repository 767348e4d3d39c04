/*
 * Tests SETTINGS values that are kept in PlayerPrefs: the audio steps, the altitude hold option
 * and the ad counters. PlayerPrefs.Reload rereads the stored values, so checks after it show what
 * was saved rather than what is held in memory.
 */
using UnityEngine;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void AudioStepsWrapClampAndSurviveARestart()
    {
        using (Play p = new Play("mainmenu"))
        {
            // With fresh prefs, SFX is at step 3 with volume 1.0 and BGM at step 1 with volume
            // 0.2.
            Assert.Equal(3, SETTINGS.SFXValue);
            Assert.Equal(1.0f, SETTINGS.SFXVolume);
            Assert.Equal(1, SETTINGS.BGMValue);
            Assert.Equal(0.2f, SETTINGS.BGMVolume);

            // SFX 3 + 1 wraps to 0 and turns SFX off. BGM 2 + 1 gives step 3 at volume 1.0, and 3
            // + 1 wraps to 0 at volume 0 with BGM off.
            SETTINGS.SFXValue = SETTINGS.SFXValue + 1;
            SETTINGS.BGMValue = 2;
            SETTINGS.BGMValue = SETTINGS.BGMValue + 1;
            PlayerPrefs.Reload();
            Assert.Equal(0, SETTINGS.SFXValue);
            Assert.False(SETTINGS.EnableSFX);
            Assert.Equal(3, SETTINGS.BGMValue);
            Assert.Equal(1.0f, SETTINGS.BGMVolume);
            SETTINGS.BGMValue = SETTINGS.BGMValue + 1;
            Assert.Equal(0.0f, SETTINGS.BGMVolume);
            Assert.False(SETTINGS.EnableBGM);

            // Step 2 gives volume 0.6, and setting -4 reads back as 0. Raw stored values 9 and -1
            // read back as 3 and 0.
            SETTINGS.SFXValue = 2;
            Assert.Equal(0.6f, SETTINGS.SFXVolume);
            SETTINGS.SFXValue = -4;
            Assert.Equal(0, SETTINGS.SFXValue);
            PlayerPrefs.SetInt("SFXValue", 9);
            PlayerPrefs.SetInt("BGMValue", -1);
            Assert.Equal(3, SETTINGS.SFXValue);
            Assert.Equal(0, SETTINGS.BGMValue);
        }
    }

    [Fact]
    public void AltitudeHoldAutomaticModeDefaultsOnAndIsSaved()
    {
        using (Play p = new Play("mainmenu"))
        {
            Assert.True(SETTINGS.AltitudeHoldAutomaticMode);
            SETTINGS.AltitudeHoldAutomaticMode = false;
            PlayerPrefs.Reload();
            Assert.False(SETTINGS.AltitudeHoldAutomaticMode);
        }
    }

    [Fact]
    public void AdCountersAreKeptOnlyWhileAdvertisingIsOn()
    {
        using (Play p = new Play("mainmenu"))
        {
            configure config = UnitySingleton<configure>.Instance;
            // With Monitor off, the three counters are saved and survive a reload.
            config.Monitor = false;
            SETTINGS.OnAdShownLifetime = 5;
            SETTINGS.OnReceiveAdLifetime = 6;
            SETTINGS.OnFailedToReceiveAd = 7;
            PlayerPrefs.Reload();
            Assert.Equal(5, SETTINGS.OnAdShownLifetime);
            Assert.Equal(6, SETTINGS.OnReceiveAdLifetime);
            Assert.Equal(7, SETTINGS.OnFailedToReceiveAd);

            // With Monitor on, reads return 999999, 999999 and 0. Writes leave the stored values
            // alone, so 5, 6 and 7 come back once Monitor is off again.
            config.Monitor = true;
            Assert.Equal(999999, SETTINGS.OnAdShownLifetime);
            Assert.Equal(999999, SETTINGS.OnReceiveAdLifetime);
            Assert.Equal(0, SETTINGS.OnFailedToReceiveAd);
            SETTINGS.OnAdShownLifetime = 1;
            SETTINGS.OnReceiveAdLifetime = 1;
            SETTINGS.OnFailedToReceiveAd = 1;

            config.Monitor = false;
            Assert.Equal(5, SETTINGS.OnAdShownLifetime);
            Assert.Equal(6, SETTINGS.OnReceiveAdLifetime);
            Assert.Equal(7, SETTINGS.OnFailedToReceiveAd);
        }
    }
}
