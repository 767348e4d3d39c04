using UnityEngine;

/* Utilities for drawing the 2d HUD.
 */

public class HUD {
    const int gaugesAcross = 3;

    public static Rect r_Gauge(int ij) {
        // The tens digit picks the column and the units digit picks the row, so ij 21 is column 2,
        // row 1.
        int i = ij / 10;
        int j = ij % 10;
        Rect result = new Rect();
        result.width  = METRICS.GaugeSizeSmall;
        result.height = METRICS.GaugeSizeSmall;
        result.y = METRICS.GaugeInset + j * (METRICS.GaugeStride + METRICS.GaugeCaption);
        // Centers a block of gaugesAcross strides horizontally; each row steps down by one stride
        // plus the caption height.
        float left = (Screen.width - gaugesAcross * METRICS.GaugeStride - METRICS.GaugeInset) / 2.0f;	// Centered horizontally.
        result.x = left + i * (METRICS.GaugeStride);
        return result;
    }
    public static Rect r_Caption(int ij) {
        Rect result = r_Gauge(ij);
        // The caption sits directly under its gauge and keeps the gauge's x and width.
        result.y += result.height;
        result.height = METRICS.GaugeCaption;
        return result;
    }


    public static float AngleLowerLeft = 160;
}
