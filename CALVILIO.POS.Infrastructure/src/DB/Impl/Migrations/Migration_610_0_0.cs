/*
 * Adds delivery-person, phone-order and table-order schema, and seeds table-order data for
 * existing setups. Up runs its steps in a fixed order, and HasBeenApplied treats the run as done
 * once the first column Up adds exists. AddTableOrderSettings adds its columns first, then reads
 * the installation type from the server settings store to decide whether to seed. If it seeds, it
 * inserts one shared customer and then, for each live type 0 settings row, a type 3 copy linked
 * back to workplaces.
 */
using System;
using System.Data;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_610_0_0 : Migration
	{
		/// <summary>
		/// Used only by AddTableOrderSettings, to read the installation type before any table-order
		/// data is seeded.
		/// </summary>
		private readonly IObjectPersister<ServerSettings> settingsStore = new ServerSettingsStore();

		protected override bool HasBeenApplied(IDBContext db)
		{
			// Only the first column added in Up is checked, so a run that stopped partway reports
			// not applied and Up repeats from the start.
			return db.ExistsColumn("User", "IsDeliveryPerson");
		}

		protected override void Up(IDBContext db)
		{
			AddIsDeliveryPersonToUser(db);
			AddDeliveryUserToSalesOrder(db);
			AddPreferredPaymentMethodToSalesOrder(db);
			AddDeliveryOptionsToPaymentMethod(db);
			AddDeliveryPersonBalance(db);
			AddIncludeDeliveryPersonsStatusToPos(db);
			AddParentCustomerToCustomer(db);
			AddTableOrderSettings(db);
			AddCSSContentToDigialMenu(db);
		}

		private void AddCSSContentToDigialMenu(IDBContext db)
		{
			// Existing digital menus get an empty string so the column can be not null.
			db.AddNotNullColumn("DigitalMenu", "CSSContent", "nvarchar(max)", "");
		}

		private void AddTableOrderSettings(IDBContext db)
		{
			db.AddNullColumn("SmartMenuOrderSettings", "EmitInvoiceOnPaidOrder", "bit");
			db.AddNullColumn("SmartMenuOrderSettings", "PreparePaidOrder", "bit");
			db.AddNullColumn("SmartMenuOrderSettings", "PrepareUnpaidOrder", "bit");
			// These columns must exist before the insert further down, which fills them for each
			// new table-order settings row.
			db.AddNullColumn("SmartMenuOrderSettings", "CustomerId", "int");
			
			// Stays null for every workplace until the loop below links it to a new settings row.
			db.AddNullColumn("Workplace", "TableOrderSettingsId", "int");
			db.AddForeignKey("FK_Workplace_TableOrderSettingsId_SmartMenuOrderSettings", "Workplace", "TableOrderSettingsId", "SmartMenuOrderSettings");

			// Distributed installations get the columns only; no table-order customer or settings
			// are made.
			if (settingsStore.Load().InstallationType == InstallationType.HubClient) return;

			// Picks one above the highest customer id between 1000000000 and 2000000000, or
			// 1000000001 when none is there.
			var nextCustomerId = db.GetDataTable(@"
select coalesce(max(c.Id), 1000000000) + 1 as nextId
from Customer c
where c.Id between 1000000000 and 2000000000").GetRows().ToArray()[0].GetInt("nextId");

			// The explicit id comes from the query above; for example, a highest id of 1000000004
			// gives 1000000005. Every settings row made in the loop shares this one customer.
			db.ExecuteNonQuery(
				@"
insert into Customer (Id, FiscalName, Cif, BusinessName, Telephone, Email, AccountCode, ContactPerson, DiscountRate, CardNumber, SendMailing, ApplySurcharge, ShowNotes, Notes, Street, City, Region, ZipCode, ValidForAllPosGroups)
values({0}, 'Pedido en Mesa', '', '', '', '', '', '', 0, '', 0, 0, 0, '', '', '', '', '', 1)".F(nextCustomerId));

			// Only live rows are copied, since the filter skips rows with a DeletionDate. A
			// workplace whose ScanAndPaySettingsId matches no copied row keeps a null
			// TableOrderSettingsId.
			db.GetDataTable(@"select DownloadInvoiceTemplateId, PaymentMethodId, PosId, UserId, Name, Id from SmartMenuOrderSettings Where Type = 0 and DeletionDate is null").GetRows().Each(r =>
			{
				// Single quotes are doubled because the name is put straight into the SQL text.
				var settingsName = (r.GetString("Name") ?? "").Replace("'", "''");
				// Each live settings row of type 0 gets a type 3 table-order copy that pays on
				// order and prepares paid orders, using the shared customer.
				var settingsId = Convert.ToInt32(db.ExecuteScalar(@"
insert into SmartMenuOrderSettings (Name, PaymentMethodId, PosId, UserId, DownloadInvoiceTemplateId, EmitInvoiceOnPaidOrder, PreparePaidOrder, PrepareUnpaidOrder, PayOnOrder, PayOnDelivery, CustomerId, Type)
values ('Pedido en Mesa ({0})', {1}, {2}, {3}, {4}, 1, 1, 0, 1, 0, {5}, 3); select SCOPE_IDENTITY()".F(settingsName, r.GetInt("PaymentMethodId"), r.GetInt("PosId"), r.GetInt("UserId"), r.GetInt("DownloadInvoiceTemplateId"), nextCustomerId)));
	
				// Workplaces that used the source settings for scan and pay now point at the new
				// table-order settings too.
				db.ExecuteNonQuery("update Workplace set TableOrderSettingsId = {0} Where ScanAndPaySettingsId = {1}".F(settingsId, r.GetInt("Id")));
			});
		}

		private void AddParentCustomerToCustomer(IDBContext db)
		{
			db.AddNullColumn("Customer", "ParentCustomerId", "int");
		}

		private void AddIncludeDeliveryPersonsStatusToPos(IDBContext db)
		{
			db.AddNotNullColumn("Pos", "IncludeDeliveryPersonsStatus", "bit", false);
		}

		private void AddDeliveryPersonBalance(IDBContext db)
		{
			// The primary key allows one balance row per pair of workplace and user.
			db.ExecuteNonQuery(@"
CREATE TABLE DeliveryPersonBalance (
	WorkplaceId int NOT NULL CONSTRAINT FK_DeliveryPersonBalance_WorkplaceId_Workplace REFERENCES Workplace(Id),
	UserId int NOT NULL CONSTRAINT FK_DeliveryPersonBalance_UserId_User REFERENCES [User](Id),
	Balance decimal (12,3) NOT NULL,
PRIMARY KEY (WorkplaceId, UserId)
)
");
		}

		private void AddPreferredPaymentMethodToSalesOrder(IDBContext db)
		{
			// The column is nullable, so existing orders start with no preferred payment method.
			db.AddNullColumn("SalesOrder", "PreferredPaymentMethodId", "int");
			db.AddForeignKey("FK_SalesOrder_PreferredPaymentMethodId_PaymentMethod", "SalesOrder", "PreferredPaymentMethodId", "PaymentMethod");
		}

		private void AddDeliveryOptionsToPaymentMethod(IDBContext db)
		{
			// Existing payment methods start as not usable for delivery-person balances.
			db.AddNotNullColumn("PaymentMethod", "UseAsDeliveryPersonBalance", "bit", false);
			// Existing payment methods stay allowed for phone orders.
			db.AddNotNullColumn("PaymentMethod", "IsValidForPhoneOrder", "bit", true);
		}

		private void AddDeliveryUserToSalesOrder(IDBContext db)
		{
			db.AddNullColumn("SalesOrder", "DeliveryPersonId", "int");
			db.AddForeignKey("FK_SalesOrder_DeliveryUserId_User", "SalesOrder", "DeliveryPersonId", "User");
		}

		private void AddIsDeliveryPersonToUser(IDBContext db)
		{
			// Existing users start as not delivery persons; AddDeliveryUserToSalesOrder then links
			// orders to users through a nullable column.
			db.AddNotNullColumn("User", "IsDeliveryPerson", "bit", false);
		}
	}
}
