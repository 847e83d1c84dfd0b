/*
 * Character constants matching KeyPress characters, for use with single-character key filters.
 */
namespace CALVILIO.Windows.Forms;

public static class KeyChar {
    public const char Enter = '\r';
    public const char Escape = '\u001b';
    public const char Tab = '\t';
}
