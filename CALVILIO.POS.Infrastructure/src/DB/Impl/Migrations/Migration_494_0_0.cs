/*
 * Schema migration that adds company and clocking data to users, delivery addresses to customers
 * and sales documents, a delivery note draft table and extra kitchen printer preparation types.
 * Each user profile also gains edit and delete permissions. The permission step reads the server
 * settings: outside Bar installations, it creates one CustomPermission pair for each live Custom
 * profile and links it back. Address steps copy each document's customer address into its new
 * delivery address columns. HasBeenApplied checks the User column CompanyCif, which the first step
 * in Up creates.
 */
#region Using Directives

using System;
using System.Linq;
using System.Security.Principal;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.System;
using Microsoft.Win32;

#endregion Using Directives

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_494_0_0 : Migration
    {
        #region Attributes

        /// <summary>
        /// Server settings are loaded only to read InstallationType, which decides whether
        /// permission rows are generated.
        /// </summary>
        private readonly IObjectPersister<ServerSettings> settingsStore = new ServerSettingsStore();

        #endregion Attributes

        #region Migration Methods

        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("User", "CompanyCif");
        }

        protected override void Up(IDBContext db)
        {
            AddUserCompanyColumns(db);
            AddUserClockingColumns(db);
            AddWorkplaceClockingColumns(db);
            AddShowLineNotesToCustomerDisplay(db);
            AddIncludePendingOperationsToPos(db);
            AddTipsPendingToExtract(db);
            AddDeliveryNoteDraft(db);
            AddDeliveryAddressToSalesOrderDraft(db);
            AddDeliveryAddressToCustomer(db);
            AddDeliveryAddressToSalesOrder(db);
            AddDeliveryAddressToDeliveryNote(db);
            AddAdditionalPreparationTypesToKitchenPrinter(db);
            AddProfileBasedUserManagementPermissions(db);
        }

        private void AddProfileBasedUserManagementPermissions(IDBContext db)
        {
			// Both columns allow null, so Bar installations and profiles that are not Custom or
			// are deleted keep no linked permission.
			db.AddNullColumn("UserProfile", "UserEditionPermissionId", "int");
			db.AddNullColumn("UserProfile", "UserDeletionPermissionId", "int");
            // In Bar installations only the columns and foreign keys are added; no permissions are
            // created.
            if (settingsStore.Load().InstallationType != InstallationType.Bar)
            {
                // Single quotes are doubled so the localized text can sit inside a SQL string
                // literal; for example O'Brien becomes O''Brien.
                var permission1 = Localize.Text(Res.Const.ENUM_PERMISSION_USER_CREATE_OR_MODIFY_FOR_PROFILE).Replace("'", "''");
                // Each live Custom profile gets a CustomPermission named by the localized text,
                // with its {0} marker replaced by the profile name. For example, 'Edit users of
                // {0}' with profile 'Waiters' gives 'Edit users of Waiters'. The update finds that
                // row again by rebuilding the same name, so the rebuilt name has to match exactly
                // one CustomPermission row.
                db.ExecuteNonQuery(@"
insert into CustomPermission (Name, ApplicationType)
select REPLACE('{0}', '{{0}}', Name) as Name, 0 as ApplicationType
from UserProfile where Type = 'Custom' and DeletionDate is null

update UserProfile set UserEditionPermissionId = (
	select Id 
	from CustomPermission 
	where Name = REPLACE('{0}', '{{0}}', UserProfile.Name)
) where Type = 'Custom' and DeletionDate is null".F(permission1));

                // The same process repeats for the deletion permission, which fills
                // UserDeletionPermissionId.
                var permission2 = Localize.Text(Res.Const.ENUM_PERMISSION_USER_DELETE_FOR_PROFILE).Replace("'", "''");
                db.ExecuteNonQuery(@"
insert into CustomPermission (Name, ApplicationType)
select REPLACE('{0}', '{{0}}', Name) as Name, 0 as ApplicationType
from UserProfile where Type = 'Custom' and DeletionDate is null

update UserProfile set UserDeletionPermissionId = (
	select Id 
	from CustomPermission 
	where Name = REPLACE('{0}', '{{0}}', UserProfile.Name)
) where Type = 'Custom' and DeletionDate is null".F(permission2));

            }

			// The foreign keys come after the ids are filled, so they are checked against the
			// CustomPermission rows just inserted.
			db.AddForeignKey("FK_UserProfile_UserDeletionPermissionId_CustomPermission", "UserProfile", "UserDeletionPermissionId", "CustomPermission");
            db.AddForeignKey("FK_UserProfile_UserEditionPermissionId_CustomPermission", "UserProfile", "UserEditionPermissionId", "CustomPermission");
        }

        private void AddDeliveryAddressToDeliveryNote(IDBContext db)
        {
            db.AddNotNullColumn("DeliveryNote", "DeliveryAddressStreet", "nvarchar(120)", "");
            db.AddNotNullColumn("DeliveryNote", "DeliveryAddressCity", "nvarchar(120)", "");
            db.AddNotNullColumn("DeliveryNote", "DeliveryAddressRegion", "nvarchar(120)", "");
            db.AddNotNullColumn("DeliveryNote", "DeliveryAddressZipCode", "nvarchar(120)", "");
            // Existing delivery notes copy their customer address into the new delivery address,
            // so old documents show the same address as before.
            db.ExecuteNonQuery("update DeliveryNote set DeliveryAddressStreet = CustomerStreet");
            db.ExecuteNonQuery("update DeliveryNote set DeliveryAddressCity = CustomerCity");
            db.ExecuteNonQuery("update DeliveryNote set DeliveryAddressRegion = CustomerRegion");
            db.ExecuteNonQuery("update DeliveryNote set DeliveryAddressZipCode = CustomerZipCode");
        }

        private void AddDeliveryAddressToSalesOrder(IDBContext db)
        {
            db.AddNotNullColumn("SalesOrder", "DeliveryAddressStreet", "nvarchar(120)", "");
            db.AddNotNullColumn("SalesOrder", "DeliveryAddressCity", "nvarchar(120)", "");
            db.AddNotNullColumn("SalesOrder", "DeliveryAddressRegion", "nvarchar(120)", "");
            db.AddNotNullColumn("SalesOrder", "DeliveryAddressZipCode", "nvarchar(120)", "");
            db.ExecuteNonQuery("update SalesOrder set DeliveryAddressStreet = CustomerStreet");
            db.ExecuteNonQuery("update SalesOrder set DeliveryAddressCity = CustomerCity");
            db.ExecuteNonQuery("update SalesOrder set DeliveryAddressRegion = CustomerRegion");
            db.ExecuteNonQuery("update SalesOrder set DeliveryAddressZipCode = CustomerZipCode");
        }

        private void AddDeliveryAddressToCustomer(IDBContext db)
        {
            // The primary key on CustomerId and AddressIndex lets a customer hold several
            // addresses, each index used only once.
            db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[CustomerDeliveryAddress](
	[CustomerId] [int] NOT NULL,
	[Street] [nvarchar](100) NOT NULL,
	[City] [nvarchar](100) NOT NULL,
	[Region] [nvarchar](100) NOT NULL,
	[ZipCode] [nvarchar](100) NOT NULL,
	[AddressIndex] [int] NOT NULL,
PRIMARY KEY 
(
	[CustomerId] ASC,
	[AddressIndex] ASC
))
");

            db.AddForeignKey("FK_CustomerDeliveryAddress_CustomerId_Customer", "CustomerDeliveryAddress", "CustomerId", "Customer");
        }

        private void AddDeliveryAddressToSalesOrderDraft(IDBContext db)
        {
			// Unlike SalesOrder and DeliveryNote, existing drafts keep empty delivery addresses;
			// nothing is copied.
			db.AddNotNullColumn("SalesOrderDraft", "DeliveryAddressStreet", "nvarchar(120)", "");
			db.AddNotNullColumn("SalesOrderDraft", "DeliveryAddressCity", "nvarchar(120)", "");
			db.AddNotNullColumn("SalesOrderDraft", "DeliveryAddressZipCode", "nvarchar(120)", "");
			db.AddNotNullColumn("SalesOrderDraft", "DeliveryAddressRegion", "nvarchar(120)", "");
		}

        private void AddDeliveryNoteDraft(IDBContext db)
        {
            // The unique constraint on Serie and Number stops two drafts from sharing a number
            // within the same series.
            db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[DeliveryNoteDraft](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Serie] [nvarchar](10) NOT NULL,
	[Number] [int] NOT NULL,
	[TicketId] [int] NOT NULL,
	[Notes] [nvarchar](512) NOT NULL,
	[DeliveryAddressStreet] [nvarchar](120) NOT NULL,
	[DeliveryAddressCity] [nvarchar](120) NOT NULL,
	[DeliveryAddressZipCode] [nvarchar](120) NOT NULL,
	[DeliveryAddressRegion] [nvarchar](120) NOT NULL,
PRIMARY KEY([Id]),
UNIQUE NONCLUSTERED 
(
	[Serie] ASC,
	[Number] ASC
))");
            db.AddForeignKey("FK_DeliveryNoteDraft_TicketId_Ticket", "DeliveryNoteDraft", "TicketId", "Ticket");
        }

        private void AddIncludePendingOperationsToPos(IDBContext db)
        {
            // The column allows null, so existing Pos rows get null here rather than false.
            db.AddNullColumn("Pos", "IncludePendingOperations", "bit");
        }

        private void AddTipsPendingToExtract(IDBContext db)
        {
            // Existing Pos rows start with no pending tips (0), and existing document payments are
            // marked as not table payments.
            db.AddNotNullColumn("Pos", "TipsPendingToExtract", "decimal(12, 3)", 0);
            db.AddNotNullColumn("DocumentPayment", "IsTablePayment", "bit", false);
        }

        private void AddAdditionalPreparationTypesToKitchenPrinter(IDBContext db)
        {
            // The composite primary key lets each kitchen printer link a given preparation type
            // only once.
            db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[AdditionalKitchenPrinterPreparationType](
	[KitchenPrinterId] [int] NOT NULL,
	[PreparationTypeId] [int] NOT NULL,
PRIMARY KEY([KitchenPrinterId],[PreparationTypeId])
)");
            db.AddForeignKey("FK_AdditionalKitchenPrinterPreparationType_KitchenPrinterId_KitchenPrinter",
                             "AdditionalKitchenPrinterPreparationType", "KitchenPrinterId", "KitchenPrinter");
            db.AddForeignKey("FK_AdditionalKitchenPrinterPreparationType_PreparationTypeId_PreparationType",
                             "AdditionalKitchenPrinterPreparationType", "PreparationTypeId", "PreparationType");
        }

        private void AddShowLineNotesToCustomerDisplay(IDBContext db)
        {
            db.AddNullColumn("Pos", "ScreenShowLineNotes", "bit");
            // Only Pos rows of Type 0 get 1; all other rows stay null.
            db.ExecuteNonQuery("update Pos set ScreenShowLineNotes = 1  " +
                               "where Type = 0");
        }

        private void AddWorkplaceClockingColumns(IDBContext db)
        {
            // Both clocking limits are nullable datetime columns, so existing workplaces and users
            // start with no limit.
            db.AddNullColumn("Workplace", "AutoClockOutMaxHours", "datetime");
        }

        private void AddUserClockingColumns(IDBContext db)
        {
            db.AddNullColumn("User", "AutoClockOutMaxWorkedHours", "datetime");
        }

        private void AddUserCompanyColumns(IDBContext db)
        {
            // Existing users get empty company details, and company info is not used in their
            // clocking reports.
            db.AddNotNullColumn("User", "CompanyName", "nvarchar(120)", "");
            db.AddNotNullColumn("User", "CompanyCif", "nvarchar(50)", "");
            db.AddNotNullColumn("User", "CompanyCCC", "nvarchar(50)", "");
            db.AddNotNullColumn("User", "UseCompanyInfoInClockingReports", "bit", false);
        }

        #endregion Migration Methods
    }
}
