using System.Drawing;

namespace CALVILIO.UI.SkinnableControls
{
    /// <summary>
    /// A skin as offered for choice: its name and a picture of how it looks.
    /// </summary>
    public class SkinInfo
    {
        public SkinInfo(string name, Image preview)
        {
            Name = name;
            Preview = preview;
        }

        public string Name { get; }

        public Image Preview { get; }

        /// <summary>
        /// List controls show the skin by its name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
