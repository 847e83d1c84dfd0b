/*
 * Queue that never holds anything: Enqueue and Dequeue do nothing, Peek returns the empty Maybe
 * and GetLength returns zero.
 */
using CALVILIO.POS.Bus.Hub.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl
{
	public class NullUploadDataQueue : IUploadDataQueue
	{
		public Maybe<UploadMessageDTO> Peek()
		{
			return Maybe<UploadMessageDTO>.Empty;
		}

		public void Dequeue(long id)
		{
		}

		public void Enqueue(string type, string xmlContent)
		{
		}

		public int GetLength()
		{
			return 0;
		}
	}
}
