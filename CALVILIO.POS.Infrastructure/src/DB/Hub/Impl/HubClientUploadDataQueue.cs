/*
 * Keeps outgoing upload messages as a queue ordered by Id in the UploadMessage table, using the
 * current unit-of-work session. Enqueue stamps each message with the time truncated to seconds and
 * the application version. Peek reads the lowest-Id row without removing it, and the message
 * leaves the table only through a separate Dequeue call with that Id.
 */
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.Hub.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl
{
	public class HubClientUploadDataQueue : IUploadDataQueue
	{
		private readonly ISystemEnvironment environment;

		public HubClientUploadDataQueue(ISystemEnvironment environment)
		{
			this.environment = environment;
		}

		public Maybe<UploadMessageDTO> Peek()
		{
			return UnitOfWork.CurrentSession.Query<UploadMessageDTO>().OrderBy(x => x.Id).FirstOrDefault();
		}

		public void Dequeue(long id)
		{
			UnitOfWork.CurrentSession.CreateSQLQuery("delete from UploadMessage where Id = :id")
				.SetParameter("id", id)
				.ExecuteUpdate();
		}

		public int GetLength()
		{
			return UnitOfWork.CurrentSession.CreateSQLQuery("select count(id) from UploadMessage").UniqueResult<int>();
		}
		
		public void Enqueue(string type, string xmlContent)
		{
			var message = new UploadMessageDTO
			{
				Date = SystemTime.NowTruncToSeconds(),
				Type = type,
				XmlContent = xmlContent,
				Version = environment.ApplicationVersion
			};
			
			UnitOfWork.CurrentSession.Save(message);
			// Flush pushes the insert to the database now rather than leaving it pending in the
			// session.
			UnitOfWork.CurrentSession.Flush();
		}
	}
}
