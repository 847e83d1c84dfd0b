/*
 * Moves the per-workplace Scan and Pay payment columns into a new SmartMenuOrderSettings table and
 * links each workplace to it through settings ids. It also adds sales order status columns and
 * makes a product availability flag non-null. Up must create the settings tables before
 * AddSmartMenuSettingsToWorkplace copies the old Workplace values into them, and that step reads
 * the old columns before it removes them. GetWorkplacesScanAndPaySettings collects the rows into a
 * private holder class, and each holder becomes one inserted settings row, named from the Scan and
 * Pay description and the workplace name.
 */
using System;
using System.Collections.Generic;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Delivery;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_540_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            // The marker is the SmartMenuOrderSettings table, which Up creates first.
            return db.ExistsTable("SmartMenuOrderSettings");
        }

        protected override void Up(IDBContext db)
        {
            AddSmartMenuSettings(db);
            AddSmartMenuSettingsToWorkplace(db);
            AddSuspendedSmartMenuOrderType(db);
            AddSalesOrderStatus(db);
            AddHasRestrictedAvailabilityToMenu(db);
        }

        private void AddSuspendedSmartMenuOrderType(IDBContext db)
        {
            // The single column, type, is the primary key, so each order type value can be listed
            // at most once.
            db.ExecuteNonQuery(@"create table SuspendedSmartMenuOrderType(type int primary key)");
        }

        private void AddHasRestrictedAvailabilityToMenu(IDBContext db)
        {
            // Nulls are set to 0 first, because changing the column to not null fails while any
            // row still holds null.
            db.ExecuteNonQuery("update Product set HasRestrictedAvailability = 0 where HasRestrictedAvailability is null");
            db.AlterColumnType("Product", "HasRestrictedAvailability", "bit not null");
        }

        private void AddSmartMenuSettingsToWorkplace(IDBContext db)
        {
            // Each workplace with Scan and Pay enabled gets one settings row of Type '0'. Single
            // quotes are doubled so the names stay valid inside the SQL literal. For example, a
            // workplace named O'Neil yields the literal 'X O''Neil', which is stored as X O'Neil,
            // where X is the type description.
            GetWorkplacesScanAndPaySettings(db).Each(settings =>
            {
                db.ExecuteNonQuery(@"
insert into SmartMenuOrderSettings([Type], [Name], [PaymentMethodId], [PosId], [UserId], [DownloadInvoiceTemplateId]) 
values ('0', '{0} {1}', {2}, {3}, {4}, {5})".F(
                    SmartMenuOrderSettingsType.ScanAndPay.GetDescription().Replace("'", "''"), (settings.WorkplaceName ?? string.Empty).Replace("'", "''"), 
                    settings.MethodId, settings.PosId, settings.UserId, settings.TemplateId));
            });

            // The old columns are dropped only after their values have been copied above; dropping
            // them earlier would lose that data.
            db.RemoveColumn("Workplace", "SmartMenuPaymentEnabled");
            db.RemoveColumn("Workplace", "SmartMenuPaymentMethodId");
            db.RemoveColumn("Workplace", "SmartMenuPaymentPosId");
            db.RemoveColumn("Workplace", "SmartMenuPaymentUserId");
            db.RemoveColumn("Workplace", "SmartMenuDownloadInvoiceTemplateId");

            db.AddNullColumn("Workplace", "ScanAndPaySettingsId", "int");
            db.AddNullColumn("Workplace", "DeliverySettingsId", "int");
            db.AddNullColumn("Workplace", "TakeAwaySettingsId", "int");

            db.AddForeignKey("FK_Workplace_ScanAndPaySettingsId_SmartMenuOrderSettings", "Workplace", "ScanAndPaySettingsId", "SmartMenuOrderSettings");
            db.AddForeignKey("FK_Workplace_DeliverySettingsId_SmartMenuOrderSettings", "Workplace", "DeliverySettingsId", "SmartMenuOrderSettings");
            db.AddForeignKey("FK_Workplace_TakeAwaySettingsId_SmartMenuOrderSettings", "Workplace", "TakeAwaySettingsId", "SmartMenuOrderSettings");

            // Each workplace is linked back by rebuilding the inserted name: the description, a
            // space, then Workplace.Name. A workplace with no matching row, such as one with Scan
            // and Pay disabled, gets null.
            db.ExecuteNonQuery("update w set w.ScanAndPaySettingsId = (select Id from SmartMenuOrderSettings s where s.Name = '{0} ' + w.Name) from Workplace w".F(
                SmartMenuOrderSettingsType.ScanAndPay.GetDescription()));
        }

        private void AddSalesOrderStatus(IDBContext db)
        {
            // Existing sales orders get Standard as their type and New as their delivery status.
            db.AddNotNullColumn("SalesOrder", "Type", "int", SalesOrderType.Standard);
            db.AddNotNullColumn("SalesOrder", "DeliveryStatus", "int", DeliveryStatus.New);
        }

        private void AddSmartMenuSettings(IDBContext db)
        {
            // Type is a one-character code stored as text; the Scan and Pay rows this migration
            // inserts use '0'. Name is unique per DeletionDate, and SQL Server treats nulls as
            // equal there, so two live settings rows can't share a name.
            db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[SmartMenuOrderSettings](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Type] [nvarchar](1) NOT NULL,
	[DeletionDate] [datetime] NULL,
	[Name] [nvarchar](120) NOT NULL,
	[PaymentMethodId] [int] NOT NULL,
	[PosId] [int] NOT NULL,
	[UserId] [int] NOT NULL,
	[DownloadInvoiceTemplateId] [int] NULL,
	[PayOnOrder] [bit] NULL,
	[PayOnDelivery] [bit] NULL,
	[AllowOrdersForAnotherDay] [bit] NULL,
	[DeliveryTime] [bigint] NULL,
	[EmailAccountId] [int] NULL,
	[NewCustomerTypeId] [int] NULL,
	[NewOrderSaleCenterId] [int] NULL,
	[NewOrderSaleCenterName] [nvarchar](120) NULL,
	[NewOrderSaleLocationName] [nvarchar](120) NULL,
	[NewPaidOrderStatus] [int] NULL,
	[EmitInvoiceOnNewPaidOrder] [bit] NULL,
	[NewUnpaidOrderStatus] [int] NULL,
	[InvoicedOrderStatus] [int] NULL,
	[MinOrderAmount] [decimal](12, 3) NULL,
	[EmailHeader] [nvarchar](max) NULL,
	[EmailFooter] [nvarchar](max) NULL,
	[EmailAccentColor] [nvarchar](10) NULL,
	[OnReceived] [bit] NULL,
	[OnAccepted] [bit] NULL,
	[OnRejected] [bit] NULL,
	[OnPreparing] [bit] NULL,
	[OnPrepared] [bit] NULL,
	[OnDelivering] [bit] NULL,
	[OnDelivered] [bit] NULL,
	[ShippingCost] [decimal](12, 3) NULL,
	[ShippingSaleFormatId] [int] NULL,
PRIMARY KEY ([Id] ASC),
UNIQUE ([DeletionDate] ASC, [Name] ASC)
)");

            // Each settings row owns a list of latitude and longitude points, ordered and keyed by
            // CoordinateIndex.
            db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[DeliverySettingsArea](
	[SmartMenuOrderSettingsId] [int] NOT NULL,
	[Latitude] [decimal](15, 10) NULL,
	[Longitude] [decimal](15, 10) NULL,
	[CoordinateIndex] [int] NOT NULL,
PRIMARY KEY([SmartMenuOrderSettingsId] ASC, [CoordinateIndex] ASC)
)");

            // The end column is bracketed because END is a reserved word in T-SQL. ServiceIndex
            // orders the services that belong to one settings row.
            db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[TakeOutSettingsService](
	[SmartMenuOrderSettingsId] [int] NOT NULL,
	[Name] [nvarchar](120) NOT NULL,
	[Start] [datetime] NOT NULL,
	[end] [datetime] NOT NULL,
	[Monday] [bit] NOT NULL,
	[Tuesday] [bit] NOT NULL,
	[Wednesday] [bit] NOT NULL,
	[Thursday] [bit] NOT NULL,
	[Friday] [bit] NOT NULL,
	[Saturday] [bit] NOT NULL,
	[Sunday] [bit] NOT NULL,
	[ServiceIndex] [int] NOT NULL,
PRIMARY KEY ([SmartMenuOrderSettingsId] ASC, [ServiceIndex] ASC)
)");

            // The two child tables get their foreign keys only after the parent
            // SmartMenuOrderSettings table exists. CustomerType was created by Migration_530_0_0.
            db.AddForeignKey("FK_DeliverySettingsArea_SmartMenuOrderSettingsId_SmartMenuOrderSettings", "DeliverySettingsArea", "SmartMenuOrderSettingsId", "SmartMenuOrderSettings");
            db.AddForeignKey("FK_TakeOutSettingsService_SmartMenuOrderSettingsId_SmartMenuOrderSettings", "TakeOutSettingsService", "SmartMenuOrderSettingsId", "SmartMenuOrderSettings");
            db.AddForeignKey("FK_SmartMenuOrderSettings_EmailAccountId_EmailAccount", "SmartMenuOrderSettings", "EmailAccountId", "EmailAccount");
            db.AddForeignKey("FK_SmartMenuOrderSettings_NewCustomerTypeId_CustomerType", "SmartMenuOrderSettings", "NewCustomerTypeId", "CustomerType");
        }

        /// <summary>
        /// Only workplaces with SmartMenuPaymentEnabled = 1 are read. If the template id is null,
        /// 0 is read instead, and that 0 is inserted as the template id.
        /// </summary>
        private IEnumerable<WorkplaceScanAndPaySettings> GetWorkplacesScanAndPaySettings(IDBContext db)
        {
            // The reader fills a list, so every row is read before any insert runs against the
            // same context.
            var result = new List<WorkplaceScanAndPaySettings>();
            db.ExecuteReader(@"
select Name, SmartMenuPaymentMethodId, SmartMenuPaymentPosId, SmartMenuPaymentUserId, SmartMenuDownloadInvoiceTemplateId
from Workplace 
where SmartMenuPaymentEnabled = 1", 
reader => result.Add(new WorkplaceScanAndPaySettings
{
    WorkplaceName = Convert.ToString(reader["Name"]),
    MethodId = Convert.ToInt32(reader["SmartMenuPaymentMethodId"]),
    PosId = Convert.ToInt32(reader["SmartMenuPaymentPosId"]),
    UserId = Convert.ToInt32(reader["SmartMenuPaymentUserId"]),
    TemplateId = reader["SmartMenuDownloadInvoiceTemplateId"] == DBNull.Value ? 0 : Convert.ToInt32(reader["SmartMenuDownloadInvoiceTemplateId"]),
}));
            return result;
        }

        /// <summary>
        /// Holds one workplace's old Scan and Pay column values between reading them and inserting
        /// its settings row.
        /// </summary>
        private class WorkplaceScanAndPaySettings
        {
            public string WorkplaceName { get; set; }
            public int MethodId { get; set; }
            public int PosId { get; set; }
            public int UserId { get; set; }
            public int TemplateId { get; set; }
        }
    }
}
