/*
 * Migrates the schema and data so that tickets become separate documents. It creates the
 * Cancellation, DeliveryNote, Invoice, InvoiceItem and DocumentPayment tables, fills them from
 * Ticket rows, and then strips the moved columns from Ticket. Up runs a fixed sequence of private
 * helpers and nested migrator classes; they all work through the same IDBContext and share no
 * other state. Series move from Pos to the Settings row early, because the delivery note and
 * refund inserts read their serie names through Settings, and FrozenDate is added to Ticket before
 * any step writes it. Pos print options, action button positions, ESC/POS templates (which gain
 * company header lines), kitchen templates and products are reshaped along the way.
 * TicketTableCleaner must stay last, since the conversion steps read the Ticket columns and the
 * TicketPayment table that it removes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using CALVILIO.Common;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations {
	/// <summary>
	/// Overrides HasBeenApplied and Up. Up itself holds no existence checks for the objects it
	/// creates or drops, so it must run against a schema that has none of its changes yet.
	/// </summary>
	public class Migration_16_0_0 : Migration{
		/// <summary>
		/// The Invoice table serves as the marker. It is created only inside InvoiceMigrator, after
		/// the series, cancellations and delivery notes have been migrated, so its presence means
		/// Up reached at least that point.
		/// </summary>
		protected override bool HasBeenApplied(IDBContext db) {
			return db.ExistsTable("Invoice");
		}

		/// <summary>
		/// The order of steps matters. SeriesMigrator must come before the delivery note and
		/// invoice migrators, because their SQL reads Settings.DeliveryNoteSerieId,
		/// Settings.BasicRefundSerieId and Serie.DocumentType. AddFrozenDateColumnToTicket must
		/// come before the three steps that set Ticket.FrozenDate. TicketTableCleaner must come
		/// after everything that reads Ticket columns or TicketPayment.
		/// </summary>
		protected override void Up(IDBContext db) {
			// Touches only DisplayProfileOtherAction, so its place in the sequence does not depend
			// on any of the ticket steps.
			new ActionButtonsMigrator().RelocateActionButtons(db);

			// Drops the IncludeCompanyDataInInvoices flag. The company header text that
			// EscPosTemplatesMigrator writes further down is added with no such flag check.
			RemovePrintCompanyDataOption(db);
			// Parked tickets themselves are handled later by DeliveryNoteMigrator; only the Pos
			// setting goes here.
			RemoveParkTicketAction(db);
			
			AddInvoiceAndDeliveryNotePrintOptionsToPos(db);
			// Reads the Company row once and appends its data as header text to every print
			// template whose ESC/POS configuration GUID is replaced.
			new EscPosTemplatesMigrator().RemoveEscPosTemplatesWithCompanyData(db);
			
			// Must run before DeliveryNoteMigrator and InvoiceMigrator. It creates the
			// DocumentType 2, 3 and 4 series they number against and the Settings columns their
			// serie lookups join on.
			new SeriesMigrator().MoveSeriesFromPosToSystemSettings(db);

			// Drops four ticket summary columns from SystemCloseOut; no later step in Up reads
			// them.
			RemoveTicketSummaryDataFromSystemCloseOut(db);
			AddOptionsToKitchenTemplates(db);
			AddAskForPreparationNotesToProduct(db);

			// Adds the nullable FrozenDate that the cancellation, delivery note and invoice steps
			// fill in; rows that none of them touch keep NULL.
			AddFrozenDateColumnToTicket(db);
			// Handles only Status 2 tickets that have no TicketNumber. Numbered tickets with that
			// status are turned into refunds later by InvoiceMigrator.
			new CancellationsMigrator().ConvertCancelledOpenTicketsToCancellations(db);

            // Runs before InvoiceMigrator. A Status 4 ticket that also has a TicketNumber is
            // therefore already frozen at its delivery note date when MoveTicketsToInvoices fills
            // the remaining NULL FrozenDate values with ClosingDate.
            new DeliveryNoteMigrator().ConvertParkedTicketsToDeliveryNotes(db);
			new InvoiceMigrator().ConvertClosedTicketsToInvoicesAndRefunds(db);
			
			// Last step: removes the Ticket columns, triggers, indexes and the TicketPayment table
			// that all previous steps read from.
			new TicketTableCleaner().RemoveUnusedFieldsFromTicket(db);
		}

        private void AddAskForPreparationNotesToProduct(IDBContext db) {
			db.AddNotNullColumn("Product", "AskForPreparationNotes", "bit", false);
        }

        private void AddOptionsToKitchenTemplates(IDBContext db) {
			// Kitchen templates get two new not-null settings, with true and 0 passed as the
			// values for the rows that already exist.
			db.AddNotNullColumn("KitchenPrintTemplate", "ConsolidateLines", "bit", true);
			db.AddNotNullColumn("KitchenPrintTemplate", "Width", "integer", 0);
        }

        private void AddFrozenDateColumnToTicket(IDBContext db) {
			db.AddNullColumn("Ticket", "FrozenDate", "datetime");
        }

        /// <summary>
        /// Nothing else in Up reads this column, so dropping it early has no effect on the later
        /// steps.
        /// </summary>
        private void RemovePrintCompanyDataOption(IDBContext db) {
			db.RemoveColumn("PrintTemplate", "IncludeCompanyDataInInvoices");
        }

        private void RemoveParkTicketAction(IDBContext db) {
			db.RemoveColumn("Pos", "ParkTicketAction");
        }

        /// <summary>
        /// Keeps the existing ticket print settings under Ticket-prefixed names, adds the invoice
        /// print options as not-null ints with 0, and adds nullable delivery note options. Only Pos
        /// rows with Type 0 get delivery note values: WhenPrint and DefaultWhenPrint are set to 2,
        /// and the template and printer are copied from the ticket settings. Rows of other types
        /// keep NULL in all four delivery note columns.
        /// </summary>
        private void AddInvoiceAndDeliveryNotePrintOptionsToPos(IDBContext db) {
			// The renames must happen before the updates below, which read TicketPrintTemplateId
			// and TicketSettingsPrinterName next to the new columns.
			db.RenameColumn("Pos", "WhenPrint", "TicketWhenPrint");
			db.RenameColumn("Pos", "DefaultWhenPrint", "TicketDefaultWhenPrint");
			db.AddNotNullColumn("Pos", "InvoiceWhenPrint", "int", 0);
			db.AddNotNullColumn("Pos", "InvoiceDefaultWhenPrint", "int", 0);
			db.AddNullColumn("Pos", "DeliveryNotePrintTemplateId", "int");
			db.AddNullColumn("Pos", "DeliveryNoteSettingsPrinterName", "varchar(80)");
			db.AddNullColumn("Pos", "DeliveryNoteWhenPrint", "int");
			db.AddNullColumn("Pos", "DeliveryNoteDefaultWhenPrint", "int");
			db.ExecuteNonQuery("update Pos set DeliveryNoteWhenPrint = 2 where Type = 0");
			db.ExecuteNonQuery("update Pos set DeliveryNoteDefaultWhenPrint = 2 where Type = 0");
			db.ExecuteNonQuery("update Pos set DeliveryNotePrintTemplateId = TicketPrintTemplateId where Type = 0");
			db.ExecuteNonQuery("update Pos set DeliveryNoteSettingsPrinterName = TicketSettingsPrinterName where Type = 0");
			// Added after the template ids have been copied, so the constraint covers the values
			// taken from TicketPrintTemplateId; Pos rows left NULL reference nothing.
			db.AddForeignKey("FK_Pos_DeliveryNotePrintTemplateId_PrintTemplate", 
				"Pos", "DeliveryNotePrintTemplateId", "PrintTemplate");
        }

        /// <summary>
        /// All four columns are dropped one by one through RemoveColumn, in the order listed.
        /// </summary>
        private void RemoveTicketSummaryDataFromSystemCloseOut(IDBContext db) {
			db.RemoveColumn("SystemCloseOut", "TicketFirstNumber");
			db.RemoveColumn("SystemCloseOut", "TicketLastNumber");
			db.RemoveColumn("SystemCloseOut", "TicketCount");
			db.RemoveColumn("SystemCloseOut", "TicketNetAmount");
        }
        /// <summary>
        /// Makes room among DisplayProfileOtherAction positions. It shifts the existing buttons and
        /// fills the freed slots, and the range 23 to 31, with rows for one fixed ActionButtonId.
        /// </summary>
        private class ActionButtonsMigrator {
			public void RelocateActionButtons(IDBContext db) {
				// The two shifts run in this order, so the second threshold sees positions that
				// are already shifted. Trace: original 6 stays 6, original 7 becomes 8, original
				// 13 becomes 14, and original 14 becomes 15 and then 16. Positions 7 and 15 are
				// left empty for the inserts below.
				db.ExecuteNonQuery(@"
				update DisplayProfileOtherAction set Position = Position + 1 where Position > 6");
				db.ExecuteNonQuery(@"
				update DisplayProfileOtherAction set Position = Position + 1 where Position > 14");
				InsertNullButton(db, 7);
				InsertNullButton(db, 15);
				// Adds nine rows, at positions 23 through 31; the bound 32 is exclusive.
				for (int i = 23; i < 32; i++) {
					InsertNullButton(db, i);
				}
			}

			/// <summary>
			/// Inserts at most one row per call. Top 1 without an order by takes the
			/// DisplayProfileId of whichever existing row the server returns, and an empty
			/// DisplayProfileOtherAction table yields no insert at all. The other two columns are
			/// constants of the statement.
			/// </summary>
			private void InsertNullButton(IDBContext db, int position) {
				db.ExecuteNonQuery(@"
					insert into DisplayProfileOtherAction(DisplayProfileId, ActionButtonId, Position)
					select top 1 DisplayProfileId, '{0}', {1} 
					from DisplayProfileOtherAction".F("{ACA17932-E0EF-4313-A193-A186B8381BB3}", position));
			}
		}

        /// <summary>
        /// Creates the Cancellation table, adds a row for each Status 2 ticket that never got a
        /// TicketNumber, and then freezes those tickets at the same cancellation date.
        /// </summary>
        private class CancellationsMigrator {
			public void ConvertCancelledOpenTicketsToCancellations(IDBContext db) {
				db.ExecuteNonQuery(@"
create table Cancellation (
	Id int identity not null,
	BusinessDay datetime not null,
	CreationDate datetime not null,
	TicketId int not null,
	UserId int not null,
	PosId int not null,
	Reason nvarchar(255) not null,
	primary key(Id))");
				// The foreign keys exist before the insert below, so every inserted TicketId,
				// UserId and PosId must reference an existing row or the statement fails.
				db.AddForeignKey("FK_Cancellation_TicketId_Ticket", 
					"Cancellation", "TicketId", "Ticket");
				db.AddForeignKey("FK_Cancellation_UserId_User",
					"Cancellation", "UserId", "User");
				db.AddForeignKey("FK_Cancellation_PosId_Pos",
					"Cancellation", "PosId", "Pos");

				// CreationDate falls back from CancelDate to one second after the ticket's
				// CreationDate, and then to BusinessDay; a ticket created at 10:00:00 with no
				// CancelDate gets 10:00:01. PosId comes from the Cancel audit event, or from the
				// lowest Pos Id when there is none; a ticket with several such events yields one
				// row per event. The follow-up update uses the same coalesce chain, so each
				// ticket's FrozenDate equals its Cancellation.CreationDate.
				db.ExecuteNonQuery(@"
insert into Cancellation
	(BusinessDay, CreationDate, TicketId, UserId, PosId, Reason)
select 
	BusinessDay, coalesce(CancelDate, dateadd(ss, 1, CreationDate), BusinessDay), t.Id, CancelUserId, 
	coalesce(e.PosId, (select min(id) from Pos)) as PosId, 
	CancelReason
from Ticket t left join AuditEvent e 
	on t.Id = e.TicketId and e.Type = 20002 /* Cancel */
