/*
 * Stores an uploaded completed training session. It inserts the single session row, then stamps
 * the new session id on every payment and document row and inserts those rows. Finally it loads
 * the session through the repository and deletes the activity recorded for its POS. The message's
 * rows are changed in place before they are inserted.
 */
using System.Data;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Server.Hub.Impl
{
	public class TrainingSessionCompletedProcessor : UploadMessageProcessor
	{
		private readonly ITrainingSessionDAO dao;
		private readonly ITrainingSessionRepository repository;

		public TrainingSessionCompletedProcessor(IDBTranslator dbTranslator, ITrainingSessionDAO dao, ITrainingSessionRepository repository)
			: base(dbTranslator)
		{
			this.dao = dao;
			this.repository = repository;
		}

		public override bool CanProcess(string type)
		{
			return type == "TrainingSession_Completed";
		}

		protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
		{
			// The session is inserted first because its generated id is stamped on the payment and
			// document rows.
			int sessionId = InsertTrainingSession(dbWriter, data);
			InsertTrainingPayment(dbWriter, data, sessionId);
			InsertTrainingDocument(dbWriter, data, sessionId);

			// The session is reloaded so the activity of its POS can be removed once the completed
			// session is stored.
			var session = repository.FindById(sessionId);
			dao.DeleteActivity(session.Pos);
		}

		private int InsertTrainingSession(IDBWriter dbWriter, DataSet data)
		{
			DataTable table = data.Tables["TrainingSession"];
			// Exactly one training session per message.
			Check.Ensure(table.Rows.Count == 1);
			// The id generated for the inserted row is returned and becomes the foreign key on the
			// payment and document rows.
			return new SqlOperations(table, false).InsertAndGetId<int>(dbWriter, table.Rows[0]);
		}

		private void InsertTrainingPayment(IDBWriter dbWriter, DataSet data, int sessionId)
		{
			DataTable table = data.Tables["TrainingPayment"];
			// Each payment row's TrainingSessionId is overwritten with the new id, replacing the
			// value sent in the message; an empty table inserts nothing.
			table.GetRows().Each(row => row["TrainingSessionId"] = sessionId);
			SqlOperations operations = new SqlOperations(table, false);
			table.GetRows().Each(row => operations.Insert(dbWriter, row));
		}

		private void InsertTrainingDocument(IDBWriter dbWriter, DataSet data, int sessionId)
		{
			DataTable table = data.Tables["TrainingDocument"];
			// Document rows get the same stamping, then are inserted one at a time through one
			// SqlOperations built from the table.
			table.GetRows().Each(row => row["TrainingSessionId"] = sessionId);
			SqlOperations operations = new SqlOperations(table, false);
			table.GetRows().Each(row => operations.Insert(dbWriter, row));
		}
	}
}
