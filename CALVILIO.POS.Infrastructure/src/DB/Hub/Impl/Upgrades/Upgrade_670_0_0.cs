/*
 * Brings older message data sets to a newer shape by adding columns and filling them from existing
 * values or from the database. Ticket and TicketLine gain a CashDiscountRate worked out from each
 * row's discount and total, and both gain nullable discount-authorizer columns. Customer gains
 * CountryCode and DocumentIdType, and documents linked to a customer gain CustomerCountryCode.
 * These values are looked up row by row through UnitOfWork.CurrentSession, so a session must be
 * open while ApplyTo runs.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub.Impl;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.Stack.Persistence;
using System.Data;
using System.Linq;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades
{
    public class Upgrade_670_0_0 : IUpgrade
    {
        public void ApplyTo(string messageType, DataSet data)
        {
            AddCashDiscountRateToTicket(data);
            AddNamedDiscountAuthorization(data);
            AddCountryCodeToCustomer(data);
        }

        private void AddCountryCodeToCustomer(DataSet data)
        {
            if (data.Tables.Contains("Customer"))
            {
                data.AddNotNullColumn("Customer", "CountryCode", "ES");
                data.AddNotNullColumn("Customer", "DocumentIdType", 3);
                data.Tables["Customer"].GetRows().Each(row =>
                {
                    // Both lookups use the row's own Id, so a customer already in the database
                    // keeps its stored values, and any other customer gets the helpers' fallbacks.
                    row["CountryCode"] = this.GetDefaultCountryCode(row.GetInt("Id"));
                    row["DocumentIdType"] = this.GetDefaultDocumentTypeId(row.GetInt("Id"));
                });
            }
            new[] { "DeliveryNote", "SalesOrder" }.Each(table =>
            {
                if (data.Tables.Contains(table) && data.Tables[table].Columns.Contains("CustomerId"))
                {
                    data.AddNotNullColumn(table, "CustomerCountryCode", "ES");
                    // Every DeliveryNote and SalesOrder row gets a code through GetInt, whereas
                    // the next group allows rows with no customer.
                    data.Tables[table].GetRows().Each(row => row["CustomerCountryCode"] = this.GetDefaultCountryCode(row.GetInt("CustomerId")));
                }
            });
            new[] { "Invoice", "Ticket", "Appointment" }.Each(table =>
            {
                if (data.Tables.Contains(table) && data.Tables[table].Columns.Contains("CustomerId"))
                {
                    data.AddNullColumn<string>(table, "CustomerCountryCode");
                    // Rows whose CustomerId is null are skipped and keep a null
                    // CustomerCountryCode, which is why this group uses a nullable column.
                    data.Tables[table].GetRows().Where(x => x.GetNullableInt("CustomerId").HasValue).Each(row => row["CustomerCountryCode"] = this.GetDefaultCountryCode(row.GetInt("CustomerId")));
                }
            });
        }

        private string GetDefaultCountryCode(int customerId)
        {
            // Returns the customer's stored CountryCode, or Customer.DEFAULT_COUNTRY_CODE when the
            // query gives null, as happens for a missing row or an empty column.
            return UnitOfWork.CurrentSession.CreateSQLQuery($"select CountryCode from Customer where Id = {customerId}").UniqueResult<string>() ?? Customer.DEFAULT_COUNTRY_CODE;
        }

        private int GetDefaultDocumentTypeId(int customerId)
        {
            // Same lookup for DocumentIdType, falling back to 3 when the query gives null.
            return UnitOfWork.CurrentSession.CreateSQLQuery($"select DocumentIdType from Customer where Id = {customerId}").UniqueResult<int?>() ?? 3;
        }

        private void AddCashDiscountRateToTicket(DataSet data)
        {
            if (data.Tables.Contains("Ticket") && data.Tables["Ticket"].Columns.Contains("Gross") && data.Tables["Ticket"].Columns.Contains("Net") && data.Tables["Ticket"].Columns.Contains("Type") && data.Tables["Ticket"].Columns.Contains("CashDiscount"))
            {
                data.AddNotNullColumn("Ticket", "CashDiscountRate", 0m);
                // Rows are read into an array once and then filtered twice: Type 0 uses Gross as
                // the total and Type 1 uses Net, and no other Type is touched here.
                var rows = data.Tables["Ticket"].GetRows().ToArray();
                rows.Where(row => row.GetInt("Type") == 0).Each(row => this.ApplyCashDiscountRate(row, x => x.GetDecimal("Gross")));
                rows.Where(row => row.GetInt("Type") == 1).Each(row => this.ApplyCashDiscountRate(row, x => x.GetDecimal("Net")));
            }
            if (data.Tables.Contains("TicketLine") && data.Tables["TicketLine"].Columns.Contains("TotalAmount") && data.Tables["TicketLine"].Columns.Contains("CashDiscount"))
            {
                data.AddNotNullColumn("TicketLine", "CashDiscountRate", 0m);
                data.Tables["TicketLine"].GetRows().Each(row => this.ApplyCashDiscountRate(row, x => x.GetDecimal("TotalAmount")));
            }
        }

        private void ApplyCashDiscountRate(DataRow row, global::System.Func<DataRow, decimal> getTotal)
        {
            // Rate is CashDiscount / (CashDiscount + total), rounded to 6 places, and 0 when that
            // sum is 0 so nothing is divided by zero. Example: CashDiscount 5 with total 95 gives
            // 5 / 100 = 0.05, and CashDiscount 1 with total 2 gives 0.333333.
            row["CashDiscountRate"] = row.GetDecimal("CashDiscount") + getTotal(row) == 0 ? 0 : global::System.Math.Round(row.GetDecimal("CashDiscount") / (row.GetDecimal("CashDiscount") + getTotal(row)), 6);
        }

        private void AddNamedDiscountAuthorization(DataSet data)
        {
            this.AddAuthorizationToTicket(data);
            this.AddAuthorizationToTicketLine(data);
        }

        private void AddAuthorizationToTicketLine(DataSet data)
        {
            if (data.Tables.Contains("TicketLine"))
            {
                data.AddNullColumn<int>("TicketLine", "DiscountAuthorizerId");
                data.AddNullColumn<string>("TicketLine", "DiscountAuthorizationCode");
            }
        }

        private void AddAuthorizationToTicket(DataSet data)
        {
            if (data.Tables.Contains("Ticket"))
            {
                data.AddNullColumn<int>("Ticket", "DiscountAuthorizerId");
                data.AddNullColumn<string>("Ticket", "DiscountAuthorizationCode");
            }
        }
    }
}
