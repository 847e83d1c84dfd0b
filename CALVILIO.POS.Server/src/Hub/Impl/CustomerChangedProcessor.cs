/*
 * Handles a "Customer_Changed" message carrying exactly one Customer row and optional
 * CustomerDeliveryAddress and CustomerOffer tables. An existing customer is updated but keeps its
 * stored ValidForAllPosGroups flag. A new customer is inserted with the workplace defaults for new
 * POS customers and linked to each of the workplace's valid POS groups. When a child table is
 * present, all of the customer's stored rows of that kind are deleted and replaced by the incoming
 * rows; when it is absent, they are left as they are.
 */
using System.Data;

using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Server.Hub.Impl;

public class CustomerChangedProcessor : UploadMessageProcessor
{
    public CustomerChangedProcessor(IDBTranslator dbTranslator) : base(dbTranslator)
    { }

    public override bool CanProcess(string type)
    {
        return type == "Customer_Changed";
    }

    protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
    {
        var customerTable = data.Tables["Customer"]!;
        Check.Ensure(customerTable.GetRows().Count() == 1, "Sólo puede llegar un Customer");

        var customerOperations = new SqlOperations(customerTable, true);

        if (customerOperations.Exists(dbWriter, customerTable.Rows[0]))
        {
            // Runs before Update, so the row carries the database value and Update writes back the
            // stored flag instead of the one sent in the message.
            EnsureValidForAllPosGroupsIsNotOverwritten(dbWriter, customerTable);
            customerOperations.Update(dbWriter, customerTable.Rows[0]);
        }
        else
        {
            // Set before Insert, so a new customer takes the workplace default rather than the
            // value sent.
            customerTable.Rows[0]["ValidForAllPosGroups"] = workplace.NewPosCustomerValidForAllPosGroups;

            customerOperations.Insert(dbWriter, customerTable.Rows[0]);

            foreach (var posGroup in workplace.NewPosCustomerValidPosGroups)
            {
                dbWriter.ExecuteNonQuery(@"insert into CustomerPosGroups(CustomerId, PosGroupId) values({0},{1})".F(customerTable.Rows[0].GetInt("Id"), posGroup.Id));
            }
        }

        // A present but empty table still deletes every stored address of the customer.
        if (data.Tables.Contains("CustomerDeliveryAddress"))
        {
            var idParameter = customerTable.GetRows().Single().GetInt("Id");
            var statement = @"delete from CustomerDeliveryAddress where CustomerId = {0}".F(idParameter);

            dbWriter.ExecuteNonQuery(statement);

            var addressTable = data.Tables["CustomerDeliveryAddress"]!;
            var addressOperations = new SqlOperations(addressTable);

            addressTable.GetRows().Each(x => addressOperations.Insert(dbWriter, x));
        }

        if (data.Tables.Contains("CustomerOffer"))
        {
            var idParameter = customerTable.GetRows().Single().GetInt("Id");
            var statement = @"delete from CustomerOffer where CustomerId = {0}".F(idParameter);

            dbWriter.ExecuteNonQuery(statement);

            var offerTable = data.Tables["CustomerOffer"]!;
            var offerOperations = new SqlOperations(offerTable);

            offerTable.GetRows().Each(x => offerOperations.Insert(dbWriter, x));
        }
    }

    private static void EnsureValidForAllPosGroupsIsNotOverwritten(IDBWriter dbWriter, DataTable customerTable)
    {
        var result = dbWriter.ExecuteScalar(@"select ValidForAllPosGroups from Customer where Id = {0}".F(customerTable.Rows[0].GetInt("Id")));
        customerTable.Rows[0]["ValidForAllPosGroups"] = result;
    }
}
