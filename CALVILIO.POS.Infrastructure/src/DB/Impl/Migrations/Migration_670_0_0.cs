/*
 * Schema migration that adds workplace language, a translation table, cash-discount rates,
 * discount-authorization fields, customer country codes and digital-menu options, and backfills
 * several of them. HasBeenApplied treats the migration as done once Workplace has DBLanguageCode,
 * the column Up creates first. Up then runs its private steps in a fixed sequence, each a direct
 * schema or update call on the same IDBContext.
 */
using System;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_670_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            // Only checks the column added by the first step of Up.
            return db.ExistsColumn("Workplace", "DBLanguageCode");
        }

        protected override void Up(IDBContext db)
        {
            AddLanguageCodeToWorkplace(db);
            AddTranslatableStringTable(db);
            AddCashDiscountRateToTicket(db);
            AddCustomNotesInDigitalMenu(db);
            AddNamedDiscountAuthorization(db);
            AddAskForTableCompanionsToSmartMenuOrderSettings(db);
            AddCountryCodeToCustomer(db);
            EnsureNoWorkplaceHasIdGreaterThan146(db);
            RenameDigitalMenuByWorkplaceSettingsColumns(db);
            UpdateDeliveryTimeOfTakeOut(db);
        }

        private void UpdateDeliveryTimeOfTakeOut(IDBContext db)
        {
            // Only rows whose delivery time is zero get the fixed value 600000000; rows with any
            // other value keep it.
            db.ExecuteNonQuery("update SmartMenuOrderSettings set TakeAwayDeliveryTime = 600000000 where TakeAwayDeliveryTime = 0");
            db.ExecuteNonQuery("update DeliveryArea set DeliveryTime = 600000000 where DeliveryTime = 0");
        }

        private void RenameDigitalMenuByWorkplaceSettingsColumns(IDBContext db)
        {
            db.RenameColumn("DigitalMenuByWorkplaceSettings", "WorkplaceId", "WorkplaceGlobalId");
            db.RenameColumn("DigitalMenuByWorkplaceSettings", "DigitalMenuId", "DigitalMenuGlobalId");
        }

        private void EnsureNoWorkplaceHasIdGreaterThan146(IDBContext db)
        {
            // SQL Server checks existing rows when a check constraint is added this way, so the
            // statement fails if any Workplace row already has an Id above 146.
            db.ExecuteNonQuery("alter table Workplace add constraint CK_WORKPLACE_ID check (Id <= 146)");
        }

        private void AddCountryCodeToCustomer(IDBContext db)
        {
            // The last argument is the default passed for the new non-null column, here 'ES' for
            // country and CustomerDocumentIdType.Other for document type.
            db.AddNotNullColumn("Customer", "CountryCode", "nvarchar(10)", "ES");
            db.AddNotNullColumn("Customer", "DocumentIdType", "int", CustomerDocumentIdType.Other);
            new[] { "DeliveryNote", "SalesOrder" }.Each(table =>
            {
                db.AddNotNullColumn(table, "CustomerCountryCode", "nvarchar(10)", "ES");
            });
            // In these tables the column stays nullable and gets 'ES' only where a customer is
            // linked, so rows without a customer keep null.
            new[] { "Invoice", "Ticket", "Appointment" }.Each(table =>
            {
                db.AddNullColumn(table, "CustomerCountryCode", "nvarchar(10)");
                // The table name comes from the fixed array above and is bracketed because
                // Appointment, Invoice and Ticket are built into the same statement.
                db.ExecuteNonQuery("update [" + table + "] set CustomerCountryCode = 'ES' where CustomerId is not null");
            });
        }

        private void AddAskForTableCompanionsToSmartMenuOrderSettings(IDBContext db)
        {
            db.AddNotNullColumn("SmartMenuOrderSettings", "AskForTableCompanions", "bit", false);
        }

        private void AddCashDiscountRateToTicket(IDBContext db)
        {
            db.AddNotNullColumn("Ticket", "CashDiscountRate", "decimal(12,6)", 0);
            // The rate is the discount's share of the pre-discount amount: Type 1 uses Net, e.g.
            // CashDiscount 10 and Net 90 give 10 / 100 = 0.1. IIF returns 0 when the sum is zero
            // to avoid dividing by zero.
            db.ExecuteNonQuery("update Ticket set CashDiscountRate = IIF(CashDiscount + Net = 0, 0, CashDiscount / (Net + CashDiscount)) where [Type] = 1");
            // Type 0 uses Gross instead of Net; tickets of any other type keep the rate 0 from the
            // column default.
            db.ExecuteNonQuery("update Ticket set CashDiscountRate = IIF(CashDiscount + Gross = 0, 0, CashDiscount / (Gross + CashDiscount)) where [Type] = 0");
            db.AddNotNullColumn("TicketLine", "CashDiscountRate", "decimal(12,6)", 0);
            // Lines use TotalAmount the same way, for every line regardless of ticket type.
            db.ExecuteNonQuery("update TicketLine set CashDiscountRate = IIF(CashDiscount + TotalAmount = 0, 0, CashDiscount / (TotalAmount + CashDiscount))");
        }

        private void AddNamedDiscountAuthorization(IDBContext db)
        {
            AddAuthorizationToNamedDiscount(db);
            AddAuthorizationToTicket(db);
            AddAuthorizationToTicketLine(db);
        }

        private void AddAuthorizationToTicketLine(IDBContext db)
        {
            db.AddNullColumn("TicketLine", "DiscountAuthorizerId", "int");
            db.AddNullColumn("TicketLine", "DiscountAuthorizationCode", "nvarchar(20)");
        }

        private void AddAuthorizationToTicket(IDBContext db)
        {
            db.AddNullColumn("Ticket", "DiscountAuthorizerId", "int");
            db.AddNullColumn("Ticket", "DiscountAuthorizationCode", "nvarchar(20)");
        }

        private void AddAuthorizationToNamedDiscount(IDBContext db)
        {
            db.AddNotNullColumn("NamedDiscount", "PrintAuthorizationDocument", "bit", false);
            db.AddNotNullColumn("NamedDiscount", "RequiresAuthorization", "bit", false);
            db.AddNotNullColumn("NamedDiscount", "RequiresAuthorizerAuthentication", "bit", false);
        }

        private void AddCustomNotesInDigitalMenu(IDBContext db)
        {
            RenameDigitalMenuItemExtraInfoToDigitalMenuItemTextualInfo(db);
            AddCustomNoteInDigitalMenuToProduct(db);
        }

        private void AddCustomNoteInDigitalMenuToProduct(IDBContext db)
        {
            db.AddNullColumn("Product", "AllowCustomNoteInDigitalMenu", "bit");
            // Only products of Type 'P' get 0; products of other types keep null in this nullable
            // column.
            db.ExecuteNonQuery("update Product set AllowCustomNoteInDigitalMenu = 0 where [Type] = 'P'");
        }

        private void RenameDigitalMenuItemExtraInfoToDigitalMenuItemTextualInfo(IDBContext db)
        {
            db.RenameTable("DigitalMenuItemExtraInfo", "DigitalMenuItemTextualInfo");
        }

        private void AddTranslatableStringTable(IDBContext db)
        {
            // The composite key allows one translation per Key and LanguageCode pair.
            db.ExecuteNonQuery("create table TranslatableString([Key] nvarchar(250), LanguageCode nvarchar(100), Translation nvarchar(MAX), primary key([Key], LanguageCode))");
        }

        private void AddLanguageCodeToWorkplace(IDBContext db)
        {
            db.AddNotNullColumn("Workplace", "DBLanguageCode", "nvarchar(100)", "");
        }
    }

}
