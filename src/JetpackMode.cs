/*
 * The play mode picked in the main menu; the values follow the menu's rows, and row 0, the title,
 * is no mode.
 */
public enum JetpackMode
{
    None,
    Jetpack,
    Jumpjet,
    FPJump,
}