where 
	t.Status = 2 and t.TicketNumber is null
order by 
	t.Id");
				// ponemos la fecha de facturación a la fecha de anulación
				// de esta forma las reaperturas posteriores a la facturación no lo modificarán
				db.ExecuteNonQuery(@"update Ticket set FrozenDate = coalesce(CancelDate, dateadd(ss, 1, CreationDate), BusinessDay) where Status = 2 and TicketNumber is null");
			}
		}
		
		/// <summary>
		/// Turns Status 4 tickets into DeliveryNote rows. It creates the table, copies each
		/// ticket's customer and tax data into it, and only then freezes the tickets, since the
		/// freeze joins on the new notes.
		/// </summary>
		private class DeliveryNoteMigrator {
			public void ConvertParkedTicketsToDeliveryNotes(IDBContext db) {
				CreateDeliveryNoteTable(db);
				MoveParkedTicketsToDeliveryNotes(db);
				FreezeParkedTickets(db);
			}

			/// <summary>
			/// Touches only tickets that have a DeliveryNote. Because DeliveryNote.TicketId is
			/// unique, each of these tickets gets exactly one date.
			/// </summary>
			private void FreezeParkedTickets(IDBContext db) {
				// Congelamos los tickets aparcados con la fecha de las
				// notas de entrega que acabamos de crear
				db.ExecuteNonQuery(@"
					update t set FrozenDate = n.CreationDate
					from Ticket t inner join DeliveryNote n on t.Id = n.TicketId");
			}

			/// <summary>
			/// For each Status 4 ticket the CTE takes the latest ticketPark audit event, meaning
			/// the highest AuditEvent Id, and numbers the tickets from 1 by BusinessDay and then by
			/// park time, or by CreationDate when there is no event. With at most one event per
			/// ticket, each ticket yields one note, as the unique TicketId and (Serie, Number) keys
			/// require. A missing user or Pos falls back to the lowest Id in User or Pos. Serie is
			/// the name referenced by Settings.DeliveryNoteSerieId.
			/// </summary>
			private void MoveParkedTicketsToDeliveryNotes(IDBContext db) {
				db.ExecuteNonQuery(@"
with noteNumber(
	TicketId,
	Number,
	Date,
	UserId,
	PosId) 
as (
	select 
		t.id, 
		row_number() over (order by t.BusinessDay, coalesce(e.Time, t.CreationDate)) as number, 
		e.Time, 
		e.UserId,
		e.PosId
	from Ticket t left outer join AuditEvent e on 
		e.Id = (select max(id) from AuditEvent where TicketId = t.Id and Type = 10008 /* ticketPark */)		
	where t.Status = 4  
)
insert into DeliveryNote (
	Serie, 
	Number, 
	TicketId, BusinessDay, CreationDate, FrozenDate,
	UserId,
	PosId,
	Notes, PrintCount,
	CustomerId, CustomerCif, CustomerBusinessName, CustomerFiscalName,
	CustomerDiscountRate, ApplySurcharge, CustomerStreet, CustomerCity,
	CustomerZipCode, CustomerRegion,
	Net, Gross, Tax, Surcharge,
	Tax1Net, Tax1Gross, Tax1Tax, Tax1Rate, Tax1Surcharge, Tax1SurchargeRate,
	Tax2Net, Tax2Gross, Tax2Tax, Tax2Rate, Tax2Surcharge, Tax2SurchargeRate,
	Tax3Net, Tax3Gross, Tax3Tax, Tax3Rate, Tax3Surcharge, Tax3SurchargeRate,
	Tax4Net, Tax4Gross, Tax4Tax, Tax4Rate, Tax4Surcharge, Tax4SurchargeRate,
	Tax5Net, Tax5Gross, Tax5Tax, Tax5Rate, Tax5Surcharge, Tax5SurchargeRate,
	Tax6Net, Tax6Gross, Tax6Tax, Tax6Rate, Tax6Surcharge, Tax6SurchargeRate,
	Tax7Net, Tax7Gross, Tax7Tax, Tax7Rate, Tax7Surcharge, Tax7SurchargeRate,
	Tax8Net, Tax8Gross, Tax8Tax, Tax8Rate, Tax8Surcharge, Tax8SurchargeRate,
	Tax9Net, Tax9Gross, Tax9Tax, Tax9Rate, Tax9Surcharge, Tax9SurchargeRate,
	Tax10Net, Tax10Gross, Tax10Tax, Tax10Rate, Tax10Surcharge, Tax10SurchargeRate)
select
	(select se.[Name] from Serie se inner join Settings st on se.Id = st.DeliveryNoteSerieId),
	noteNumber.Number, 
	t.Id, t.BusinessDay, coalesce(noteNumber.Date, t.CreationDate), null,
	coalesce(noteNumber.UserId, (select min(Id) from [User])),
	coalesce(noteNumber.PosId, (select min(Id) from Pos)),
	t.ParkReason, 0,
	t.CustomerId, t.CustomerCif, t.CustomerBusinessName, t.CustomerFiscalName,
	t.CustomerDiscountRate, t.ApplySurcharge, t.CustomerStreet, t.CustomerCity,
	t.CustomerZipCode, t.CustomerRegion,
	t.Net, Gross, Tax, Surcharge,
	t.Tax1Net, t.Tax1Gross, t.Tax1Tax, t.Tax1Rate, t.Tax1Surcharge, t.Tax1SurchargeRate,
	t.Tax2Net, t.Tax2Gross, t.Tax2Tax, t.Tax2Rate, t.Tax2Surcharge, t.Tax2SurchargeRate,
	t.Tax3Net, t.Tax3Gross, t.Tax3Tax, t.Tax3Rate, t.Tax3Surcharge, t.Tax3SurchargeRate,
	t.Tax4Net, t.Tax4Gross, t.Tax4Tax, t.Tax4Rate, t.Tax4Surcharge, t.Tax4SurchargeRate,
	t.Tax5Net, t.Tax5Gross, t.Tax5Tax, t.Tax5Rate, t.Tax5Surcharge, t.Tax5SurchargeRate,
	t.Tax6Net, t.Tax6Gross, t.Tax6Tax, t.Tax6Rate, t.Tax6Surcharge, t.Tax6SurchargeRate,
	t.Tax7Net, t.Tax7Gross, t.Tax7Tax, t.Tax7Rate, t.Tax7Surcharge, t.Tax7SurchargeRate,
	t.Tax8Net, t.Tax8Gross, t.Tax8Tax, t.Tax8Rate, t.Tax8Surcharge, t.Tax8SurchargeRate,
	t.Tax9Net, t.Tax9Gross, t.Tax9Tax, t.Tax9Rate, t.Tax9Surcharge, t.Tax9SurchargeRate,
	t.Tax10Net, t.Tax10Gross, t.Tax10Tax, t.Tax10Rate, t.Tax10Surcharge, t.Tax10SurchargeRate
from 
	Ticket t 
	inner join noteNumber on t.Id = noteNumber.TicketId
where
	t.Status = 4
order by Number

");
				// The DocumentType 2 serie is the one Settings.DeliveryNoteSerieId points at. Its
				// LastNumber becomes the highest number assigned: three converted notes give 3,
				// and no notes give 0.
				db.ExecuteNonQuery(@"
update Serie 
set LastNumber = coalesce((select max(Number) from DeliveryNote), 0)
where DocumentType = 2");
			}
			/// <summary>
			/// Serie is NVARCHAR(10), the same width SeriesMigrator gives Serie.Name. The unique
			/// keys allow one note per ticket and one note per serie and number.
			/// </summary>
			private void CreateDeliveryNoteTable(IDBContext db) {
				db.ExecuteNonQuery(@" 
create table DeliveryNote (
        Id INT IDENTITY NOT NULL,
       Serie NVARCHAR(10) not null,
       Number INT not null,
       TicketId INT not null,
       BusinessDay DATETIME not null,
       CreationDate DATETIME not null,
       FrozenDate DATETIME null,
       UserId INT not null,
       PosId INT not null,
       Notes NVARCHAR(512) not null,
       PrintCount INT not null,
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
       Tax3Rate DECIMAL(12, 3) not null,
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
       primary key (Id),
      unique (Serie, Number),
      unique (TicketId)
    )");
				// Foreign keys are created while DeliveryNote is still empty, so the inserted
				// TicketId, UserId and PosId values are checked as they go in.
				db.AddForeignKey("FK_DeliveryNote_TicketId_Ticket", 
					"DeliveryNote", "TicketId", "Ticket");
				db.AddForeignKey("FK_DeliveryNote_UserId_User",
					"DeliveryNote", "UserId", "User");
				db.AddForeignKey("FK_DeliveryNote_PosId_Pos",
					"DeliveryNote", "PosId", "Pos");
			}
		}

		/// <summary>
		/// Moves ESC/POS templates from two old configuration GUIDs to their replacements, and
		/// appends three header text elements with company data to each affected print template.
		/// </summary>
		private class EscPosTemplatesMigrator {
			public void RemoveEscPosTemplatesWithCompanyData(IDBContext db) {
				// Maps each old ConfigurationId to the one that replaces it; the key also selects
				// the column width through GetNumberOfColumnsOfTemplate.
				var templates = new Dictionary<string, string> {
					{"{B225E4C3-5E90-427b-889D-F6273F962C39}", "{A5EF6E66-ED31-441a-AEDD-A8FF87094C69}"},
					{"{3F74556E-5103-4222-8DF6-875D9836A3D1}", "{B15D7F88-D017-47ad-81FB-FA6DCDDFD69E}"}
				};
				// The company data is read once and reused for every template in both mappings.
				var companyData = this.GetCompanyData(db);
				templates.Each(replacement => {
					// ids is a List filled before any update. The second pass below therefore
					// still visits these templates after their ConfigurationId no longer matches
					// the old GUID.
					var ids = GetPrintTemplateIdsWithGuid(replacement.Key, db); 
					ids.Each(id => db.WithCommand(@"
update EscPosTemplate set ConfigurationId = @newConfigurationId where PrintTemplateId = @templateId", cmd => {
						db.AddParameterWithValue(cmd, "@templateId", id);
						db.AddParameterWithValue(cmd, "@newConfigurationId", new Guid(replacement.Value));
						cmd.ExecuteNonQuery();
					}));
					// For each template, three header elements are appended first, and then their
					// Ids are read back and TextElement rows attached. This order is required
					// because GetCompanyTemplateElementsIds picks the three highest header
					// indexes.
					ids.Each(id => {
						AddCompanyTemplateElements(id, db);
						AddCompanyHeaderTextElements(GetCompanyTemplateElementsIds(id, db), 
							companyData,
							GetNumberOfColumnsOfTemplate(replacement.Key),
							GetTemplateLanguageCode(id, db), db);
					});
				});
			}

			/// <summary>
			/// Returns Language.DEFAULT.Code when the template's LanguageCode is NULL; otherwise it
			/// returns the stored code converted to a string.
			/// </summary>
			private string GetTemplateLanguageCode(int templateId, IDBContext db) {
				var code = "";
				db.WithCommand(@"select LanguageCode from PrintTemplate where Id = @templateId", cmd => {
					db.AddParameterWithValue(cmd, "@templateId", templateId);
					object o = cmd.ExecuteScalar();
					code = o == DBNull.Value ? Language.DEFAULT.Code : Convert.ToString(cmd.ExecuteScalar());
				});
				return code;
			}
			
			/// <summary>
			/// Fills the elements in ascending Id order. Element 0 gets the fiscal name, bold and
			/// double height, passed through AlignMiddle with numberOfColumns. Element 1 gets the
			/// street, then region and zip code in parentheses, shaped like S (R - Z). Element 2
			/// gets the localized CIF label followed by the Cif. The method throws if elementIds
			/// has fewer than three entries or companyData lacks a key.
			/// </summary>
			private void AddCompanyHeaderTextElements(int[] elementIds, Dictionary<string, string> companyData, int numberOfColumns, string languageCode, IDBContext db) {
				db.WithCommand(@"insert into TextElement(Id, Text, Bold, Underlined, DoubleHeight, DoubleWidth) values (@elementId, @text, @bold, 0, @doubleHeight, 0)", cmd => {
					db.AddParameterWithValue(cmd, "@elementId", elementIds[0]); 
					db.AddParameterWithValue(cmd, "@text", companyData["FiscalName"].AlignMiddle(numberOfColumns));
					db.AddParameterWithValue(cmd, "@bold", true);
					db.AddParameterWithValue(cmd, "@doubleHeight", true);
					cmd.ExecuteNonQuery();
				});
				db.WithCommand(@"insert into TextElement(Id, Text, Bold, Underlined, DoubleHeight, DoubleWidth) values (@elementId, @text, @bold, 0, @doubleHeight, 0)", cmd => {
					db.AddParameterWithValue(cmd, "@elementId", elementIds[1]); 
					db.AddParameterWithValue(cmd, "@text", string.Format("{0} ({1} - {2})", companyData["Street"], companyData["Region"], companyData["ZipCode"]));
					db.AddParameterWithValue(cmd, "@bold", false);
					db.AddParameterWithValue(cmd, "@doubleHeight", false);
					cmd.ExecuteNonQuery();
				});
				db.WithCommand(@"insert into TextElement(Id, Text, Bold, Underlined, DoubleHeight, DoubleWidth) values (@elementId, @text, @bold, 0, @doubleHeight, 0)", cmd => {
					db.AddParameterWithValue(cmd, "@elementId", elementIds[2]); 
					// The label comes from Localize.Text for the template's own LanguageCode, so
					// templates in different languages get different label text.
					db.AddParameterWithValue(cmd, "@text", Localize.Text(languageCode, Doc.ESCPOS_CIF_L5) + companyData["Cif"]);
					db.AddParameterWithValue(cmd, "@bold", false);
					db.AddParameterWithValue(cmd, "@doubleHeight", false);
					cmd.ExecuteNonQuery();
				});
			}
			
			/// <summary>
			/// Reads back the elements just added by AddCompanyTemplateElements. The top 3 by
			/// descending TemplateHeaderIndex are the new ones, because they were placed after the
			/// previous maximum. Sorting by Id then hands them to AddCompanyHeaderTextElements in
			/// ascending Id order instead of the reversed index order.
			/// </summary>
			private int[] GetCompanyTemplateElementsIds(int templateId, IDBContext db) {
				var ids = new List<int>();
				db.WithCommand(@"select top 3 Id from EscPosTemplateElement where TemplateHeaderId = @templateId order by TemplateHeaderIndex desc", cmd => {
					db.AddParameterWithValue(cmd, "@templateId", templateId);
					using (IDataReader r = cmd.ExecuteReader()) {
						while (r.Read()) {
							ids.Add(Convert.ToInt32(r["Id"]));
						}
					}
				});
				ids.Sort();
				return ids.ToArray();
			}
			
			/// <summary>
			/// The first dictionary key yields 42 columns and the second yields 48. The width is
			/// used only to align the fiscal name line.
			/// </summary>
			private int GetNumberOfColumnsOfTemplate(string guid) {
				return guid == "{B225E4C3-5E90-427b-889D-F6273F962C39}" || guid == "{A5EF6E66-ED31-441a-AEDD-A8FF87094C69}" ? 42 : 48;
			}
			
			/// <summary>
			/// Appends three header elements right after the current last index. A header whose
			/// maximum index is 5 gets 6, 7 and 8; an empty header, with maximum -1, gets 0, 1 and
			/// 2. The footer columns are left NULL.
			/// </summary>
			private void AddCompanyTemplateElements(int templateId, IDBContext db) {
				int lastPosition = GetLastHeaderElementPosition(templateId, db);
				db.WithCommand("insert into EscPosTemplateElement(TemplateHeaderId, TemplateHeaderIndex, TemplateFooterId, TemplateFooterIndex) values(@templateId, @position, null, null)", cmd => {
					db.AddParameterWithValue(cmd, "@position", lastPosition + 1);
					db.AddParameterWithValue(cmd, "@templateId", templateId);
					cmd.ExecuteNonQuery();
				});
				db.WithCommand("insert into EscPosTemplateElement(TemplateHeaderId, TemplateHeaderIndex, TemplateFooterId, TemplateFooterIndex) values(@templateId, @position, null, null)", cmd => {
					db.AddParameterWithValue(cmd, "@position", lastPosition + 2);
					db.AddParameterWithValue(cmd, "@templateId", templateId);
					cmd.ExecuteNonQuery();
				});
				db.WithCommand("insert into EscPosTemplateElement(TemplateHeaderId, TemplateHeaderIndex, TemplateFooterId, TemplateFooterIndex) values(@templateId, @position, null, null)", cmd => {
					db.AddParameterWithValue(cmd, "@position", lastPosition + 3);
					db.AddParameterWithValue(cmd, "@templateId", templateId);
					cmd.ExecuteNonQuery();
				});
			}
			
			/// <summary>
			/// max() over no rows yields NULL, which is mapped to -1 so that the first appended
			/// element lands at index 0.
			/// </summary>
			private int GetLastHeaderElementPosition(int templateId, IDBContext db) {
				int position = -1;
				db.WithCommand("select max(TemplateHeaderIndex) from EscPosTemplateElement where TemplateHeaderId = @templateId", cmd => {
					db.AddParameterWithValue(cmd, "@templateId", templateId);
					object o = cmd.ExecuteScalar();
					position = o == DBNull.Value ? -1 :  Convert.ToInt32(cmd.ExecuteScalar());
				});
				return position;
			}
			
			/// <summary>
			/// NULL columns become empty text, because the ?? only catches a real null and
			/// DBNull.Value.ToString() returns an empty string. If the callback runs for more than
			/// one Company row, Dictionary.Add throws on the repeated keys. With no row the
			/// dictionary stays empty, and the later companyData lookups throw
			/// KeyNotFoundException.
			/// </summary>
			private Dictionary<string, string> GetCompanyData(IDBContext db) {
				var companyData = new Dictionary<string, string>();
				db.ExecuteReader(@"select * from Company", reader => {
					companyData.Add("FiscalName", (reader["FiscalName"]??"").ToString());
					companyData.Add("Street", (reader["Street"]??"").ToString());
					companyData.Add("Region", (reader["Region"]??"").ToString());
					companyData.Add("ZipCode", (reader["ZipCode"]??"").ToString());
					companyData.Add("Cif", (reader["Cif"]??"").ToString());
				});
				return companyData;
			}
			
			/// <summary>
			/// Collects the PrintTemplateId of every EscPosTemplate that uses the given
			/// configuration; new Guid throws on text that is not a valid GUID.
			/// </summary>
			private IEnumerable<int> GetPrintTemplateIdsWithGuid(string guid, IDBContext db) {
				var ids = new List<int>();
				db.WithCommand(@"select PrintTemplateId from EscPosTemplate where ConfigurationId = @configurationId", cmd => {
					db.AddParameterWithValue(cmd, "@configurationId", new Guid(guid));
					using (IDataReader r = cmd.ExecuteReader()) {
						while (r.Read()) {
							ids.Add(Convert.ToInt32(r["PrintTemplateId"]));
						}
					}
				});
				return ids;
			}
		}

		/// <summary>
		/// Builds the invoice model in five ordered steps. It creates the tables, adds negated
		/// refund copies of numbered Status 2 and 3 tickets, duplicates the marked refunds into
		/// Profile 1, copies Status 3 tickets under their invoice serie and number, and finally
		/// turns every numbered ticket into an Invoice with items and payments. The copy steps add
		/// Ticket rows that the final step picks up, so that step must run last.
		/// </summary>
		private class InvoiceMigrator {
			public void ConvertClosedTicketsToInvoicesAndRefunds(IDBContext db) {
				CreateInvoiceTables(db);
				// Adds and then drops the temporary OriginalId and OriginalLineId columns; it has
				// to drop them before CopyInvoicedTicketsAsInvoices adds columns with the same
				// names again.
				CopyCancelledAndInvoicedTicketsInRegularProfileAsRefunds(db);
				CopyRegularProfileRefundsAsMigratedRefunds(db);
				CopyInvoicedTicketsAsInvoices(db);
				MoveTicketsToInvoices(db);
			}

			/// <summary>
			/// Copies every Status 3 ticket as a new Ticket. The copy takes InvoiceSerie and
			/// InvoiceNumber as its TicketSerie and TicketNumber, and InvoiceDate as its creation,
			/// closing and frozen dates; its own InvoiceSerie and InvoiceNumber are NULL. Lines,
			/// addins and payments are copied unchanged.
			/// </summary>
			private void CopyInvoicedTicketsAsInvoices(IDBContext db) {
				// These columns are a temporary link from each copy to its source ticket, and from
				// each copied line to its source line. The child inserts use them, and they are
				// dropped at the end.
				db.ExecuteNonQuery("alter table Ticket add OriginalId int null");
				db.ExecuteNonQuery("alter table TicketLine add OriginalLineId int null");
	
				// The collector Pos comes from the invoice audit event (Type 20009), or otherwise
				// from the ticket's CollecterPosId. A ticket with several such events is copied
				// once per event.
				db.ExecuteNonQuery(@"
insert into Ticket (
	OriginalId, FrozenDate,
	OpenerUserId, Status, Profile, CreationDate, BusinessDay,
	SaleCenterId, SaleCenterName, SaleLocationName, 
	AskForTableCompanions, TableCompanions,
	t.Type, PriceListId, UseCurrentSaleCenterPriceList,
	CashDiscount, DiscountRate, ChangeAmount,
	PrintCount, HasBeenPrintedAfterClose, MainCoursesRequested,
	TicketSerie, 
	TicketNumber, 
	ClosingDate, 
	CollecterUserId, 
	CollecterPosId,
	CustomerId, CustomerCif, CustomerBusinessName, CustomerFiscalName,
	CustomerDiscountRate, ApplySurcharge, 
	CustomerStreet, CustomerCity, CustomerZipCode, CustomerRegion,
	InvoiceSerie, InvoiceNumber, InvoiceDate, InvoiceUserId,
	CancelDate, CancelReason, CancelUserId, 
    Net, Gross, Tax, Surcharge,
	Tax1Net, Tax1Gross, Tax1Tax, Tax1Rate, Tax1Surcharge, Tax1SurchargeRate,
	Tax2Net, Tax2Gross, Tax2Tax, Tax2Rate, Tax2Surcharge, Tax2SurchargeRate,
	Tax3Net, Tax3Gross, Tax3Tax, Tax3Rate, Tax3Surcharge, Tax3SurchargeRate,
	Tax4Net, Tax4Gross, Tax4Tax, Tax4Rate, Tax4Surcharge, Tax4SurchargeRate,
	Tax5Net, Tax5Gross, Tax5Tax, Tax5Rate, Tax5Surcharge, Tax5SurchargeRate,
	Tax6Net, Tax6Gross, Tax6Tax, Tax6Rate, Tax6Surcharge, Tax6SurchargeRate,
	Tax7Net, Tax7Gross, Tax7Tax, Tax7Rate, Tax7Surcharge, Tax7SurchargeRate,
	Tax8Net, Tax8Gross, Tax8Tax, Tax8Rate, Tax8Surcharge, Tax8SurchargeRate,
	Tax9Net, Tax9Gross, Tax9Tax, Tax9Rate, Tax9Surcharge, Tax9SurchargeRate,
	Tax10Net, Tax10Gross, Tax10Tax, Tax10Rate, Tax10Surcharge, Tax10SurchargeRate)
select 
	t.Id, InvoiceDate,
	InvoiceUserId, Status, Profile, InvoiceDate, BusinessDay,
	SaleCenterId, SaleCenterName, SaleLocationName, 
	AskForTableCompanions, TableCompanions,
	t.Type, PriceListId, UseCurrentSaleCenterPriceList,
	CashDiscount, DiscountRate, ChangeAmount,
	PrintCount, HasBeenPrintedAfterClose, MainCoursesRequested,
	InvoiceSerie, 
	InvoiceNumber,
	InvoiceDate,
	InvoiceUserId,
	coalesce(e.PosId, CollecterPosId),
	CustomerId, CustomerCif, CustomerBusinessName, CustomerFiscalName,
	CustomerDiscountRate, ApplySurcharge, 
	CustomerStreet, CustomerCity, CustomerZipCode, CustomerRegion,
	null, null, InvoiceDate, InvoiceUserId,
	CancelDate, CancelReason, CancelUserId, 
	Net, Gross, Tax, Surcharge,
	Tax1Net, Tax1Gross, Tax1Tax, Tax1Rate, Tax1Surcharge, Tax1SurchargeRate,
	Tax2Net, Tax2Gross, Tax2Tax, Tax2Rate, Tax2Surcharge, Tax2SurchargeRate,
	Tax3Net, Tax3Gross, Tax3Tax, Tax3Rate, Tax3Surcharge, Tax3SurchargeRate,
	Tax4Net, Tax4Gross, Tax4Tax, Tax4Rate, Tax4Surcharge, Tax4SurchargeRate,
	Tax5Net, Tax5Gross, Tax5Tax, Tax5Rate, Tax5Surcharge, Tax5SurchargeRate,
	Tax6Net, Tax6Gross, Tax6Tax, Tax6Rate, Tax6Surcharge, Tax6SurchargeRate,
	Tax7Net, Tax7Gross, Tax7Tax, Tax7Rate, Tax7Surcharge, Tax7SurchargeRate,
	Tax8Net, Tax8Gross, Tax8Tax, Tax8Rate, Tax8Surcharge, Tax8SurchargeRate,
	Tax9Net, Tax9Gross, Tax9Tax, Tax9Rate, Tax9Surcharge, Tax9SurchargeRate,
	Tax10Net, Tax10Gross, Tax10Tax, Tax10Rate, Tax10Surcharge, Tax10SurchargeRate
from 
	Ticket t 
	left outer join AuditEvent e on 
		t.Id = e.TicketId and e.Type = 20009
where 
	Status = 3");
				// Only rows with OriginalId set can match on new.OriginalId, so lines are copied
				// just for the tickets inserted above. Each copy keeps its TicketLineIndex and
				// records its source line in OriginalLineId.
				db.ExecuteNonQuery(@"
insert into TicketLine (
	OriginalLineId,
	TotalAmount, UnitPrice, TotalCostPrice, UnitCostPrice,
	Quantity, DiscountRate, CashDiscount, HasBeenPrinted, 
	SaleFormatId, SaleFormatName, SaleFormatRatio,
	ProductName, ProductPrice, ProductCostPrice, 
	VatId, VatRate, SurchargeRate,
	PriceListId, PrintMode, PreparationType, Notes,
	Status, PreparationOrder, TicketId, TicketLineIndex)
select
	l.Id,
	l.TotalAmount, l.UnitPrice, l.TotalCostPrice, l.UnitCostPrice,
	l.Quantity, l.DiscountRate, l.CashDiscount, l.HasBeenPrinted,
	l.SaleFormatId, l.SaleFormatName, l.SaleFormatRatio,
	l.ProductName, l.ProductPrice, l.ProductCostPrice,
	l.VatId, l.VatRate, l.SurchargeRate,
	l.PriceListId, l.PrintMode, l.PreparationType, l.Notes,
	l.Status, l.PreparationOrder, new.Id, l.TicketLineIndex
from 
	Ticket new 
	inner join Ticket original on
		new.OriginalId = original.Id
	inner join TicketLine l on 
		l.TicketId = original.Id");
				// Addins follow their line through OriginalLineId, since the new line Id can be
				// found only through that link.
				db.ExecuteNonQuery(@"
insert into TicketLineAddin (
	TicketLineId, 
	SaleFormatId, SaleFormatName, SaleFormatRatio, 
	ProductName, Price,
	VatId, VatRate, SurchargeRate,
	PreparationType, PriceListId, PrintMode, 
	CostPrice, AddinIndex)
select
	new.Id,
	a.SaleFormatId, a.SaleFormatName, a.SaleFormatRatio,
	a.ProductName, a.Price,
	a.VatId, a.VatRate, a.SurchargeRate,
	a.PreparationType, a.PriceListId, a.PrintMode,
	a.CostPrice, a.AddinIndex
from
	TicketLine new
	inner join TicketLine original on
		new.OriginalLineId = original.Id
	inner join TicketLineAddin a on 
		original.Id = a.TicketLineId");
				// Payments are copied without change amounts. ChangeAmount stays on the ticket
				// copy and is read again when the DocumentPayment rows are built.
				db.ExecuteNonQuery(@"
insert into TicketPayment(
	TicketId, MethodId, Amount, TipAmount, TicketPaymentIndex)
select
	new.Id, tp.MethodId, tp.Amount, tp.TipAmount, tp.TicketPaymentIndex
from 
	Ticket new 
	inner join Ticket original on new.OriginalId = original.Id
	inner join TicketPayment tp on original.Id = tp.TicketId");
				// Dropping both link columns here leaves Ticket and TicketLine with the same
				// columns they had before the method ran.
				db.ExecuteNonQuery("alter table TicketLine drop column OriginalLineId");
				db.ExecuteNonQuery("alter table Ticket drop column OriginalId");
			}
			
			/// <summary>
			/// The source rows are the refunds marked Profile 2 by
			/// CopyCancelledAndInvoicedTicketsInRegularProfileAsRefunds. Each one is copied with
			/// Profile 1. Because no OriginalId exists at this point, lines and payments are
			/// matched by equal TicketSerie and TicketNumber between the Profile 2 source and the
			/// Profile 1 copy. At the end the marked rows return to Profile 0, so the refund exists
			/// once in each profile under the same serie and number.
			/// </summary>
			private void CopyRegularProfileRefundsAsMigratedRefunds(IDBContext db) {
				db.ExecuteNonQuery(@"
insert into Ticket (
	FrozenDate,
	OpenerUserId, Status, Profile, CreationDate, BusinessDay,
	SaleCenterId, SaleCenterName, SaleLocationName, 
	AskForTableCompanions, TableCompanions,
	Type, PriceListId, UseCurrentSaleCenterPriceList,
	CashDiscount, DiscountRate, ChangeAmount,
	PrintCount, HasBeenPrintedAfterClose, MainCoursesRequested,
	TicketSerie, 
	TicketNumber, 
	ClosingDate, 
	CollecterUserId, 
	CollecterPosId,
	CustomerId, CustomerCif, CustomerBusinessName, CustomerFiscalName,
	CustomerDiscountRate, ApplySurcharge, 
	CustomerStreet, CustomerCity, CustomerZipCode, CustomerRegion,
	InvoiceSerie, InvoiceNumber, InvoiceDate, InvoiceUserId,
	CancelDate, CancelReason, CancelUserId, 
    Net, Gross, Tax, Surcharge,
	Tax1Net, Tax1Gross, Tax1Tax, Tax1Rate, Tax1Surcharge, Tax1SurchargeRate,
	Tax2Net, Tax2Gross, Tax2Tax, Tax2Rate, Tax2Surcharge, Tax2SurchargeRate,
	Tax3Net, Tax3Gross, Tax3Tax, Tax3Rate, Tax3Surcharge, Tax3SurchargeRate,
	Tax4Net, Tax4Gross, Tax4Tax, Tax4Rate, Tax4Surcharge, Tax4SurchargeRate,
	Tax5Net, Tax5Gross, Tax5Tax, Tax5Rate, Tax5Surcharge, Tax5SurchargeRate,
	Tax6Net, Tax6Gross, Tax6Tax, Tax6Rate, Tax6Surcharge, Tax6SurchargeRate,
	Tax7Net, Tax7Gross, Tax7Tax, Tax7Rate, Tax7Surcharge, Tax7SurchargeRate,
	Tax8Net, Tax8Gross, Tax8Tax, Tax8Rate, Tax8Surcharge, Tax8SurchargeRate,
	Tax9Net, Tax9Gross, Tax9Tax, Tax9Rate, Tax9Surcharge, Tax9SurchargeRate,
	Tax10Net, Tax10Gross, Tax10Tax, Tax10Rate, Tax10Surcharge, Tax10SurchargeRate)
select 
	FrozenDate,
	OpenerUserId, Status, 1, CreationDate, BusinessDay,
	SaleCenterId, SaleCenterName, SaleLocationName, 
	AskForTableCompanions, TableCompanions,
	t.Type, PriceListId, UseCurrentSaleCenterPriceList,
	CashDiscount, DiscountRate, ChangeAmount,
	PrintCount, HasBeenPrintedAfterClose, MainCoursesRequested,
	TicketSerie, 
	TicketNumber,
	ClosingDate,
	CollecterUserId,
	CollecterPosId,
	CustomerId, CustomerCif, CustomerBusinessName, CustomerFiscalName,
	CustomerDiscountRate, ApplySurcharge, 
	CustomerStreet, CustomerCity, CustomerZipCode, CustomerRegion,
	null, null, InvoiceDate, InvoiceUserId,
	CancelDate, CancelReason, CancelUserId, 
	Net, Gross, Tax, Surcharge,
	Tax1Net, Tax1Gross, Tax1Tax, Tax1Rate, Tax1Surcharge, Tax1SurchargeRate,
	Tax2Net, Tax2Gross, Tax2Tax, Tax2Rate, Tax2Surcharge, Tax2SurchargeRate,
	Tax3Net, Tax3Gross, Tax3Tax, Tax3Rate, Tax3Surcharge, Tax3SurchargeRate,
	Tax4Net, Tax4Gross, Tax4Tax, Tax4Rate, Tax4Surcharge, Tax4SurchargeRate,
	Tax5Net, Tax5Gross, Tax5Tax, Tax5Rate, Tax5Surcharge, Tax5SurchargeRate,
	Tax6Net, Tax6Gross, Tax6Tax, Tax6Rate, Tax6Surcharge, Tax6SurchargeRate,
	Tax7Net, Tax7Gross, Tax7Tax, Tax7Rate, Tax7Surcharge, Tax7SurchargeRate,
	Tax8Net, Tax8Gross, Tax8Tax, Tax8Rate, Tax8Surcharge, Tax8SurchargeRate,
	Tax9Net, Tax9Gross, Tax9Tax, Tax9Rate, Tax9Surcharge, Tax9SurchargeRate,
	Tax10Net, Tax10Gross, Tax10Tax, Tax10Rate, Tax10Surcharge, Tax10SurchargeRate
from 
	Ticket t
where 
	Profile = 2");
	
				// The profile conditions in the join keep Profile 0 rows that happen to share a
				// serie and number out of the match.
				db.ExecuteNonQuery(@"
insert into TicketLine (
	TotalAmount, UnitPrice, TotalCostPrice, UnitCostPrice,
	Quantity, DiscountRate, CashDiscount, HasBeenPrinted, 
	SaleFormatId, SaleFormatName, SaleFormatRatio,
	ProductName, ProductPrice, ProductCostPrice, 
	VatId, VatRate, SurchargeRate,
	PriceListId, PrintMode, PreparationType, Notes,
	Status, PreparationOrder, TicketId, TicketLineIndex)
select
	l.TotalAmount, l.UnitPrice, l.TotalCostPrice, l.UnitCostPrice,
	l.Quantity, l.DiscountRate, l.CashDiscount, l.HasBeenPrinted,
	l.SaleFormatId, l.SaleFormatName, l.SaleFormatRatio,
	l.ProductName, l.ProductPrice, l.ProductCostPrice,
	l.VatId, l.VatRate, l.SurchargeRate,
	l.PriceListId, l.PrintMode, l.PreparationType, l.Notes,
	l.Status, l.PreparationOrder, new.Id, l.TicketLineIndex
from 
	Ticket new 
	inner join Ticket original on
		new.TicketSerie = original.TicketSerie 
		and new.TicketNumber = original.TicketNumber 
		and original.Profile = 2
		and new.Profile = 1
	inner join TicketLine l on 
		l.TicketId = original.Id");
				// Addins need a chained match: from the old line to the old ticket, from the old
				// ticket to the new ticket by serie and number, and then to the new line with the
				// same TicketLineIndex.
				db.ExecuteNonQuery(@"
insert into TicketLineAddin (
	TicketLineId, 
	SaleFormatId, SaleFormatName, SaleFormatRatio, 
	ProductName, Price,
	VatId, VatRate, SurchargeRate,
	PreparationType, PriceListId, PrintMode, 
	CostPrice, AddinIndex)
select
	nl.Id,
	a.SaleFormatId, a.SaleFormatName, a.SaleFormatRatio,
	a.ProductName, a.Price,
	a.VatId, a.VatRate, a.SurchargeRate,
	a.PreparationType, a.PriceListId, a.PrintMode,
	a.CostPrice, a.AddinIndex
from 
	TicketLineAddin a
	inner join TicketLine ol 
		on a.TicketLineId = ol.Id
	inner join Ticket ot 
		on ot.Id = ol.TicketId
	inner join Ticket nt 
		on nt.TicketSerie = ot.TicketSerie 
		and nt.TicketNumber = ot.TicketNumber 
		and ot.Profile = 2
		and nt.Profile = 1
	inner join TicketLine nl 
		on nl.TicketId = nt.Id 
		and nl.TicketLineIndex = ol.TicketLineIndex");
		db.ExecuteNonQuery(@"
insert into TicketPayment(
	TicketId, MethodId, Amount, TipAmount, TicketPaymentIndex)
select
	new.Id, tp.MethodId, tp.Amount, tp.TipAmount, tp.TicketPaymentIndex
from 
	Ticket new 
	inner join Ticket original on
		new.TicketSerie = original.TicketSerie 
		and new.TicketNumber = original.TicketNumber 
		and original.Profile = 2
		and new.Profile = 1
	inner join TicketPayment tp on original.Id = tp.TicketId");
				// Must run after the three child copies, because they find their source rows
				// through Profile = 2.
				db.ExecuteNonQuery(@"update Ticket set Profile = 0 where Profile = 2");
			}

			/// <summary>
			/// Creates a refund for every Profile 0 ticket with Status 2 or 3 and a TicketNumber.
			/// The refund is a copy with amounts, quantities, cash discount, change and payments
			/// negated, while unit prices and rates stay as they are. Refunds take the serie
			/// referenced by Settings.BasicRefundSerieId and are numbered from 1 in order of
			/// BusinessDay and then invoice or cancel date.
			/// </summary>
			private void CopyCancelledAndInvoicedTicketsInRegularProfileAsRefunds(IDBContext db) {
				db.ExecuteNonQuery("alter table Ticket add OriginalId int null");
				db.ExecuteNonQuery("alter table TicketLine add OriginalLineId int null");
				// An original with Net 10.000, Tax1Net 10.000 and Tax1Rate 0.1000 gives a refund
				// with Net -10.000, Tax1Net -10.000 and Tax1Rate 0.1000. The refund's date is
				// InvoiceDate, else CancelDate, else one second after ClosingDate or CreationDate,
				// and that value serves as both FrozenDate and ClosingDate. The collecting user
				// falls back from InvoiceUserId to CancelUserId and then to CollecterUserId.
				db.ExecuteNonQuery(@"
with RefundNumber(TicketId, Number) as (
	select t.Id, row_number() over (order by BusinessDay, coalesce(InvoiceDate, CancelDate)) as Number
	from Ticket t
	where Status in (2,3) and TicketNumber is not null and Profile = 0
)
insert into Ticket (
	OriginalId, FrozenDate,
	OpenerUserId, Status, 
	Profile, 
	CreationDate, BusinessDay,
	SaleCenterId, SaleCenterName, SaleLocationName, 
	AskForTableCompanions, TableCompanions,
	Type, PriceListId, UseCurrentSaleCenterPriceList,
	CashDiscount, DiscountRate, ChangeAmount,
	PrintCount, HasBeenPrintedAfterClose, MainCoursesRequested,
	TicketSerie, 
	TicketNumber, 
	ClosingDate, 
	CollecterUserId, 
	CollecterPosId,
	CustomerId, CustomerCif, CustomerBusinessName, CustomerFiscalName,
	CustomerDiscountRate, ApplySurcharge, 
	CustomerStreet, CustomerCity, CustomerZipCode, CustomerRegion,
	InvoiceSerie, InvoiceNumber, InvoiceDate, InvoiceUserId,
	CancelDate, CancelReason, CancelUserId, 
    Net, Gross, Tax, Surcharge,
	Tax1Net, Tax1Gross, Tax1Tax, Tax1Rate, Tax1Surcharge, Tax1SurchargeRate,
	Tax2Net, Tax2Gross, Tax2Tax, Tax2Rate, Tax2Surcharge, Tax2SurchargeRate,
	Tax3Net, Tax3Gross, Tax3Tax, Tax3Rate, Tax3Surcharge, Tax3SurchargeRate,
	Tax4Net, Tax4Gross, Tax4Tax, Tax4Rate, Tax4Surcharge, Tax4SurchargeRate,
	Tax5Net, Tax5Gross, Tax5Tax, Tax5Rate, Tax5Surcharge, Tax5SurchargeRate,
	Tax6Net, Tax6Gross, Tax6Tax, Tax6Rate, Tax6Surcharge, Tax6SurchargeRate,
	Tax7Net, Tax7Gross, Tax7Tax, Tax7Rate, Tax7Surcharge, Tax7SurchargeRate,
	Tax8Net, Tax8Gross, Tax8Tax, Tax8Rate, Tax8Surcharge, Tax8SurchargeRate,
	Tax9Net, Tax9Gross, Tax9Tax, Tax9Rate, Tax9Surcharge, Tax9SurchargeRate,
	Tax10Net, Tax10Gross, Tax10Tax, Tax10Rate, Tax10Surcharge, Tax10SurchargeRate)
select 
	t.Id, coalesce(InvoiceDate, CancelDate, dateadd(ss, 1, isnull(ClosingDate, CreationDate))),
	OpenerUserId, Status, 
	-- Si estaba migrada, pongo el profile a 2 para luego copiar la devolución. Si no, lo dejo a 0
	-- Creo que por el número de tickets facturados y/o cancelados, será más rápido el correlated query
	-- que el join
	case when exists (
			select id 
			from Ticket m 
			where m.TicketSerie = t.TicketSerie 
			  and m.TicketNumber = t.TicketNumber
			  and m.Profile = 1) 
		then 2
		else 0
	end, 
	CreationDate, BusinessDay,
	SaleCenterId, SaleCenterName, SaleLocationName, 
	AskForTableCompanions, TableCompanions,
	t.Type, PriceListId, UseCurrentSaleCenterPriceList,
	-CashDiscount, DiscountRate, -ChangeAmount,
	PrintCount, HasBeenPrintedAfterClose, MainCoursesRequested,
	(select se.[Name] from Serie se inner join Settings st on se.Id = st.BasicRefundSerieId), 
	RefundNumber.Number,
	coalesce(InvoiceDate, CancelDate, dateadd(ss, 1, isnull(ClosingDate, CreationDate))),
	coalesce(InvoiceUserId, CancelUserId, CollecterUserId), -- Los ticket cancelados y migrados no tienen el CancelUserId
	coalesce(e.PosId, CollecterPosId),
	CustomerId, CustomerCif, CustomerBusinessName, CustomerFiscalName,
	CustomerDiscountRate, ApplySurcharge, 
	CustomerStreet, CustomerCity, CustomerZipCode, CustomerRegion,
	null, null, InvoiceDate, InvoiceUserId,
	CancelDate, CancelReason, CancelUserId, 
	-Net, -Gross, -Tax, -Surcharge,
	-Tax1Net, -Tax1Gross, -Tax1Tax, Tax1Rate, -Tax1Surcharge, Tax1SurchargeRate,
	-Tax2Net, -Tax2Gross, -Tax2Tax, Tax2Rate, -Tax2Surcharge, Tax2SurchargeRate,
	-Tax3Net, -Tax3Gross, -Tax3Tax, Tax3Rate, -Tax3Surcharge, Tax3SurchargeRate,
	-Tax4Net, -Tax4Gross, -Tax4Tax, Tax4Rate, -Tax4Surcharge, Tax4SurchargeRate,
	-Tax5Net, -Tax5Gross, -Tax5Tax, Tax5Rate, -Tax5Surcharge, Tax5SurchargeRate,
	-Tax6Net, -Tax6Gross, -Tax6Tax, Tax6Rate, -Tax6Surcharge, Tax6SurchargeRate,
	-Tax7Net, -Tax7Gross, -Tax7Tax, Tax7Rate, -Tax7Surcharge, Tax7SurchargeRate,
	-Tax8Net, -Tax8Gross, -Tax8Tax, Tax8Rate, -Tax8Surcharge, Tax8SurchargeRate,
	-Tax9Net, -Tax9Gross, -Tax9Tax, Tax9Rate, -Tax9Surcharge, Tax9SurchargeRate,
	-Tax10Net, -Tax10Gross, -Tax10Tax, Tax10Rate, -Tax10Surcharge, Tax10SurchargeRate
from 
	Ticket t
	inner join RefundNumber on 
		t.Id = RefundNumber.TicketId
	left outer join AuditEvent e on 
		t.Id = e.TicketId
		and e.Type in (20002 /*cancel*/, 20009 /*invoice*/)
		
where 
	Status in (2,3) and TicketNumber is not null and Profile = 0");

				// Lines join through OriginalId, so only the refund copies get lines. Quantity,
				// TotalAmount, TotalCostPrice and CashDiscount change sign, so a quantity of 2
				// becomes -2, while UnitPrice is kept.
				db.ExecuteNonQuery(@"
insert into TicketLine (
	OriginalLineId,
	TotalAmount, UnitPrice, TotalCostPrice, UnitCostPrice,
	Quantity, DiscountRate, CashDiscount, HasBeenPrinted, 
	SaleFormatId, SaleFormatName, SaleFormatRatio,
	ProductName, ProductPrice, ProductCostPrice, 
	VatId, VatRate, SurchargeRate,
	PriceListId, PrintMode, PreparationType, Notes,
	Status, PreparationOrder, TicketId, TicketLineIndex)
select
	l.Id,
	-l.TotalAmount, l.UnitPrice, -l.TotalCostPrice, l.UnitCostPrice,
	-l.Quantity, l.DiscountRate, -l.CashDiscount, l.HasBeenPrinted,
	l.SaleFormatId, l.SaleFormatName, l.SaleFormatRatio,
	l.ProductName, l.ProductPrice, l.ProductCostPrice,
	l.VatId, l.VatRate, l.SurchargeRate,
	l.PriceListId, l.PrintMode, l.PreparationType, l.Notes,
	l.Status, l.PreparationOrder, new.Id, l.TicketLineIndex
from 
	Ticket new 
	inner join Ticket original on
		new.OriginalId = original.Id
	inner join TicketLine l on 
		l.TicketId = original.Id");
				db.ExecuteNonQuery(@"
insert into TicketLineAddin (
	TicketLineId, 
	SaleFormatId, SaleFormatName, SaleFormatRatio, 
	ProductName, Price,
	VatId, VatRate, SurchargeRate,
	PreparationType, PriceListId, PrintMode, 
	CostPrice, AddinIndex)
select
	new.Id,
	a.SaleFormatId, a.SaleFormatName, a.SaleFormatRatio,
	a.ProductName, a.Price,
	a.VatId, a.VatRate, a.SurchargeRate,
	a.PreparationType, a.PriceListId, a.PrintMode,
	a.CostPrice, a.AddinIndex
from
	TicketLine new
	inner join TicketLine original on
		new.OriginalLineId = original.Id
	inner join TicketLineAddin a on 
		original.Id = a.TicketLineId");
				// Amount and TipAmount change sign, so a payment of 20.000 becomes -20.000.
				// Afterwards, LastNumber of the DocumentType 3 serie is set to the highest number
				// among rows that still carry an OriginalId, which at that point are the refunds.
				db.ExecuteNonQuery(@"
insert into TicketPayment(
	TicketId, MethodId, Amount, TipAmount, TicketPaymentIndex)
select
	new.Id, tp.MethodId, -tp.Amount, -tp.TipAmount, tp.TicketPaymentIndex
from 
	Ticket new 
	inner join Ticket original on new.OriginalId = original.Id
	inner join TicketPayment tp on original.Id = tp.TicketId");
	
				// Creo que sería mejor sumar al next existente, pero como aún
				// no hemos publicado esta versión con migración, lo dejo así
				db.ExecuteNonQuery(@"
update Serie 
set LastNumber = coalesce((select max(TicketNumber) from Ticket where OriginalId is not null), 0)
where DocumentType = 3");

				// Dropped here because CopyInvoicedTicketsAsInvoices adds the same column names
				// again.
				db.ExecuteNonQuery("alter table TicketLine drop column OriginalLineId");
				db.ExecuteNonQuery("alter table Ticket drop column OriginalId");
			}

			/// <summary>
			/// Creates one Invoice for each ticket that has a TicketNumber and whose TicketSerie
			/// names a Serie row; because of the inner join, other tickets get no invoice. Type is
			/// that serie's DocumentType, while CreationDate, user and Pos come from the closing
			/// fields. ContentType is 0, Notes is empty and RelatedInvoiceId is NULL.
			/// </summary>
			private void MoveTicketsToInvoices(IDBContext db) {
				db.ExecuteNonQuery(@"
insert into Invoice (
	[Profile], 
	[Type], 
	ContentType, Serie, Number, 
	BusinessDay, CreationDate, UserId, PosId,
	Notes, PrintCount, RelatedInvoiceId,
	CustomerId, CustomerCif, CustomerBusinessName, CustomerFiscalName,
	CustomerDiscountRate, ApplySurcharge, CustomerStreet, CustomerCity,
	CustomerZipCode, CustomerRegion,
	Net, Gross, Tax, Surcharge,
	Tax1Net, Tax1Gross, Tax1Tax, Tax1Rate, Tax1Surcharge, Tax1SurchargeRate,
	Tax2Net, Tax2Gross, Tax2Tax, Tax2Rate, Tax2Surcharge, Tax2SurchargeRate,
	Tax3Net, Tax3Gross, Tax3Tax, Tax3Rate, Tax3Surcharge, Tax3SurchargeRate,
	Tax4Net, Tax4Gross, Tax4Tax, Tax4Rate, Tax4Surcharge, Tax4SurchargeRate,
	Tax5Net, Tax5Gross, Tax5Tax, Tax5Rate, Tax5Surcharge, Tax5SurchargeRate,
	Tax6Net, Tax6Gross, Tax6Tax, Tax6Rate, Tax6Surcharge, Tax6SurchargeRate,
	Tax7Net, Tax7Gross, Tax7Tax, Tax7Rate, Tax7Surcharge, Tax7SurchargeRate,
	Tax8Net, Tax8Gross, Tax8Tax, Tax8Rate, Tax8Surcharge, Tax8SurchargeRate,
	Tax9Net, Tax9Gross, Tax9Tax, Tax9Rate, Tax9Surcharge, Tax9SurchargeRate,
	Tax10Net, Tax10Gross, Tax10Tax, Tax10Rate, Tax10Surcharge, Tax10SurchargeRate)
select
	t.Profile, s.DocumentType, 0, t.TicketSerie, t.TicketNumber,
	t.BusinessDay, t.ClosingDate, t.CollecterUserId, t.CollecterPosId,
	'', t.PrintCount, null,
	t.CustomerId, t.CustomerCif, t.CustomerBusinessName, t.CustomerFiscalName,
	t.CustomerDiscountRate, t.ApplySurcharge, t.CustomerStreet, t.CustomerCity,
	t.CustomerZipCode, t.CustomerRegion,
	t.Net, Gross, Tax, Surcharge,
	t.Tax1Net, t.Tax1Gross, t.Tax1Tax, t.Tax1Rate, t.Tax1Surcharge, t.Tax1SurchargeRate,
	t.Tax2Net, t.Tax2Gross, t.Tax2Tax, t.Tax2Rate, t.Tax2Surcharge, t.Tax2SurchargeRate,
	t.Tax3Net, t.Tax3Gross, t.Tax3Tax, t.Tax3Rate, t.Tax3Surcharge, t.Tax3SurchargeRate,
	t.Tax4Net, t.Tax4Gross, t.Tax4Tax, t.Tax4Rate, t.Tax4Surcharge, t.Tax4SurchargeRate,
	t.Tax5Net, t.Tax5Gross, t.Tax5Tax, t.Tax5Rate, t.Tax5Surcharge, t.Tax5SurchargeRate,
	t.Tax6Net, t.Tax6Gross, t.Tax6Tax, t.Tax6Rate, t.Tax6Surcharge, t.Tax6SurchargeRate,
	t.Tax7Net, t.Tax7Gross, t.Tax7Tax, t.Tax7Rate, t.Tax7Surcharge, t.Tax7SurchargeRate,
	t.Tax8Net, t.Tax8Gross, t.Tax8Tax, t.Tax8Rate, t.Tax8Surcharge, t.Tax8SurchargeRate,
	t.Tax9Net, t.Tax9Gross, t.Tax9Tax, t.Tax9Rate, t.Tax9Surcharge, t.Tax9SurchargeRate,
	t.Tax10Net, t.Tax10Gross, t.Tax10Tax, t.Tax10Rate, t.Tax10Surcharge, t.Tax10SurchargeRate
from 
	Ticket t inner join Serie s on t.TicketSerie = s.Name
where
	t.TicketNumber is not null");

				// En este paso podríamos sacar el TicketId de la factura directamente desde
				// el ticket, ya que aún no se han modificado las facturas. Pero en el siguiente
				// querremos sacar la serie y número a partir de la factura, y para ello tenemos
				// que tener la relación entre los items de la factura y el ticket
				db.ExecuteNonQuery(@"
insert into InvoiceItem (InvoiceId, ItemType, ItemId, TicketId)
select
	i.Id, 'T', t.Id, t.Id
from
	Invoice i
	inner join Ticket t on 
		i.Profile = t.Profile
		and i.Serie = t.TicketSerie
		and i.Number = t.TicketNumber");

				// Change is attached only to payments with MethodId 1, and rows with zero amount,
				// zero tip and no such change are skipped. A MethodId 1 payment of 20.000 on a
				// ticket with ChangeAmount 5.000 gives Amount 20.000 and ChangeAmount 5.000, while
				// a MethodId 2 row of 0.000 with no tip produces nothing. Payments reach their
				// invoice through InvoiceItem, so the previous insert must run first.
				db.ExecuteNonQuery(@"
insert into DocumentPayment(
	MethodId, Date, Amount, ChangeAmount, TipAmount, InvoiceId)
select
	tp.MethodId,
	i.CreationDate,
	tp.Amount,
	case when tp.MethodId = 1 then t.ChangeAmount else 0 end,
	tp.TipAmount,
	i.Id
from 
	Invoice i 
	inner join InvoiceItem ii on i.Id = ii.InvoiceId
	inner join Ticket t on ii.TicketId = t.Id
	inner join TicketPayment tp on tp.TicketId = t.Id
where
	tp.Amount <> 0 or tp.TipAmount <> 0 or (tp.MethodId = 1 and t.ChangeAmount <> 0)");

				// Any numbered ticket not yet frozen by the cancellation, delivery note or copy
				// steps is frozen at its ClosingDate.
				db.ExecuteNonQuery(@"update Ticket set FrozenDate = ClosingDate where FrozenDate is null and TicketNumber is not null");
			}

			/// <summary>
			/// Invoice is unique on (Profile, Serie, Number), which lets the Profile 0 and Profile
			/// 1 copies of one refund share a serie and number. InvoiceItem's primary key spans all
			/// four of its columns, and TicketId also gets its own index.
			/// </summary>
			private void CreateInvoiceTables(IDBContext db) {
				db.ExecuteNonQuery(@"
    create table DocumentPayment (
        Id INT IDENTITY NOT NULL,
       MethodId INT null,
       Date DATETIME not null,
       Amount DECIMAL(12, 3) not null,
       ChangeAmount DECIMAL(12, 3) not null,
       TipAmount DECIMAL(12, 3) not null,
       InvoiceId INT null,
       primary key (Id)
    )");
				// Creating this table is what HasBeenApplied checks for.
				db.ExecuteNonQuery(@"
    create table Invoice (
       Id INT IDENTITY NOT NULL,
       Profile INT not null,
       Type INT not null,
       ContentType INT not null,
       Serie NVARCHAR(10) not null,
       Number INT not null,
       BusinessDay DATETIME not null,
       CreationDate DATETIME not null,
       UserId INT not null,
       PosId INT not null,
       Notes NVARCHAR(512) not null,
       PrintCount INT not null,
       RelatedInvoiceId INT null,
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
       Tax3Rate DECIMAL(12, 3) not null,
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
       primary key (Id),
      unique (Profile, Serie, Number)
    )");
				db.ExecuteNonQuery(@"
    create table InvoiceItem (
        InvoiceId INT not null,
       ItemType NVARCHAR(10) not null,
       ItemId INT not null,
       TicketId INT not null,
       primary key (InvoiceId, ItemType, ItemId, TicketId)
    )");
				// Foreign keys are added while the tables are empty; RelatedInvoiceId points back
				// into Invoice itself.
				db.AddForeignKey("FK_Invoice_UserId_User", "Invoice", "UserId", "User");
				db.AddForeignKey("FK_Invoice_PosId_Pos", "Invoice", "PosId", "Pos");
				db.AddForeignKey("FK_Invoice_RelatedInvoiceId_Invoice", "Invoice", "RelatedInvoiceId", "Invoice");
				db.AddForeignKey("FK_InvoiceItem_InvoiceId_Invoice", "InvoiceItem", "InvoiceId", "Invoice");
				db.AddForeignKey("FK_DocumentPayment_MethodId_PaymentMethod", "DocumentPayment", "MethodId", "PaymentMethod");
				db.AddForeignKey("FK_DocumentPayment_InvoiceId_Invoice", "DocumentPayment", "InvoiceId", "Invoice");
	
				db.CreateIndex("idx_invoiceitem_ticketid", "InvoiceItem", "TicketId");
			}
		}

		/// <summary>
		/// Replaces the per-Pos ticket and invoice series with five document series referenced from
		/// the Settings row. The three steps run in order: series get a DocumentType and new rows,
		/// Settings points at them, and only then are the Pos columns dropped.
		/// </summary>
		private class SeriesMigrator {
			public void MoveSeriesFromPosToSystemSettings(IDBContext db) {
				AddDocumentSeries(db);
				AddSerieReferencesToSystemSettings(db);
				RemoveSeriesFromPos(db);
			}

			/// <summary>
			/// The constraints go first, because SQL Server will not drop a column that a foreign
			/// key still references.
			/// </summary>
			private void RemoveSeriesFromPos(IDBContext db) {
				db.DropConstraint("Pos", "FK_Pos_InvoiceSerieId_Serie");
				db.DropConstraint("Pos", "FK_Pos_TicketSerieId_Serie");
				db.RemoveColumn("Pos", "TicketSerieId");
				db.RemoveColumn("Pos", "InvoiceSerieId");
			}

			/// <summary>
			/// The columns start at 0 and get their foreign keys only after the updates, because 0
			/// would not reference any Serie row. Each update takes the Id of the Serie with the
			/// matching DocumentType: 0 for basic invoice, 1 for standard invoice, 2 for delivery
			/// note, 3 for basic refund and 4 for standard refund.
			/// </summary>
			private void AddSerieReferencesToSystemSettings(IDBContext db) {
				db.AddNotNullColumn("Settings", "BasicInvoiceSerieId", "int", 0);
				db.AddNotNullColumn("Settings", "StandardInvoiceSerieId", "int", 0);
				db.AddNotNullColumn("Settings", "DeliveryNoteSerieId", "int", 0);
				db.AddNotNullColumn("Settings", "BasicRefundSerieId", "int", 0);
				db.AddNotNullColumn("Settings", "StandardRefundSerieId", "int", 0);

				// When Settings is empty, a row with Id 1 is inserted so the updates below have a
				// row to change.
				if (!ExistSystemSettings(db)) {
					db.ExecuteNonQuery("insert into Settings(Id, Name, BasicInvoiceSerieId, StandardInvoiceSerieId, DeliveryNoteSerieId, BasicRefundSerieId, StandardRefundSerieId ) values(1, 'SystemSettings', 0, 0, 0, 0, 0)");
				}
				
				db.ExecuteNonQuery("update Settings set BasicInvoiceSerieId = (select Id from Serie where DocumentType = 0)");
				db.ExecuteNonQuery("update Settings set StandardInvoiceSerieId = (select Id from Serie where DocumentType = 1)");
				db.ExecuteNonQuery("update Settings set DeliveryNoteSerieId = (select Id from Serie where DocumentType = 2)");
				db.ExecuteNonQuery("update Settings set BasicRefundSerieId = (select Id from Serie where DocumentType = 3)");
				db.ExecuteNonQuery("update Settings set StandardRefundSerieId = (select Id from Serie where DocumentType = 4)");

				db.AddForeignKey("FK_SystemSettings_BasicInvoiceSerieId_Serie", "Settings", "BasicInvoiceSerieId", "Serie");
				db.AddForeignKey("FK_SystemSettings_StandardInvoiceSerieId_Serie", "Settings", "StandardInvoiceSerieId", "Serie");
				db.AddForeignKey("FK_SystemSettings_DeliveryNoteSerieId_Serie", "Settings", "DeliveryNoteSerieId", "Serie");
				db.AddForeignKey("FK_SystemSettings_BasicRefundSerieId_Serie", "Settings", "BasicRefundSerieId", "Serie");
				db.AddForeignKey("FK_SystemSettings_StandardRefundSerieId_Serie", "Settings", "StandardRefundSerieId", "Serie");
			}

			/// <summary>
			/// count(*) returns a single number even for an empty table; the result is true when
			/// Settings holds any row.
			/// </summary>
			private bool ExistSystemSettings(IDBContext db) {
				object o = db.ExecuteScalar("select count(*) from Settings");
				return o != DBNull.Value && Convert.ToInt32(o) > 0;
			}

			/// <summary>
			/// Series that were told apart by their Type text get DocumentType numbers instead:
			/// 'Ticket' becomes 0, 'Invoice' becomes 1, and any other value keeps the default 0.
			/// New series A, TD and FD are then added for types 2, 3 and 4, each with LastNumber 0.
			/// </summary>
			private void AddDocumentSeries(IDBContext db) {
				db.AddNotNullColumn("Serie", "DocumentType", "int", 0);

				// The existing unique key must be dropped before Name can change type, since SQL
				// Server refuses to alter a column that a constraint uses. The precondition
				// insists on exactly one key because only uk[0] is dropped. Name then becomes
				// NVARCHAR(10) and gets the new UQ_NAME constraint.
				string[] uk = db.GetUniqueKeys("Serie");
				CALVILIO.Common.DBC.Check.Require(uk.Length == 1, "La tabla Serie tiene más de un UNIQUE KEY");
				db.DropConstraint("Serie", uk[0]);
				db.AlterColumnType("Serie", "Name", "nvarchar(10)");
				db.ExecuteNonQuery("alter table Serie add constraint UQ_NAME UNIQUE (Name)");
	
				// These updates must run before Type is removed, as it is the only column that
				// tells ticket series from invoice series.
				db.ExecuteNonQuery("update Serie set DocumentType = 0 where [Type] = 'Ticket'");
				db.ExecuteNonQuery("update Serie set DocumentType = 1 where [Type] = 'Invoice'");
				db.RemoveColumn("Serie", "Type");
	
				// Creamos las series por defecto para los diferentes documentos
				db.ExecuteNonQuery("insert into Serie (Name, DocumentType, LastNumber) values ('A', 2, 0)");
				db.ExecuteNonQuery("insert into Serie (Name, DocumentType, LastNumber) values ('TD', 3, 0)");
				db.ExecuteNonQuery("insert into Serie (Name, DocumentType, LastNumber) values ('FD', 4, 0)");
			}
		}

		/// <summary>
		/// Strips from Ticket the columns whose data now lives in Invoice, Cancellation,
		/// DeliveryNote and DocumentPayment. Triggers, indexes and foreign keys on those columns
		/// are dropped first, because SQL Server will not remove a column they still reference.
		/// </summary>
		private class TicketTableCleaner {
			public void RemoveUnusedFieldsFromTicket(IDBContext db) {
	
				// Con todas estas constraints y triggers no hay manera de moverlas a la tabla Invoice,
				// así que las borramos (o las migraremos) y olvidamos
				db.ExecuteNonQuery("drop trigger trg_Unique_Ticket_TicketSerialNumber");
				db.ExecuteNonQuery("drop trigger trg_Unique_Ticket_InvoiceSerialNumber");
				db.ExecuteNonQuery("drop index ticket.idx_ticket_status");
				db.ExecuteNonQuery("drop index ticket.idx_ticket_ticket_number");
				db.ExecuteNonQuery("drop index ticket.idx_ticket_invoice_number");
				db.DropConstraint("Ticket", "FK_Ticket_InvoiceUserId_User");
				db.DropConstraint("Ticket", "FK_Ticket_CollecterUserId_User");
				db.DropConstraint("Ticket", "FK_Ticket_CollecterPosId_Pos");
				db.DropConstraint("Ticket", "FK_Ticket_CancelUserId_User");
	
				// Estas incluyen algunas de las restricciones anteriores
				db.RemoveColumn("Ticket", "HasBeenPrintedAfterClose");
				db.RemoveColumn("Ticket", "ChangeAmount");
				db.RemoveColumn("Ticket", "ClosingDate");
				db.RemoveColumn("Ticket", "CollecterUserId");
				db.RemoveColumn("Ticket", "CollecterPosId");
				db.RemoveColumn("Ticket", "TicketSerie");
				db.RemoveColumn("Ticket", "TicketNumber");
				db.RemoveColumn("Ticket", "InvoiceDate");
				db.RemoveColumn("Ticket", "InvoiceSerie");
				db.RemoveColumn("Ticket", "InvoiceNumber");
				db.RemoveColumn("Ticket", "InvoiceUserId");
				db.RemoveColumn("Ticket", "CancelDate");
				db.RemoveColumn("Ticket", "CancelReason");
				db.RemoveColumn("Ticket", "CancelUserId");
	
				// Status, Profile and ParkReason go last among the columns; the earlier migrators
				// filtered on them.
				db.RemoveColumn("Ticket", "Status");
				db.RemoveColumn("Ticket", "Profile");
				db.RemoveColumn("Ticket", "ParkReason");
				// MoveTicketsToInvoices carried the payment rows with a nonzero amount, tip or
				// MethodId 1 change into DocumentPayment, and the table is dropped here.
				db.DeleteTable("TicketPayment");
			}
		}
	}
}
