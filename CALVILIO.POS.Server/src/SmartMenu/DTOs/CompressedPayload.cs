namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
	/// <summary>
	/// A body sent gzip-compressed: Data holds the compressed content as base64 text.
	/// </summary>
	public class CompressedPayload<T>
	{
		public CompressedPayload(T data)
		{
			Data = data;
		}

		public bool Compressed => true;

		public T Data { get; }
	}
}
