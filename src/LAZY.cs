/*
 * Holds UI textures that load from Resources the first time each property is read and are cached
 * in static fields after that. The same texture is then shared by every caller.
 */
using UnityEngine;

/* "Lazy Textures" class: returns textures that are created only when called 
 * for the first time so that unnecessary ones are not loaded at runtime.
 */

public class LAZY {
	/// <summary>
	/// Backing caches, null until the matching property is first read.
	/// </summary>
	private static Texture2D _t2d_mi_tutorial1;

    private static Texture2D _t2d_onelife;

    private static Texture2D _t2d_white32x32;

    private static Texture2D _t2d_white32x32_vertical_gradient;

    private static Texture2D _t2d_pause_icon;

    private static Texture2D _t2d_back_arrow;

    private static Texture2D _t2d_star5_white;

    private static Texture2D _t2d_star5_clear;



    public static Texture2D t2d_mi_tutorial1 {
        get {
            // Both tests use UnityEngine.Object null semantics, which also count a destroyed or
            // unloaded texture as null, so the property loads it again instead of returning a dead
            // reference. If the asset is missing, Load returns null and every read tries again.
            if(_t2d_mi_tutorial1 == null || ! _t2d_mi_tutorial1) { _t2d_mi_tutorial1 = Resources.Load<Texture2D>("Textures/mainmenu_icons/mainmenu_icon_tutorial"); }
            return _t2d_mi_tutorial1;
        }
    }
    public static Texture2D t2d_onelife {
    	get {
    		// Works the same way as the tutorial icon: loads once, and loads again if the cached
    		// texture was destroyed.
    		if(_t2d_onelife == null || ! _t2d_onelife) { _t2d_onelife = Resources.Load<Texture2D>("Textures/onelife"); }
    		return _t2d_onelife;
    	}
    }
    public static Texture2D t2d_white32x32 {
    	get {
    		// Plain white square, usually tinted through GUI.color to fill rectangles in any
    		// color.
    		if(_t2d_white32x32 == null || ! _t2d_white32x32) { _t2d_white32x32 = Resources.Load<Texture2D>("Textures/white32x32"); }
    		return _t2d_white32x32;
    	}
    }
    public static Texture2D t2d_white32x32_vertical_gradient {
        get {
            if(_t2d_white32x32_vertical_gradient == null || ! _t2d_white32x32_vertical_gradient) { _t2d_white32x32_vertical_gradient = Resources.Load<Texture2D>("Textures/white32x32_vertical_gradient"); }
            return _t2d_white32x32_vertical_gradient;
        }
    }
    public static Texture2D t2d_pause_icon {
        get {
            // The pause icon and back arrow come from the uibuttons folder and the stars from
            // uistuff; each path must match an asset under a Resources folder or the property
            // returns null.
            if(_t2d_pause_icon == null || ! _t2d_pause_icon) { _t2d_pause_icon = Resources.Load<Texture2D>("Textures/uibuttons/20140317_pause_icon"); }
            return _t2d_pause_icon;
        }
    }
    public static Texture2D t2d_back_arrow {
        get {
            if(_t2d_back_arrow == null || ! _t2d_back_arrow) { _t2d_back_arrow = Resources.Load<Texture2D>("Textures/uibuttons/20141107_back_arrow"); }
            return _t2d_back_arrow;
        }
    }
    public static Texture2D t2d_star5_white {
        get {
            if(_t2d_star5_white == null || ! _t2d_star5_white) { _t2d_star5_white = Resources.Load<Texture2D>("Textures/uistuff/star5_white"); }
            return _t2d_star5_white;
        }
    }
    public static Texture2D t2d_star5_clear {
        get {
            // The white and clear star textures are cached separately, so reading one never loads
            // the other.
            if(_t2d_star5_clear == null || ! _t2d_star5_clear) { _t2d_star5_clear = Resources.Load<Texture2D>("Textures/uistuff/star5_clear"); }
            return _t2d_star5_clear;
        }
    }
}
