/*
 * Adds a type to sales order drafts, a take-out start flag on sale centers and tickets,
 * per-payment-method close-out balances and a delivery-time choice flag. It moves delivery
 * settings into separate delivery areas, each with its own coordinate list, and makes customer and
 * supplier text columns non-null. Several helpers copy existing data into new tables before they
 * rename or drop the source columns, so the statements inside them must run in the order written.
 */
using System;
using System.Linq;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_600_0_0 : Migration
	{
		/// <summary>
		/// Keyed on SalesOrderDraft.Type, which the first helper in Up creates.
		/// </summary>
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsColumn("SalesOrderDraft", "Type");
		}

		protected override void Up(IDBContext db)
		{
			AddTypeToSalesOrderDraft(db);
			AddStartTakeOutOrderOnOpenTicketToSaleCenter(db);
			AddStartTakeOutOrderOnOpenTicketToTicketLocation(db);
			AddPosCloseOutBalance(db);
			AddAllowSelectDeliveryTimeToSmartMenuOrderSettings(db);
			AddDeliveryAreas(db);
			EnsureCustomerAndSupplierHasNonNullableColumns(db);
		}

		private void AddDeliveryAreas(IDBContext db)
		{
			// Each area carries shipping cost, minimum order and delivery time, which the next
			// insert copies out of SmartMenuOrderSettings.
			db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[DeliveryArea](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Name] [nvarchar](120) NOT NULL,
	[ShippingCost] [decimal](12, 3) NOT NULL,
	[ShippingSaleFormatId] [int] NOT NULL,
	[MinOrderAmount] [decimal](12, 3) NOT NULL,
	[DeliveryTime] [bigint] NOT NULL,
	[SettingsId] [int] NULL,
	[DeliveryAreaIndex] [int] NULL,
PRIMARY KEY 
(
	[Id] ASC
))");
			db.AddForeignKey("FK_DeliveryArea_SettingsId_SmartMenuOrderSettings", "DeliveryArea", "SettingsId", "SmartMenuOrderSettings");

			// Copies the values while the source columns still exist; each settings row with Type
			// '1' gets exactly one area at index 0, linked through SettingsId.
			db.ExecuteNonQuery(@"
insert into DeliveryArea(Name, ShippingCost, ShippingSaleFormatId, MinOrderAmount, DeliveryTime, SettingsId, DeliveryAreaIndex)
select 'Área Reparto', ShippingCost, ShippingSaleFormatId, MinOrderAmount, DeliveryTime, Id, 0 from SmartMenuOrderSettings where [Type] = '1'
");

			// After the copy, delivery settings keep no time or minimum, so the columns renamed
			// next hold only take-away values.
			db.ExecuteNonQuery("update SmartMenuOrderSettings set DeliveryTime = null, MinOrderAmount = null where [Type] = '1'");

			db.RenameColumn("SmartMenuOrderSettings", "DeliveryTime", "TakeAwayDeliveryTime");
			db.RenameColumn("SmartMenuOrderSettings", "MinOrderAmount", "TakeAwayMinOrderAmount");
			db.RemoveColumn("SmartMenuOrderSettings", "ShippingCost");
			db.RemoveColumn("SmartMenuOrderSettings", "ShippingSaleFormatId");

			// The old coordinate table becomes the area's coordinate list; its settings foreign
			// key and primary key are dropped so the settings column can be removed and a new key
			// built.
			db.RenameTable("DeliverySettingsArea", "DeliveryAreaCoordinates");
			db.DropConstraint("DeliveryAreaCoordinates", "FK_DeliverySettingsArea_SmartMenuOrderSettingsId_SmartMenuOrderSettings");
			db.DropConstraint("DeliveryAreaCoordinates", db.GetPrimaryKeyName("DeliveryAreaCoordinates"));

			// Starts at 0 and is then filled from the area created for the same settings row; this
			// must run before SmartMenuOrderSettingsId is removed, because that column is the join
			// key.
			db.AddNotNullColumn("DeliveryAreaCoordinates", "DeliveryAreaId", "int", 0);
			db.ExecuteNonQuery(@"
update coordinates set coordinates.DeliveryAreaId = area.Id 
from DeliveryAreaCoordinates coordinates inner join DeliveryArea area on area.SettingsId = coordinates.SmartMenuOrderSettingsId");
			db.RemoveColumn("DeliveryAreaCoordinates", "SmartMenuOrderSettingsId");

			// New key orders coordinates within an area by CoordinateIndex.
			db.AddPrimaryKey("DeliveryAreaCoordinates", "DeliveryAreaId", "CoordinateIndex");
			db.AddForeignKey("FK_DeliveryAreaCoordinates_DeliveryAreaId_DeliveryArea", "DeliveryAreaCoordinates", "DeliveryAreaId", "DeliveryArea");
		}

		private void EnsureCustomerAndSupplierHasNonNullableColumns(IDBContext db)
		{
			// Each listed column is first changed from null to an empty string, because SQL Server
			// will not alter a column to not null while it still holds nulls; then the column
			// becomes nvarchar(100) not null.
			var customerColumns = new[]
			{
				"BusinessName", "Cif", "Telephone", "Email", "ContactPerson", "CardNumber", "Street", "City", "Region", "ZipCode"
			};

			customerColumns.Each(column =>
			{
				db.ExecuteNonQuery("update Customer set [{0}] = coalesce([{0}], '')".F(column));
				db.AlterColumnType("Customer", column, "nvarchar(100) not null");
			});

			// Notes follows the same pattern but keeps nvarchar(max).
			db.ExecuteNonQuery("update Customer set Notes = coalesce(Notes, '')");
			db.AlterColumnType("Customer", "Notes", "nvarchar(max) not null");

			var supplierColumns = new[]
			{
				"BusinessName", "Cif", "Telephone", "Email", "Web", "ContactPerson", "Street", "City", "Region", "ZipCode"
			};

			supplierColumns.Each(column =>
			{
				db.ExecuteNonQuery("update Supplier set [{0}] = coalesce([{0}], '')".F(column));
				db.AlterColumnType("Supplier", column, "nvarchar(100) not null");
			});
		}

		private void AddPosCloseOutBalance(IDBContext db)
		{
			// Balances per close-out and payment method, seeded from the amounts already stored on
			// each close-out.
			db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[PosCloseOutBalance](
	[PosCloseOutId] [int] NOT NULL,
	[MethodId] [int] NOT NULL,
	[InitialAmount] [decimal](12, 3) NOT NULL,
	[ExpectedEndAmount] [decimal](12, 3) NOT NULL,
	[ActualEndAmount] [decimal](12, 3) NOT NULL,
PRIMARY KEY 
(
	[PosCloseOutId] ASC,
	[MethodId] ASC,
	[InitialAmount] ASC,
	[ExpectedEndAmount] ASC,
	[ActualEndAmount] ASC
))");
			db.AddForeignKey("FK_PosCloseOutBalance_MethodId_PaymentMethod", "PosCloseOutBalance", "MethodId", "PaymentMethod");
			db.AddForeignKey("FK_PosCloseOutBalance_PosCloseOutId_PosCloseOut", "PosCloseOutBalance", "PosCloseOutId", "PosCloseOut");

			// Reads the old column names, so it must run before the renames below; every existing
			// close-out gets exactly one balance row.
			db.ExecuteNonQuery(@"
insert into PosCloseOutBalance(PosCloseOutId, MethodId, InitialAmount, ExpectedEndAmount, ActualEndAmount)
select Id, 1 /* cash */, InitialAmount, ExpectedEndAmount, ActualEndAmount
from PosCloseOut
");

			db.RenameColumn("PosCloseOut", "InitialAmount", "CashInitialAmount");
			db.RenameColumn("PosCloseOut", "ExpectedEndAmount", "CashExpectedEndAmount");
			db.RenameColumn("PosCloseOut", "ActualEndAmount", "CashActualEndAmount");
		}

		private void AddAllowSelectDeliveryTimeToSmartMenuOrderSettings(IDBContext db)
		{
			// Nullable: settings where AllowOrdersForAnotherDay is null keep null here, and the
			// rest get 1.
			db.AddNullColumn("SmartMenuOrderSettings", "AllowSelectDeliveryTime", "bit");
			db.ExecuteNonQuery("update SmartMenuOrderSettings set AllowSelectDeliveryTime = 1 where AllowOrdersForAnotherDay is not null");

		}

		private void AddStartTakeOutOrderOnOpenTicketToSaleCenter(IDBContext db)
		{
			db.AddNotNullColumn("SaleCenter", "StartTakeOutOrderOnOpenTicket", "bit", false);
		}

		private void AddStartTakeOutOrderOnOpenTicketToTicketLocation(IDBContext db)
		{
			db.AddNotNullColumn("Ticket", "StartTakeOutOrderOnOpenTicket", "bit", false);
		}

		private void AddTypeToSalesOrderDraft(IDBContext db)
		{
			db.AddNotNullColumn("SalesOrderDraft", "Type", "int", SalesOrderType.Standard);
		}
	}
}
