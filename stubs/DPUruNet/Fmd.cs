// Stands in for DPUruNet.Fmd of the fingerprint reader SDK: the features of a fingerprint, as the
// bytes that the program stores and sends.

namespace DPUruNet
{
    public class Fmd
    {
        public Fmd(byte[] bytes, int format, string version)
        {
            Bytes = bytes;
            Format = format;
            Version = version;
        }

        public byte[] Bytes { get; }

        public int Format { get; }

        public string Version { get; }
    }
}
