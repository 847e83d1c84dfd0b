/*
 * Handles a "CashTransaction_Registered" message whose CashTransaction table must hold exactly one
 * row. That row is inserted to get its new int Id. The transaction is then loaded back through the
 * repository by that Id and raised as a HubCashTransactionRegisteredEvent, so handlers get the
 * stored entity rather than the raw row.
 */
using System.Data;

using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Server.Hub.Impl;

public class CashTransactionRegisteredProcessor : UploadMessageProcessor
{
    private readonly ICashTransactionRepository repository;

    public CashTransactionRegisteredProcessor(IDBTranslator dbTranslator, ICashTransactionRepository repository) : base(dbTranslator)
    {
        this.repository = repository;
    }

    public override bool CanProcess(string type)
    {
        return type == "CashTransaction_Registered";
    }

    protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
    {
        var table = data.Tables["CashTransaction"]!;

        // Guards the single-row assumption, because only Rows[0] is inserted and raised below.
        Check.Ensure(table.GetRows().Count() == 1);

        var id = new SqlOperations(table, false).InsertAndGetId<int>(dbWriter, table.Rows[0]);

        DomainEvents.Raise(new HubCashTransactionRegisteredEvent(this.repository.FindById(id)));
    }
}
