/*
 * Gauge layout sizes, taken as fractions of the screen height in landscape or of the screen width
 * otherwise: size 10%, inset 1%, separation 3%. Stride is size plus separation, and caption is a
 * quarter of the size. On a landscape screen 1080 pixels high these give 108, 10.8, 32.4, 140.4
 * and 27.
 */
using UnityEngine;

public class METRICS {
    
    public static float GaugeSizeSmall {
        get {
            if (SETTINGS.useLandscape) {
                return Screen.height * 0.1f;
            }
            return Screen.width * 0.1f;
        }
    }
    public static float GaugeInset {
        get {
            if (SETTINGS.useLandscape) {
                return Screen.height * 0.01f;
            }
            return Screen.width * 0.01f;
        }
    }
    public static float GaugeSeparation {
        get {
            if (SETTINGS.useLandscape) {
                return Screen.height * 0.03f;
            }
            return Screen.width * 0.03f;
        }
    }
    public static float GaugeStride {
        get {
            return GaugeSizeSmall + GaugeSeparation;
        }
    }
    public static float GaugeCaption {
        get {
            return GaugeSizeSmall / 4f;
        }
    }

}
