// Stands in for DPUruNet.ReaderCollection of the fingerprint reader SDK: the readers plugged into
// the machine. None is plugged in here unless a caller attaches one (a test, with the captures it
// gives that reader).

using System.Collections;
using System.Collections.Generic;

namespace DPUruNet
{
    public class ReaderCollection : IEnumerable<Reader>
    {
        private static readonly List<Reader> plugged = new List<Reader>();

        private readonly List<Reader> readers;

        private ReaderCollection(List<Reader> readers)
        {
            this.readers = readers;
        }

        public static ReaderCollection GetReaders()
        {
            lock (plugged)
            {
                return new ReaderCollection(new List<Reader>(plugged));
            }
        }

        /// <summary>Plugs a reader in.</summary>
        public static void Attach(Reader reader)
        {
            lock (plugged)
            {
                plugged.Add(reader);
            }
        }

        /// <summary>Unplugs a reader.</summary>
        public static void Detach(Reader reader)
        {
            lock (plugged)
            {
                plugged.Remove(reader);
            }
        }

        public IEnumerator<Reader> GetEnumerator() => readers.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
