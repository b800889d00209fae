/*
 * Enumerates mouse buttons and modifier keys, each starting with UNDEFINED as its zero default.
 */
namespace DraveFen.DorveLia
{
    public enum MOUSE_BUTTONS
    {
        UNDEFINED,
        LEFT,
        MIDDLE,
        RIGHT,
        NONE
    }

    public enum MOD_KEYS
    {
        UNDEFINED,
        CONTROL,
        ALT,
        NONE,
        DISABLED
    }
}
