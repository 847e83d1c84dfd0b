/*
 * Adds links between kitchen displays and preparation orders, tracking of applied ticket offers,
 * and several new columns, then repairs ticket line ownership. The marker is the
 * KitchenDisplayPreparationOrder table, created by the first step, which also links every existing
 * kitchen display to each live preparation order. The last step clears OwnerId values that point
 * into another ticket and reassigns those lines to a header line of their own ticket.
 */
using System;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_560_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsTable("KitchenDisplayPreparationOrder");
        }

        protected override void Up(IDBContext db)
        {
            AddKitchenDisplayPreparationOrder(db);
            AddDarkImageToActionButton(db);
            AddShowInPosAndDigitalMenuToPredefinedNotes(db);
            AddReceptionDateToPurchaseInvoice(db);
            AddAppliedTicketOffers(db);
            AddMaxApplicationsToCustomerOffers(db);
            AddShowConsumedCouponInLineToPrintTemplateParameters(db);
            AddMaxAllowedPaymentToPaymentMethod(db);
            ResizeConsumedCouponCodeColumn(db);
            ReasignInvalidOwnerIds(db);
        }

        private void ReasignInvalidOwnerIds(IDBContext db)
        {
            //Ponemos a null los ownerIds que apunten a líneas de otro ticket
            db.ExecuteNonQuery(@"
update TicketLine set OwnerId = null where Id in (
	select l.Id 
	from TicketLine l inner join TicketLine ol on l.OwnerId = ol.Id  and l.TicketId <> ol.TicketId
)
");

            //Buscamos los owners de los tickets que acabamos de modificar para asignarles el su primer padre
            db.ExecuteNonQuery(@"
with Lines(TicketId, Id) as (
	-- Obtengo las líneas que tenemos que cambiar de owner
	select l.TicketId, l.Id 
	from TicketLine l 
	where l.OwnerId is null and l.Type = 2
),
Headers(TicketId, Id) as (
	-- Obtengo las cabeceras de los tickets en los que he puesto a null el owner
	select l.TicketId, l.Id from TicketLine l where l.TicketId in (
		select distinct l.TicketId 
		from Lines l 
	) and l.Type = 1
)

update l
set l.OwnerId = header.Id
from 
	TicketLine l inner join Lines lines on l.Id = lines.Id
	inner join Headers header on header.TicketId = lines.TicketId
where 
	-- Asigno el primer padre que encuentro
	header.Id = (select MAX(Id) from Headers where Id < l.Id and TicketId = l.TicketId)
");
        }

        private void ResizeConsumedCouponCodeColumn(IDBContext db)
        {
            // Makes the column NVARCHAR(50) NOT NULL directly, so every existing
            // ConsumedCouponCode must be non-null and at most 50 characters for the statement to
            // succeed.
            db.ExecuteNonQuery(
                "ALTER TABLE TicketLine ALTER COLUMN ConsumedCouponCode NVARCHAR (50) NOT NULL");
        }

        private void AddMaxAllowedPaymentToPaymentMethod(IDBContext db)
        {
            db.AddNullColumn("PaymentMethod", "MaxAllowedPayment", "Decimal(12,3)");
        }

        private void AddMaxApplicationsToCustomerOffers(IDBContext db)
        {
            db.AddNullColumn("CustomerOffer", "MaxApplicationsPerBusinessDay", "int");
        }

        private void AddAppliedTicketOffers(IDBContext db)
        {
            // The key spans all four columns, so one ticket and offer pair can have several rows
            // that differ in Count or IsCancelled.
            db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[AppliedTicketOffer](
	[TicketId] [int] NOT NULL,
	[OfferId] [int] NOT NULL,
	[Count] [int] NOT NULL,
	[IsCancelled] [bit] NOT NULL,
PRIMARY KEY 
(
	[TicketId] ASC,
	[OfferId] ASC,
	[Count] ASC,
	[IsCancelled] ASC
))");

            db.AddForeignKey("FK_TicketAppliedOffer_TicketId_Ticket", "AppliedTicketOffer", "TicketId", "Ticket");
        }

        private void AddShowConsumedCouponInLineToPrintTemplateParameters(IDBContext db)
        {
            db.AddNotNullColumn("PrintTemplate", "ShowConsumedCouponInLine", "bit", 0);
        }

        private void AddShowInPosAndDigitalMenuToPredefinedNotes(IDBContext db)
        {
            // Existing notes stay shown in the POS and hidden from the digital menu.
            db.AddNotNullColumn("PredefinedNote", "ShowInPos", "bit", 1);
            db.AddNotNullColumn("PredefinedNote", "ShowInDigitalMenu", "bit", 0);
        }

        private void AddReceptionDateToPurchaseInvoice(IDBContext db)
        {
            // DateTime.Now only fills the new non-null column for existing rows; the update then
            // copies each invoice's Date into it.
            db.AddNotNullColumn("PurchaseInvoice", "ReceptionDate", "datetime", DateTime.Now);
            db.ExecuteNonQuery("update PurchaseInvoice set ReceptionDate = Date");
        }

        private void AddDarkImageToActionButton(IDBContext db)
        {
            // After the rename, DarkImage starts as a copy of LightImage, so existing buttons show
            // the same image in both.
            db.RenameColumn("CustomActionButton", "Image", "LightImage");
            db.AddNullColumn("CustomActionButton", "DarkImage", "varbinary(max)");
            db.ExecuteNonQuery("update CustomActionButton set DarkImage = LightImage");
        }

        private void AddKitchenDisplayPreparationOrder(IDBContext db)
        {
            db.ExecuteNonQuery(@"
CREATE TABLE [KitchenDisplayPreparationOrder](
	[KitchenDisplayId] [int] NOT NULL,
	[PreparationOrderId] [int] NOT NULL,
PRIMARY KEY 
(
	[KitchenDisplayId],
	[PreparationOrderId]
))");

            db.AddForeignKey("FK_KitchenDisplayPreparationOrder_KitchenDisplayId_KitchenDisplay", "KitchenDisplayPreparationOrder", "KitchenDisplayId", "KitchenDisplay");
            db.AddForeignKey("FK_KitchenDisplayPreparationOrder_PreparationOrderId_PreparationOrder", "KitchenDisplayPreparationOrder", "PreparationOrderId", "PreparationOrder");

            // The comma join pairs every kitchen display with each preparation order whose
            // DeletionDate is null. Kitchen displays themselves are not filtered.
            db.ExecuteNonQuery(@"
insert into KitchenDisplayPreparationOrder(KitchenDisplayId, PreparationOrderId)
select kd.Id KitchenDisplayId, po.Id PreparationOrderId
from KitchenDisplay kd, PreparationOrder po 
where po.DeletionDate is null and po.DeletionDate is null 
");
        }
    }
}
