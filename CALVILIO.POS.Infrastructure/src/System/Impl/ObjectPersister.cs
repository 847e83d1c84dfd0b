using System.IO;
using System.Xml.Serialization;

namespace CALVILIO.POS.Infrastructure.System.Impl
{
    public abstract class ObjectPersister<T> : IObjectPersister<T> where T : new()
    {
        private readonly string filename;

        protected ObjectPersister(string filename)
        {
            this.filename = filename;
        }

        public string FileName { get { return filename; } }

        /// <summary>
        /// A missing file yields a new default T and writes nothing to disk.
        /// </summary>
        public virtual T Load()
        {
            if (!File.Exists(filename))
            {
                return new T();
            }
            
            using (var stream = File.OpenRead(filename))
            {
                var serializer = new XmlSerializer(typeof(T));
                return (T)serializer.Deserialize(stream);
            }
        }

        public virtual void Save(T settings)
        {
            // File.Create replaces any existing file.
            using (var stream = File.Create(filename))
            {
                var serializer = new XmlSerializer(typeof(T));
                serializer.Serialize(stream, settings);
            }
        }
    }
}
