/*
 * Stores a tax rate alongside each of Ticket's ten tax slots, adds a mailing opt-in to customers,
 * and creates the Emailing and EmailDelivery tables. Emailing is created first because
 * EmailDelivery's foreign key refers to it. HasBeenApplied checks for Ticket.Tax1Rate, the first
 * column added.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_2_5_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("Ticket", "Tax1Rate");
        }

        protected override void Up(IDBContext db)
        {
            AddTaxRateColumnsToTicketTable(db);
            AddSendMailingColumnToCustomerTable(db);
            AddEmailingTable(db);
            AddEmailDeliveryTable(db);
        }

        private static void AddEmailingTable(IDBContext db)
        {
            db.ExecuteNonQuery(
@"
CREATE TABLE [Emailing](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Subject] [nvarchar](255) NULL,
	[HeaderImage] [varbinary](max) NULL,
	[Content] [text] NULL,
	[FooterImage] [varbinary](max) NULL,
	[StartDate] [datetime] NULL,
	[EndDate] [datetime] NULL,
	[State] [int] NOT NULL,
PRIMARY KEY([Id] ASC))");
        }

        /// <summary>
        /// A delivery is keyed by its emailing and an EmailIndex rather than by customer, so one
        /// emailing can hold several rows for the same CustomerId. The customer's fiscal name and
        /// email are held in the delivery row's own columns.
        /// </summary>
        private static void AddEmailDeliveryTable(IDBContext db)
        {
            db.ExecuteNonQuery(
@"
CREATE TABLE [EmailDelivery](
	[EmailingId] [int] NOT NULL,
	[CustomerId] [int] NOT NULL,
	[CustomerFiscalName] [nvarchar](255) NOT NULL,
	[CustomerEmail] [nvarchar](255) NOT NULL,
	[SendDate] [datetime] NULL,
	[Result] [int] NOT NULL,
	[ErrorMessage] [nvarchar](255) NULL,
	[EmailIndex] [int] NOT NULL,
PRIMARY KEY ([EmailingId] ASC, [EmailIndex] ASC))");

            db.AddForeignKey("FK_Emails_EmailingId_Emailing", "EmailDelivery", "EmailingId", "Emailing");
        }

        private static void AddSendMailingColumnToCustomerTable(IDBContext db)
        {
            // Existing customers start with SendMailing set to 0.
            db.AddNotNullColumn("Customer", "SendMailing", "bit", 0);
        }

        private static void AddTaxRateColumnsToTicketTable(IDBContext db)
        {
            db.AddNotNullColumn("Ticket", "Tax1Rate", "decimal(12,3)", decimal.Zero);
            db.AddNotNullColumn("Ticket", "Tax2Rate", "decimal(12,3)", decimal.Zero);
            db.AddNotNullColumn("Ticket", "Tax3Rate", "decimal(12,3)", decimal.Zero);
            db.AddNotNullColumn("Ticket", "Tax4Rate", "decimal(12,3)", decimal.Zero);
            db.AddNotNullColumn("Ticket", "Tax5Rate", "decimal(12,3)", decimal.Zero);
            db.AddNotNullColumn("Ticket", "Tax6Rate", "decimal(12,3)", decimal.Zero);
            db.AddNotNullColumn("Ticket", "Tax7Rate", "decimal(12,3)", decimal.Zero);
            db.AddNotNullColumn("Ticket", "Tax8Rate", "decimal(12,3)", decimal.Zero);
            db.AddNotNullColumn("Ticket", "Tax9Rate", "decimal(12,3)", decimal.Zero);
            db.AddNotNullColumn("Ticket", "Tax10Rate", "decimal(12,3)", decimal.Zero);
            
            // Each rate is the slot's tax divided by its gross, rounded to two decimals, with 0
            // where the gross is 0 to avoid dividing by zero. For example, Tax 21 with Gross 100
            // gives 0.21, and Tax 10 with Gross 121 gives 0.0826, rounded to 0.08. The
            // decimal(12,3) columns could hold a third decimal, but this backfill never sets one.
            db.ExecuteNonQuery(
@"
update Ticket
set 
	Tax1Rate = case Tax1Gross when 0 then 0 else round(Tax1Tax/Tax1Gross, 2) end,
	Tax2Rate = case Tax2Gross when 0 then 0 else round(Tax2Tax/Tax2Gross, 2) end,
	Tax3Rate = case Tax3Gross when 0 then 0 else round(Tax3Tax/Tax3Gross, 2) end,
	Tax4Rate = case Tax4Gross when 0 then 0 else round(Tax4Tax/Tax4Gross, 2) end,
	Tax5Rate = case Tax5Gross when 0 then 0 else round(Tax5Tax/Tax5Gross, 2) end,
	Tax6Rate = case Tax6Gross when 0 then 0 else round(Tax6Tax/Tax6Gross, 2) end,
	Tax7Rate = case Tax7Gross when 0 then 0 else round(Tax7Tax/Tax7Gross, 2) end,
	Tax8Rate = case Tax8Gross when 0 then 0 else round(Tax8Tax/Tax8Gross, 2) end,
	Tax9Rate = case Tax9Gross when 0 then 0 else round(Tax9Tax/Tax9Gross, 2) end,
	Tax10Rate = case Tax10Gross when 0 then 0 else round(Tax10Tax/Tax10Gross, 2) end
");
        }
    }
}
