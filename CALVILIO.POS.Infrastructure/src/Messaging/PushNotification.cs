/*
 * Immutable holder of a push notification's title, body text and base64-encoded image, each fixed
 * at construction and exposed through read-only properties.
 */
namespace CALVILIO.POS.Infrastructure.Messaging;

public class PushNotification
{
    private readonly string title;
    private readonly string text;
    private readonly string imageBase64;

    public PushNotification(string title, string text, string imageBase64)
    {
        this.title = title;
        this.text = text;
        this.imageBase64 = imageBase64;
    }

    public string Title => title;
    public string Text => text;
    public string ImageBase64 => imageBase64;
}
