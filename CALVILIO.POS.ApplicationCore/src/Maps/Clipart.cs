/*
 * Immutable pairing of a name with an image. Size reads through to the image, so a null image
 * makes Size throw.
 */
using System.Drawing;

namespace CALVILIO.POS.ApplicationCore.Maps {
    public class Clipart {
        private readonly string name;
        private readonly Image image;

        public Clipart(string name, Image image) {
            this.name = name;
            this.image = image;
        }

        public string Name {
            get { return name; }
        }

        public Image Image {
            get { return image; }
        }

        public Size Size {
            get { return image.Size; }
        }
    }
}
