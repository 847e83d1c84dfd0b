/*
 * Upgrades a Firebird POS database in one pass. It adds POS groups, lets categories and families
 * be tied to them, links offers to customers and tickets, and adds coupon products and lot control
 * on sale. It also splits the print settings on Pos into ticket, basic invoice and standard
 * invoice sets. HasBeenApplied treats an existing PosGroup table as proof that Up has run. Up
 * calls its steps in an order the schema needs: PosGroup and its default row come first, because
 * the group join tables reference PosGroup and UpdateIndexedGroups reads the default group's id.
 */
using System;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Offers;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini
{
    /// <summary>
    /// <seealso cref="CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini.MiniMigration_30_0_0"/>
    /// </summary>
    public class MiniMigration_30_0_0 : MiniMigration
    {
        /// <summary>
        /// Determines wheter the migration has been applied
        /// </summary>
        /// <param name="db">Database in which to check</param>
        /// <returns>True if the migration has been applied</returns>
        protected override bool HasBeenApplied(IDBContext db)
        {
            // PosGroup is the first table Up creates, so its presence marks this migration as
            // done.
            return db.ExistsTable("PosGroup");
        }

        /// <summary>
        /// Applies the changes to the database.
        /// </summary>
        /// <param name="db">Database to which to apply the changes</param>
        protected override void Up(IDBContext db)
        {
            // Must stay first, because later steps add foreign keys to PosGroup and read the id of
            // the default group this step inserts.
            AddPosGroups(db);
            AddPosGroupsToCategory(db);
            AddPosGroupsToFamily(db);
            // Runs after AddPosGroups so that max(id) in PosGroup is the id of the default group
            // created there.
            UpdateIndexedGroups(db);
            AddCouponProducts(db);
            RemoveInvalidOffersAndDiscountsFromTicketLine(db);
            RenameCategoryPosGroupsForeignKey(db);
            AddApplicationModeToOffer(db);
            AddOfferToCustomer(db);
            AddOfferToTicket(db);
            AddTicketPrintSettings(db);
            AddLotControlOnSale(db);
        }

        /// <summary>
        /// Lets a product be flagged for lot control on sale and lets a ticket line point to a lot.
        /// LotId is nullable, so existing lines get no lot, and the foreign key needs the Lot table
        /// to exist already.
        /// </summary>
        private void AddLotControlOnSale(IDBContext db)
        {
            db.AddNotNullColumn("Product", "HasLotControlOnSale", "SMALLINT", false);
            db.AddNullColumn("TicketLine", "LotId", "INTEGER");
            db.AddForeignKey("FK_TicketLine_LotId_Lot".ToFirebirdForeignKey(), "TicketLine", "LotId", "Lot");
        }

        /// <summary>
        /// Renames the existing Ticket* and Invoice* print columns on Pos to BasicInvoice* and
        /// StandardInvoice*, then adds a new Ticket* set under the names the renames freed.
        /// </summary>
        private void AddTicketPrintSettings(IDBContext db)
        {
            db.RenameColumn("Pos", "TicketWhenPrint", "BasicInvoiceWhenPrint");
            db.RenameColumn("Pos", "TicketDefaultWhenPrint", "BasicInvoiceDefaultWhenPrint");
            db.RenameColumn("Pos", "TicketSettingsPrinterName", "BasicInvoicePrinterName");
            db.RenameColumn("Pos", "TicketSettingsNumberOfCopies", "BasicInvoiceNumberOfCopies");
            // The foreign key on the template column is dropped before the column is renamed, then
            // added back under a name matching the new column.
            db.DropConstraint("Pos", "FK_Pos_TicketPrintTemplateId_PrintTemplate".ToFirebirdForeignKey());
            db.RenameColumn("Pos", "TicketPrintTemplateId", "BasicInvoicePrintTemplateId");
            db.AddForeignKey("FK_Pos_BasicInvoicePrintTemplateId_PrintTemplate".ToFirebirdForeignKey(), 
                "Pos", "BasicInvoicePrintTemplateId", "PrintTemplate");

            db.RenameColumn("Pos", "InvoiceWhenPrint", "StandardInvoiceWhenPrint");
            db.RenameColumn("Pos", "InvoiceDefaultWhenPrint", "StandardInvoiceDefaultWhenPrint");
            db.RenameColumn("Pos", "InvoiceSettingsPrinterName", "StandardInvoicePrinterName");
            db.RenameColumn("Pos", "InvoiceSettingsNumberOfCopies", "StandardInvoiceNumberOfCopies");
            db.DropConstraint("Pos", "FK_Pos_InvoicePrintTemplateId_PrintTemplate".ToFirebirdForeignKey());
            db.RenameColumn("Pos", "InvoicePrintTemplateId", "StandardInvoicePrintTemplateId");
            db.AddForeignKey("FK_Pos_StandardInvoicePrintTemplateId_PrintTemplate".ToFirebirdForeignKey(), 
                "Pos", "StandardInvoicePrintTemplateId", "PrintTemplate");

            // The new ticket settings start at WhenPrint.No with one copy.
            db.AddNotNullColumn("Pos", "TicketDefaultWhenPrint", "integer", WhenPrint.No);
            db.AddNotNullColumn("Pos", "TicketWhenPrint", "integer", WhenPrint.No);
            db.AddNotNullColumn("Pos", "TicketNumberOfCopies", "integer", 1);
            db.AddNullColumn("Pos", "TicketPrinterName", "varchar(80)");
            // Added as nullable so it can be filled from the basic invoice template before the NOT
            // NULL flag is set below.
            db.AddNullColumn("Pos", "TicketPrintTemplateId", "integer");
            db.ExecuteNonQuery("update Pos set TicketPrintTemplateId = BasicInvoicePrintTemplateId");
            db.AddForeignKey("FK_Pos_TicketPrintTemplateId_PrintTemplate".ToFirebirdForeignKey(), "Pos", "TicketPrintTemplateId", "PrintTemplate");
            // Sets the Firebird system null flag on Pos.TicketPrintTemplateId, marking the column
            // NOT NULL after the copy above. Names are compared in lower case because Firebird
            // stores unquoted names in upper case.
            db.ExecuteNonQuery(@"
UPDATE RDB$RELATION_FIELDS SET RDB$NULL_FLAG = 1
WHERE lower(RDB$FIELD_NAME) = lower('TicketPrintTemplateId') AND lower(RDB$RELATION_NAME) = lower('Pos')");
        }
        
        /// <summary>
        /// Many-to-many link between tickets and offers; the composite primary key keeps each
        /// ticket and offer pair from appearing twice.
        /// </summary>
        private void AddOfferToTicket(IDBContext db)
        {
            db.ExecuteNonQuery(@"
create table TicketOffer (
       TicketId INTEGER not null,
       OfferId INTEGER not null,
       primary key (TicketId, OfferId)
    )
");
            db.AddForeignKey("FK_TicketOffer_OfferId_Offer".ToFirebirdForeignKey(), "TicketOffer", "OfferId", "Offer");
            db.AddForeignKey("FK_TicketOffer_TicketId_Offer".ToFirebirdForeignKey(), "TicketOffer", "TicketId", "Ticket");
        }

        private void AddApplicationModeToOffer(IDBContext db)
        {
            // Existing offers get OfferApplicationMode.Multiple as their mode.
            db.AddNotNullColumn("Offer", "ApplicationMode", "INTEGER", OfferApplicationMode.Multiple);
        }

        /// <summary>
        /// Many-to-many link between customers and offers, with the pair as primary key so a
        /// customer holds each offer at most once.
        /// </summary>
        private void AddOfferToCustomer(IDBContext db)
        {
            db.ExecuteNonQuery(@"
create table CustomerOffer (
       CustomerId INTEGER not null,
       OfferId INTEGER not null,
       primary key (CustomerId, OfferId)
    )
");
            db.AddForeignKey("FK_CustomerOffer_OfferId_Offer".ToFirebirdForeignKey(), "CustomerOffer", "OfferId", "Offer");
            db.AddForeignKey("FK_CustomerOffer_CustomerId_Offer".ToFirebirdForeignKey(), "CustomerOffer", "CustomerId", "Customer");
        }

        private void RenameCategoryPosGroupsForeignKey(IDBContext db)
        {
            db.RenameConstraint(
                "FK_CategoryPosGroups_CategoryId_Family".ToFirebirdForeignKey(),
                "FK_CategoryPosGroups_CategoryId_Category".ToFirebirdForeignKey());
        }

        /// <summary>
        /// Ticket lines whose OfferId or DiscountId is 0 get both the id and its code set to null,
        /// so afterwards no line holds 0 in these columns.
        /// </summary>
        private void RemoveInvalidOffersAndDiscountsFromTicketLine(IDBContext db)
        {
            db.ExecuteNonQuery("update TicketLine set OfferId = null, OfferCode = null where OfferId = 0");
            db.ExecuteNonQuery("update TicketLine set DiscountId = null, DiscountCode = null where DiscountId = 0");
        }

        /// <summary>
        /// Single-column table of product ids; the primary key admits each product at most once.
        /// </summary>
        private void AddCouponProducts(IDBContext db)
        {
            db.ExecuteNonQuery("create table CouponProduct(ProductId int not null, primary key(ProductId))");
        }

        private void UpdateIndexedGroups(IDBContext db)
        {
            // The default group is the only row in PosGroup at this point, so max(id) returns its
            // id.
            int defaultPosGroupId = Convert.ToInt32(db.ExecuteScalar("select max(id) from PosGroup"));
            // Appends the default group id to the ProductGroups key; for example, with id 1 the
            // key ProductGroups becomes ProductGroups_1. Other KeyName rows are left as they are.
            db.ExecuteNonQuery(
                "update IndexedGroup set KeyName = KeyName || '_' || '{0}' where KeyName = 'ProductGroups'".F(defaultPosGroupId));
        }
        
        /// <summary>
        /// Creates PosGroup and its sequence, inserts one default group and puts every existing Pos
        /// in it.
        /// </summary>
        private void AddPosGroups(IDBContext db)
        {
            db.ExecuteNonQuery(@"
create table PosGroup (
	Id INT NOT NULL,
	Name VARCHAR(120) not null,
    DeletionDate timestamp,
	primary key (Id),
	unique (DeletionDate, Name))");
            db.ExecuteNonQuery("create generator sqPosGroup");
            // The Id is taken from sqPosGroup through the one-row RDB$DATABASE table, and the name
            // is the localized default POS group text.
            db.ExecuteNonQuery(@"
insert into PosGroup(Id, Name) 
values(
	(SELECT next value for sqPosGroup FROM RDB$DATABASE),
	'{0}')".F(Localize.Text(Res.Const.DEFAULT_DATA_LOADER_POS_GROUP)));
            // Reads back the id just inserted, since that row is the only one in the new table.
            int posGroupId = Convert.ToInt32(db.ExecuteScalar("select max(id) from PosGroup"));

            // Add PosGroup column to Pos, all set to the default group
            db.AddNotNullColumn("Pos", "GroupId", "int", posGroupId);
            db.AddForeignKey("FK_Pos_GroupId_PosGroup".ToFirebirdForeignKey(), "Pos", "GroupId", "PosGroup");
        }
        
        /// <summary>
        /// Every existing family gets ValidForAllPosGroups set to 1, and FamilyPosGroups starts
        /// empty; each of its rows pairs one family with one POS group.
        /// </summary>
        private void AddPosGroupsToFamily(IDBContext db)
        {
            // Add pos groups to family
            db.AddNotNullColumn("Family", "ValidForAllPosGroups", "SMALLINT", 1);
            db.ExecuteNonQuery(@"
create table FamilyPosGroups (
       FamilyId INTEGER not null,
       PosGroupId INTEGER not null,
       primary key (FamilyId, PosGroupId)
    )");
            db.AddForeignKey("FK_FamilyPosGroups_PosGroupId_PosGroup".ToFirebirdForeignKey(), "FamilyPosGroups", "PosGroupId", "PosGroup");
            db.AddForeignKey("FK_FamilyPosGroups_FamilyId_Family".ToFirebirdForeignKey(), "FamilyPosGroups", "FamilyId", "Family");
        }

        /// <summary>
        /// Every existing category gets ValidForAllPosGroups set to 1, and CategoryPosGroups starts
        /// empty; each of its rows pairs one category with one POS group.
        /// </summary>
        private void AddPosGroupsToCategory(IDBContext db)
        {
            db.AddNotNullColumn("Category", "ValidForAllPosGroups", "SMALLINT", 1);
            db.ExecuteNonQuery(@"
create table CategoryPosGroups (
       CategoryId INTEGER not null,
       PosGroupId INTEGER not null,
       primary key (CategoryId, PosGroupId)
    )");
            db.AddForeignKey("FK_CategoryPosGroups_PosGroupId_PosGroup".ToFirebirdForeignKey(), "CategoryPosGroups", "PosGroupId", "PosGroup");
            db.AddForeignKey("FK_CategoryPosGroups_CategoryId_Category".ToFirebirdForeignKey(), "CategoryPosGroups", "CategoryId", "Category");
        }
    }
}
