/*
 * Marks an uploaded delivery note as processed through the domain model rather than raw SQL. The
 * note is loaded from the repository by Serie and Number, and its Process method receives the
 * uploaded ProcessedDate. The changed note is then saved in the current unit-of-work session.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.Stack.Persistence;
using System.Data;
using System.Linq;

namespace CALVILIO.POS.Server.Hub.Impl
{
    public class DeliveryNoteProcessedProcessor : UploadMessageProcessor
    {
        private readonly IDeliveryNoteRepository repository;

        public DeliveryNoteProcessedProcessor(IDBTranslator dbTranslator, IDeliveryNoteRepository repository) : base(dbTranslator)
        {
            this.repository = repository;
        }

        public override bool CanProcess(string type)
        {
            return type == "DeliveryNote_Processed";
        }

        protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
        {
            var table = data.Tables["DeliveryNote"];
            // Exactly one row is required, so the lookup and the date below can read Rows[0].
            Check.Ensure(table.GetRows().Count() == 1);

            var deliveryNote = repository.FindBySerialNumber(table.Rows[0].GetString("Serie"), table.Rows[0].GetInt("Number"));
            var processedDate = table.Rows[0].GetDate("ProcessedDate");

            deliveryNote.Process(processedDate);

            UnitOfWork.CurrentSession.Save(deliveryNote);
        }
    }
}
