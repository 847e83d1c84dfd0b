/*
 * Moves the schema forward in one pass. It adds POS groups and puts every existing Pos in a
 * default group, links families and categories to groups, and creates sales orders with their
 * numbering series and drafts. It also adds training series, trainee users and training session
 * tables, and reshapes kitchen templates, payments, cancellations and ticket lines. The base
 * Migration class works through HasBeenApplied and Up, and Up runs the steps in a fixed order
 * because later steps read or reference what earlier ones create. Table and column names live
 * inside SQL strings as well as helper arguments, so a rename must change both.
 */
using System;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_65_0_0 : Migration
    {
        /// <summary>
        /// Only checks for the PosGroup table, which AddPosGroups creates as the first step of Up,
        /// so the migration counts as applied once that first step has run.
        /// </summary>
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsTable("PosGroup");
        }

        protected override void Up(IDBContext db)
        {
            // AddPosGroups must come first: UpdateIndexedGroups reads the default group's id, and
            // the family and category link tables add foreign keys to PosGroup.
            AddPosGroups(db);
            UpdateIndexedGroups(db);
            AddPosGroupsToFamily(db);
            AddPosGroupsToCategory(db);
            AddCancellationTypes(db);
            AddPaymentsToTicket(db);
            // AddSalesOrder must run before AddSalesOrderSerie, which adds Serie and Number
            // columns to the SalesOrder table and numbers its rows.
            AddSalesOrder(db);
            AddSalesOrderSerie(db);
            AddSalesOrderDraft(db);
            AddLearningSeries(db);
            AddTraineeUsers(db);
            MakeShowUserInPosNotNull(db);
            AddTrainingSessions(db);
            AddCouponSaleFormat(db);
            AddKitchenTemplateFont(db);
            AddKitchenTemplateLineMode(db);
            AddKitchenTemplateSplitPreparationByOrder(db);
            RemoveInvalidOffersAndDiscountsFromTicketLine(db);
        }

        private void RemoveInvalidOffersAndDiscountsFromTicketLine(IDBContext db)
        {
            // An id of 0 is treated as no offer or discount, and both the id and its code are
            // cleared together so they stay consistent; lines with any other id are left alone.
            db.ExecuteNonQuery("update TicketLine set OfferId = null, OfferCode = null where OfferId = 0");
            db.ExecuteNonQuery("update TicketLine set DiscountId = null, DiscountCode = null where DiscountId = 0");
        }

        private void AddKitchenTemplateSplitPreparationByOrder(IDBContext db)
        {
            // Existing templates get false for the new flag.
            db.AddNotNullColumn("KitchenPrintTemplate", "SplitPreparationByOrder", "bit", false);
        }

        private void AddKitchenTemplateLineMode(IDBContext db)
        {
            db.AddNotNullColumn("KitchenPrintTemplate", "LineMode", "int", 0);
            // ConsolidateLines is copied into LineMode before that column is dropped; reversing
            // the two steps would lose each template's setting. For example, a template with
            // ConsolidateLines = 1 ends with LineMode = 1, and 0 stays 0.
            db.ExecuteNonQuery("update KitchenPrintTemplate set LineMode = ConsolidateLines");
            db.RemoveColumn("KitchenPrintTemplate", "ConsolidateLines");
        }

        private void AddCouponSaleFormat(IDBContext db)
        {
            // One row per sale format id; the primary key stops the same format from being listed
            // twice.
            db.ExecuteNonQuery("create table CouponSaleFormat(SaleFormatId int not null, primary key(SaleFormatId)) ");
        }

        private void AddKitchenTemplateFont(IDBContext db)
        {
            // Existing templates get 0 in the new FontSize column.
            db.AddNotNullColumn("KitchenPrintTemplate", "FontSize", "bit", 0);
        }

        private void AddTrainingSessions(IDBContext db)
        {
            // Creates a session table keyed by an identity Id and two child tables with no primary
            // key of their own, which point back to a session through TrainingSessionId.
            db.ExecuteNonQuery(@"
create table TrainingSession (
       Id INT IDENTITY NOT NULL,
       PosId INT not null,
       BusinessDay DATETIME not null,
       OpenDate DATETIME not null,
       CloseDate DATETIME not null,
       Preview TEXT null,
       primary key (Id)
    )
");

            db.ExecuteNonQuery(@"
create table TrainingDocument (
       TrainingSessionId INT not null,
       documentType INT not null,
       BaseAmount DECIMAL(19,5) not null,
       TaxAmount DECIMAL(19,5) not null,
       SurchargeAmount DECIMAL(19,5) not null,
       TotalAmount DECIMAL(19,5) not null,
       Quantity INT not null
    )
");

            db.ExecuteNonQuery(@"
create table TrainingPayment (
       TrainingSessionId INT not null,
       Description NVARCHAR(255) not null,
       Amount DECIMAL(19,5) not null,
	   IsIncludedInBalance bit not null
	)
");

            // The keys are added only after all three tables exist, since both child keys
            // reference TrainingSession and the session key references Pos.
            db.AddForeignKey("FK_TrainingSession_PosId_Pos", "TrainingSession", "PosId", "Pos");
            db.AddForeignKey("FK_TrainingDocument_TrainingSessionId_TrainingSession", "TrainingDocument", "TrainingSessionId", "TrainingSession");
            db.AddForeignKey("FK_TrainingPayment_TrainingSessionId_TrainingSession", "TrainingPayment", "TrainingSessionId", "TrainingSession");
        }

        /// <summary>
        /// Repeats one pattern for six document types: insert a training row into Serie with
        /// LastNumber 0 and IsForTraining 1, add a Settings column defaulting to 0, point it at the
        /// new row by looking it up by Name, then add the foreign key. The lookup is a scalar
        /// subquery, so each name must match exactly one Serie row.
        /// </summary>
        private void AddLearningSeries(IDBContext db)
        {
            // Add training series
            db.AddNotNullColumn("Serie", "IsForTraining", "bit", false);
            // Basic invoice
            db.ExecuteNonQuery("insert into Serie(Name, DocumentType, LastNumber, IsForTraining) values ('LT', 0, 0, 1)");
            // The placeholder 0 is overwritten by the next update before the foreign key to Serie
            // is added, so the key is created over the looked-up Id and not over 0.
            db.AddNotNullColumn("Settings", "TrainingBasicInvoiceSerieId", "INT", 0);
            db.ExecuteNonQuery("update Settings set TrainingBasicInvoiceSerieId = (select Id from Serie where Name = 'LT')");
            db.AddForeignKey("FK_SystemSettings_TrainingBasicInvoiceSerieId_Serie", "Settings", "TrainingBasicInvoiceSerieId", "Serie");

            // Standard invoice
            db.ExecuteNonQuery("insert into Serie(Name, DocumentType, LastNumber, IsForTraining) values ('LF', 1, 0, 1)");
            db.AddNotNullColumn("Settings", "TrainingStandardInvoiceSerieId", "INT", 0);
            db.ExecuteNonQuery("update Settings set TrainingStandardInvoiceSerieId = (select Id from Serie where Name = 'LF')");
            db.AddForeignKey("FK_SystemSettings_TrainingStandardInvoiceSerieId_Serie", "Settings", "TrainingStandardInvoiceSerieId", "Serie");

            // Delivery note
            db.ExecuteNonQuery("insert into Serie(Name, DocumentType, LastNumber, IsForTraining) values ('LA', 2, 0, 1)");
            db.AddNotNullColumn("Settings", "TrainingDeliveryNoteSerieId", "INT", 0);
            db.ExecuteNonQuery("update Settings set TrainingDeliveryNoteSerieId = (select Id from Serie where Name = 'LA')");
            db.AddForeignKey("FK_SystemSettings_TrainingDeliveryNoteSerieId_Serie", "Settings", "TrainingDeliveryNoteSerieId", "Serie");

            // Basic Refund
            db.ExecuteNonQuery("insert into Serie(Name, DocumentType, LastNumber, IsForTraining) values ('LTD', 3, 0, 1)");
            db.AddNotNullColumn("Settings", "TrainingBasicRefundSerieId", "INT", 0);
            db.ExecuteNonQuery("update Settings set TrainingBasicRefundSerieId = (select Id from Serie where Name = 'LTD')");
            db.AddForeignKey("FK_SystemSettings_TrainingBasicRefundSerieId_Serie", "Settings", "TrainingBasicRefundSerieId", "Serie");

            // Standard Refund
            db.ExecuteNonQuery("insert into Serie(Name, DocumentType, LastNumber, IsForTraining) values ('LFD', 4, 0, 1)");
            db.AddNotNullColumn("Settings", "TrainingStandardRefundSerieId", "INT", 0);
            db.ExecuteNonQuery("update Settings set TrainingStandardRefundSerieId = (select Id from Serie where Name = 'LFD')");
            db.AddForeignKey("FK_SystemSettings_TrainingStandardRefundSerieId_Serie", "Settings", "TrainingStandardRefundSerieId", "Serie");

            // Sales order
            db.ExecuteNonQuery("insert into Serie(Name, DocumentType, LastNumber, IsForTraining) values ('LP', 5, 0, 1)");
            db.AddNotNullColumn("Settings", "TrainingSalesOrderSerieId", "INT", 0);
            db.ExecuteNonQuery("update Settings set TrainingSalesOrderSerieId = (select Id from Serie where Name = 'LP')");
            db.AddForeignKey("FK_SystemSettings_TrainingSalesOrderSerieId_Serie", "Settings", "TrainingSalesOrderSerieId", "Serie");
        }

        private void AddTraineeUsers(IDBContext db)
        {
            // Existing users get false, so none of them starts as a trainee.
            db.AddNotNullColumn("User", "IsTrainee", "bit", false);
        }

        private void MakeShowUserInPosNotNull(IDBContext db)
        {
            // Changes only the nullability of ShowInPos; the type stays bit.
            db.AlterColumnType("User", "ShowInPos", "bit not null");
        }

        private void AddCancellationTypes(IDBContext db)
        {
            // Both columns are added as nullable so the table can be altered before the update
            // below fills them.
            db.AddNullColumn("Cancellation", "ItemType", "nvarchar(255)");
            db.AddNullColumn("Cancellation", "ItemId", "int");
            // Existing cancellations all apply to tickets, so they are tagged 'T' and point at
            // their TicketId.
            db.ExecuteNonQuery("update Cancellation set ItemType = 'T', ItemId = TicketId");
        }

        private void AddSalesOrderDraft(IDBContext db)
        {
            db.ExecuteNonQuery(@"
create table SalesOrderDraft (
       Id INT IDENTITY NOT NULL,
	   Serie NVARCHAR(10) NOT NULL,
	   Number INT NOT NULL,
       DeliveryDate DATETIME null,
       TicketId INT not null,
	   Notes NVARCHAR(512) not null,
       primary key (Id)
    )
");
            // This key is declared on SalesOrderDraft and references the draft's ticket column.
            db.AddForeignKey("FK_SalesOrderDraft_TicketId_Ticket", "SalesOrderDraft", "TicketId", "Ticket");
            // Added after the table is created; no two drafts may share the same Serie and Number
            // pair.
            db.ExecuteNonQuery("ALTER TABLE SalesOrderDraft ADD CONSTRAINT UQ_DRAFT_SERIAL_NUMBER UNIQUE (Serie, Number)");
        }

        private void AddSalesOrderSerie(IDBContext db)
        {
            // The 'P' series starts with LastNumber 0; the later update raises it to the highest
            // number given to existing orders.
            db.ExecuteNonQuery("insert into Serie(Name, LastNumber, DocumentType) values ('P', 0, 5)");
            db.AddNotNullColumn("Settings", "SalesOrderSerieId", "INT", 0);
            db.ExecuteNonQuery("update Settings set SalesOrderSerieId = (select Id from Serie where Name = 'P')");
            db.AddForeignKey("FK_SystemSettings_SalesOrderSerieId_Serie", "Settings", "SalesOrderSerieId", "Serie");
            // Every existing order gets Serie 'P', and the update below gives it a Number equal to
            // its Id, so each pair is unique before the constraint is added.
            db.AddNotNullColumn("SalesOrder", "Serie", "NVARCHAR(10)", "P");
            db.AddNotNullColumn("SalesOrder", "Number", "int", 0);
            db.ExecuteNonQuery(@"update SalesOrder set Number = Id");
            // Numbering continues after existing orders: with orders of Id 1, 2 and 7 the numbers
            // become 1, 2 and 7 and LastNumber becomes 7; with no orders max returns null and
            // coalesce yields 0.
            db.ExecuteNonQuery(@"
update Serie 
set LastNumber = coalesce((select max(Number) from SalesOrder), 0) 
where Name = 'P' and DocumentType = 5");
            // Added last, after numbering, because the 0 default from AddNotNullColumn would clash
            // on any table with two or more rows.
            db.ExecuteNonQuery("ALTER TABLE SalesOrder ADD CONSTRAINT UQ_SALES_ORDER_SERIAL_NUMBER UNIQUE (Serie, Number)");
        }

        private void AddSalesOrder(IDBContext db)
        {
            // Customer details are stored as nullable columns on the order itself, next to the
            // totals and ten tax slots, each with net, gross, tax, rate, surcharge and surcharge
            // rate. Migration_661_0_0 later widens the TaxNRate and TaxNSurchargeRate columns from
            // decimal(12,4) to decimal(12,6).
            db.ExecuteNonQuery(@"
create table SalesOrder (
       Id INT IDENTITY NOT NULL,
       BusinessDay DATETIME not null,
       FrozenDate DATETIME null,
	   Date DATETIME not null,
	   PrintCount INT not null,
       UserId INT not null,
       PosId INT not null,
       DeliveryDate DATETIME null,
       TicketId INT not null,
	   Notes NVARCHAR(512) not null,
	   CustomerId INT null,
       CustomerCif NVARCHAR(120) null,
       CustomerBusinessName NVARCHAR(120) null,
       CustomerFiscalName NVARCHAR(120) null,
       CustomerDiscountRate DECIMAL(12, 6) null,
       ApplySurcharge BIT null,
       CustomerStreet NVARCHAR(120) null,
       CustomerCity NVARCHAR(120) null,
       CustomerZipCode NVARCHAR(120) null,
       CustomerRegion NVARCHAR(120) null,
	   Net DECIMAL(12, 3) not null,
       Gross DECIMAL(12, 3) not null,
       Tax DECIMAL(12, 3) not null,
       Surcharge DECIMAL(12, 3) not null,
       Tax1Net DECIMAL(12, 3) not null,
       Tax1Gross DECIMAL(12, 3) not null,
       Tax1Tax DECIMAL(12, 3) not null,
       Tax1Rate DECIMAL(12, 4) not null,
       Tax1Surcharge DECIMAL(12, 3) not null,
       Tax1SurchargeRate DECIMAL(12, 4) not null,
       Tax2Net DECIMAL(12, 3) not null,
       Tax2Gross DECIMAL(12, 3) not null,
       Tax2Tax DECIMAL(12, 3) not null,
       Tax2Rate DECIMAL(12, 4) not null,
       Tax2Surcharge DECIMAL(12, 3) not null,
       Tax2SurchargeRate DECIMAL(12, 4) not null,
       Tax3Net DECIMAL(12, 3) not null,
       Tax3Gross DECIMAL(12, 3) not null,
       Tax3Tax DECIMAL(12, 3) not null,
       Tax3Rate DECIMAL(12, 4) not null,
       Tax3Surcharge DECIMAL(12, 3) not null,
       Tax3SurchargeRate DECIMAL(12, 4) not null,
       Tax4Net DECIMAL(12, 3) not null,
       Tax4Gross DECIMAL(12, 3) not null,
       Tax4Tax DECIMAL(12, 3) not null,
       Tax4Rate DECIMAL(12, 4) not null,
       Tax4Surcharge DECIMAL(12, 3) not null,
       Tax4SurchargeRate DECIMAL(12, 4) not null,
       Tax5Net DECIMAL(12, 3) not null,
       Tax5Gross DECIMAL(12, 3) not null,
       Tax5Tax DECIMAL(12, 3) not null,
       Tax5Rate DECIMAL(12, 4) not null,
       Tax5Surcharge DECIMAL(12, 3) not null,
       Tax5SurchargeRate DECIMAL(12, 4) not null,
       Tax6Net DECIMAL(12, 3) not null,
       Tax6Gross DECIMAL(12, 3) not null,
       Tax6Tax DECIMAL(12, 3) not null,
       Tax6Rate DECIMAL(12, 4) not null,
       Tax6Surcharge DECIMAL(12, 3) not null,
       Tax6SurchargeRate DECIMAL(12, 4) not null,
       Tax7Net DECIMAL(12, 3) not null,
       Tax7Gross DECIMAL(12, 3) not null,
       Tax7Tax DECIMAL(12, 3) not null,
       Tax7Rate DECIMAL(12, 4) not null,
       Tax7Surcharge DECIMAL(12, 3) not null,
       Tax7SurchargeRate DECIMAL(12, 4) not null,
       Tax8Net DECIMAL(12, 3) not null,
       Tax8Gross DECIMAL(12, 3) not null,
       Tax8Tax DECIMAL(12, 3) not null,
       Tax8Rate DECIMAL(12, 4) not null,
       Tax8Surcharge DECIMAL(12, 3) not null,
       Tax8SurchargeRate DECIMAL(12, 4) not null,
       Tax9Net DECIMAL(12, 3) not null,
       Tax9Gross DECIMAL(12, 3) not null,
       Tax9Tax DECIMAL(12, 3) not null,
       Tax9Rate DECIMAL(12, 4) not null,
       Tax9Surcharge DECIMAL(12, 3) not null,
       Tax9SurchargeRate DECIMAL(12, 4) not null,
       Tax10Net DECIMAL(12, 3) not null,
       Tax10Gross DECIMAL(12, 3) not null,
       Tax10Tax DECIMAL(12, 3) not null,
       Tax10Rate DECIMAL(12, 4) not null,
       Tax10Surcharge DECIMAL(12, 3) not null,
       Tax10SurchargeRate DECIMAL(12, 4) not null,
       primary key (Id)
    )
");
            db.AddForeignKey("FK_SalesOrder_PosId_Pos", "SalesOrder", "PosId", "Pos");
            db.AddForeignKey("FK_SalesOrder_TicketId_Ticket", "SalesOrder", "TicketId", "Ticket");
            db.AddForeignKey("FK_SalesOrder_UserId_User", "SalesOrder", "UserId", "User");
        }

        private void AddPaymentsToTicket(IDBContext db)
        {
            // Amount -> PaidAmount
            db.RenameColumn("DocumentPayment", "Amount", "PaidAmount");
            // TicketId is added as nullable, so existing payment rows need no value for it.
            db.AlterColumnType("DocumentPayment", "MethodId", "int not null");
            db.AddNullColumn("DocumentPayment", "TicketId", "int");
            db.AddNotNullColumn("DocumentPayment", "PosId", "int", 0);
            // Fills PosId from the invoice each payment belongs to; a payment with no matching
            // Invoice row keeps the default 0.
            db.ExecuteNonQuery(@"
update p set p.PosId = i.PosId 
from DocumentPayment p 
	inner join Invoice i on i.Id = p.InvoiceId");
            db.AddForeignKey("FK_DocumentPayment_PosId_Pos", "DocumentPayment", "PosId", "Pos");
            // Existing payments get 0, so none of them is marked as a prepayment.
            db.AddNotNullColumn("DocumentPayment", "IsPrepayment", "bit", 0);
            db.AddForeignKey("FK_DocumentPayment_TicketId_Ticket", "DocumentPayment", "TicketId", "Ticket");

            // Paymet Frozen Date
            db.AddNullColumn("Ticket", "PaymentsFrozenDate", "datetime");
            // Copies FrozenDate into PaymentsFrozenDate only for tickets that have a cancellation
            // or an invoice item; every other ticket keeps null.
            db.ExecuteNonQuery(@"
update t set t.PaymentsFrozenDate = t.FrozenDate
from Ticket t 
where
	exists (select TicketId from Cancellation c where c.TicketId = t.Id)
	or exists (select TicketId from InvoiceItem ii where ii.TicketId = t.Id)");
        }

        private void UpdateIndexedGroups(IDBContext db)
        {
            // Right after AddPosGroups the table holds only the default group, so max(id) is that
            // group's id.
            int groupId = Convert.ToInt32(db.ExecuteScalar($"select max(id) from PosGroup"));
            // Only IndexedGroup rows whose KeyName is exactly 'ProductGroups' are rewritten, and
            // the new key is built from groupId.
            db.ExecuteNonQuery("update IndexedGroup set KeyName = KeyName + '_' + '{0}' where KeyName = 'ProductGroups'".F(groupId));
        }

        private void AddPosGroupsToFamily(IDBContext db)
        {
            // Existing families get ValidForAllPosGroups = true, so none of them needs rows in the
            // FamilyPosGroups link table.
            db.AddNotNullColumn("Family", "ValidForAllPosGroups", "bit", true);
            // The composite primary key lets a family be linked to each group at most once.
            db.ExecuteNonQuery(@"
create table FamilyPosGroups (
       FamilyId INT not null,
       PosGroupId INT not null,
       primary key (FamilyId, PosGroupId)
    )");
            db.AddForeignKey("FK_FamilyPosGroups_PosGroupId_PosGroup", "FamilyPosGroups", "PosGroupId", "PosGroup");
            db.AddForeignKey("FK_FamilyPosGroups_FamilyId_Family", "FamilyPosGroups", "FamilyId", "Family");
        }

        private void AddPosGroupsToCategory(IDBContext db)
        {
            // Same shape as the family link: a flag defaulting to true, plus a link table keyed by
            // the CategoryId and PosGroupId pair.
            db.AddNotNullColumn("Category", "ValidForAllPosGroups", "bit", true);
            db.ExecuteNonQuery(@"
create table CategoryPosGroups (
       CategoryId INT not null,
       PosGroupId INT not null,
       primary key (CategoryId, PosGroupId)
    )");
            db.AddForeignKey("FK_CategoryPosGroups_PosGroupId_PosGroup", "CategoryPosGroups", "PosGroupId", "PosGroup");
            db.AddForeignKey("FK_CategoryPosGroups_CategoryId_Category", "CategoryPosGroups", "CategoryId", "Category");
        }

        private void AddPosGroups(IDBContext db)
        {
            // Name is unique together with DeletionDate, so a name can only be reused by rows
            // whose DeletionDate differs.
            db.ExecuteNonQuery(@"
create table PosGroup (
	Id INT IDENTITY NOT NULL,
	Name NVARCHAR(120) not null,
	DeletionDate DateTime null,
	primary key (Id),
	unique (DeletionDate, Name))");
            // Grupo por defecto
            db.ExecuteNonQuery("insert into PosGroup(Name) values('{0}')".F((Localize.Text(Res.Const.DEFAULT_DATA_LOADER_POS_GROUP) ?? string.Empty).Replace("'", "''")));
            // Asignar al total a todos los pos
            int groupId = Convert.ToInt32(db.ExecuteScalar($"select max(id) from PosGroup"));
            // Every existing Pos row gets the default group's id through the column default, so
            // the foreign key added next finds a matching PosGroup for each row. The group name
            // comes from localized text, with null turned into an empty string and single quotes
            // doubled to keep the SQL literal intact.
            db.AddNotNullColumn("Pos", "GroupId", "int", groupId);
            db.AddForeignKey("FK_Pos_GroupId_PosGroup", "Pos", "GroupId", "PosGroup");
        }
    }
}
