/*
 * Holds the predefined note entries and an abstract preview. Each subclass fixes Type to a
 * constant string. One subclass is ESC/POS text with a column count; the other is an array of
 * base64 images.
 */
namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
    public class PredefinedNoteSMDTO
    {
        public int Id { get; set; }

        public string Text { get; set; }
    }

    public abstract class PreviewSMDTO
    {
        /// <summary>
        /// Read-only and computed in each subclass, so deserialization cannot set it.
        /// </summary>
        public abstract string Type { get; }
    }

    public class EscPosPreviewSMDTO : PreviewSMDTO
    {
        public override string Type => "EscPos";

        public int NumberOfColumns { get; set; }

        public string Data { get; set; }
    }

    public class ImagePreviewSMDTO : PreviewSMDTO
    {
        public override string Type => "Image";

        public string[] Base64Images { get; set; }
    }
}
