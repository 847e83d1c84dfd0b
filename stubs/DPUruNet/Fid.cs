// Stands in for DPUruNet.Fid of the fingerprint reader SDK: a captured fingerprint image, made of
// views that each hold a grey-level raw image (one byte a pixel).

using System.Collections.Generic;

namespace DPUruNet
{
    public class Fid
    {
        public Fid(IEnumerable<Fiv> views)
        {
            Views = new List<Fiv>(views);
        }

        public List<Fiv> Views { get; }

        public class Fiv
        {
            public Fiv(byte[] rawImage, int width, int height)
            {
                RawImage = rawImage;
                Width = width;
                Height = height;
            }

            public byte[] RawImage { get; }

            public int Width { get; }

            public int Height { get; }
        }
    }
}
