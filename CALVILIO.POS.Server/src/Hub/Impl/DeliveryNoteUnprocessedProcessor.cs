/*
 * Reverses processing of an uploaded delivery note. The note is found by the Serie and Number of
 * the single uploaded row, UndoProcess is called on it, and it is saved in the current
 * unit-of-work session.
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
    public class DeliveryNoteUnprocessedProcessor : UploadMessageProcessor
    {
        private readonly IDeliveryNoteRepository repository;

        public DeliveryNoteUnprocessedProcessor(IDBTranslator dbTranslator, IDeliveryNoteRepository repository) : base(dbTranslator)
        {
            this.repository = repository;
        }

        public override bool CanProcess(string type)
        {
            return type == "DeliveryNote_Unprocessed";
        }

        protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
        {
            var table = data.Tables["DeliveryNote"];
            Check.Ensure(table.GetRows().Count() == 1);

            // Unlike the processed handler, only the key columns are read here and no date is
            // taken from the row.
            var deliveryNote = repository.FindBySerialNumber(table.Rows[0].GetString("Serie"), table.Rows[0].GetInt("Number"));

            deliveryNote.UndoProcess();

            UnitOfWork.CurrentSession.Save(deliveryNote);
        }
    }
}
