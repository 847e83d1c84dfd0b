/*
 * Applies three changes, each only when its table exists: a false StartTakeOutOrderOnOpenTicket
 * flag on Ticket, a split of close-out cash amounts into a new per-method balance table, and empty
 * strings in place of null customer text fields. The close-out step first renames the three amount
 * columns with a Cash prefix. It then copies each close-out's amounts into one PosCloseOutBalance
 * row under method id 1.
 */
namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades;

using global::System.Data;
using Extensions;
using CALVILIO.Common.Extensions;

public class Upgrade_600_0_0 : IUpgrade
{
    public void ApplyTo(string messageType, DataSet data)
    {
        AddStartTakeOutOrderOnOpenTicketToTicket(data);
        AddCashPosCloseOutBalance(data);
        EnsureCustomerHasNotNullColumns(data);
    }

    private void EnsureCustomerHasNotNullColumns(DataSet data)
    {
        if (data.Tables.Contains("Customer"))
        {
            new[]
                {
                    "BusinessName",
                    "Cif",
                    "Telephone",
                    "Email",
                    "ContactPerson",
                    "CardNumber",
                    "Street",
                    "City",
                    "Region",
                    "ZipCode"
                }.Each(column =>
                                                                                                {
                                                                                                    // Each listed column must exist in Customer; a null
                                                                                                    // or DBNull value becomes string.Empty and any other
                                                                                                    // value is written back as it was.
                                                                                                    data.GetRows("Customer").Each(row => row[column] = row[column] == null || row[column] == global::System.DBNull.Value ? string.Empty : row[column]);
    });
        }
    }

    private void AddCashPosCloseOutBalance(DataSet data)
    {
        if (data.Tables.Contains("PosCloseOut"))
        {
            // The renames must come first because the loop below reads the Cash-prefixed names.
            data.RenameColumn("PosCloseOut", "InitialAmount", "CashInitialAmount");
            data.RenameColumn("PosCloseOut", "ExpectedEndAmount", "CashExpectedEndAmount");
            data.RenameColumn("PosCloseOut", "ActualEndAmount", "CashActualEndAmount");

            // The balance table has no primary key, so nothing here stops two rows for the same
            // close-out and method.
            var balanceTable = new DataTable("PosCloseOutBalance");
            balanceTable.Columns.AddRange(
                    new[]
                    {
                        new DataColumn("PosCloseOutId", typeof (int)),
                        new DataColumn("MethodId", typeof (int)),
                        new DataColumn("InitialAmount", typeof (decimal)),
                        new DataColumn("ExpectedEndAmount", typeof (decimal)),
                        new DataColumn("ActualEndAmount", typeof (decimal)),
                    });

            data.Tables["PosCloseOut"].GetRows().Each(closeOut =>
            {
                var id = closeOut.GetInt("Id");
                var initial = closeOut.GetDecimal("CashInitialAmount");
                var expected = closeOut.GetDecimal("CashExpectedEndAmount");
                var actual = closeOut.GetDecimal("CashActualEndAmount");

                // For example, a close-out with Id 7 and cash amounts 100, 250 and 245 yields the
                // row 7, 1, 100, 250, 245.
                balanceTable.Rows.Add(new object[]
                                          {
                                              id,
                                              1,
                                              initial,
                                              expected,
                                              actual
                                          });
            });

            data.Tables.Add(balanceTable);
        }
    }

    private void AddStartTakeOutOrderOnOpenTicketToTicket(DataSet data)
    {
        if (data.Tables.Contains("Ticket"))
        {
            data.AddNotNullColumn("Ticket", "StartTakeOutOrderOnOpenTicket", false);
        }
    }
}
