/*
 * Abstracts writing text to the clipboard, so callers need not touch it directly.
 */
namespace CALVILIO.Windows.Forms;

public interface IClipboardProvider {
    void SetText(string text);
}
