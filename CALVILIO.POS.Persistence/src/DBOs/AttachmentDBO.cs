/*
 * Holds one file attached to a key of type T, with the file's name and raw bytes. These are set
 * only by the three-argument constructor and then exposed read-only.
 */
namespace CALVILIO.POS.Persistence.DBOs
{
	public class AttachmentDBO<T> : Common.Entity<AttachmentDBO<T>>
	{
		private readonly T key;
		private readonly string fileName;
		private readonly byte[] binaryData;

		/// <summary>
		/// Leaves key, name and bytes at their defaults, which is null for reference types.
		/// </summary>
		public AttachmentDBO() { }

		public AttachmentDBO(T key, string fileName, byte[] binaryData)
		{
			this.key = key;
			this.fileName = fileName;
			this.binaryData = binaryData;
		}

		public T Key
		{
			get { return key; }
		}

		public string FileName
		{
			get { return fileName; }
		}

		public byte[] BinaryData
		{
			get { return binaryData; }
		}

		public override string ToString()
		{
			return string.Format("Archivo adjunto/{0}: {1} adjuntado a {2}", Id, fileName, key);
		}
	}
}
