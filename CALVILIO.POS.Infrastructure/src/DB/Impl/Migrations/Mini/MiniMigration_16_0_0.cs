/*
 * Upgrades a database schema and its data in one pass. HasBeenApplied reports the migration as
 * done once an Invoice table exists, and Up runs a fixed list of steps on the shared IDBContext.
 * Small steps are private methods here, while series, cancellations, delivery notes, reservations,
 * invoices and table cleanup go to nested migrator classes that Up creates one at a time. Document
 * tables must exist before tickets are converted, and Ticket columns are dropped only after every
 * converter has read them. The nested EscPosTemplatesMigrator repoints ESC/POS templates to paired
 * configurations and appends company header text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Display;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.NHUtils;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini
{
	public partial class MiniMigration_16_0_0 : MiniMigration
	{
		/// <summary>
		/// Collects every header and footer into a list before any update runs, so no row is
		/// written while the select is still being read. The rewrite itself is done by
		/// TemplateContent.Update, and the result is stored back per PrintTemplateId.
		/// </summary>
		private void UpgradeRdlTemplatesToReportViewer2012(IDBContext db)
		{
			var contents = new List<Migration_16_0_0.TemplateContent>();

			db.ExecuteReader("select PrintTemplateId, HeaderContent, FooterContent from RdlTemplate",
				reader => {
					contents.Add(new Migration_16_0_0.TemplateContent {
						Id = reader.GetInt32(0),
						Header = reader.GetString(1),
						Footer = reader.GetString(2)
					});
				});

			foreach (var content in contents)
			{
				content.Update();
				// The template text is passed as parameters, so quotes inside the content need no
				// escaping in the SQL string.
				db.WithCommand(
					"update RdlTemplate set HeaderContent = @header, FooterContent = @footer where PrintTemplateId = @id",
					cmd => {
						db.AddParameterWithValue(cmd, "@header", content.Header);
						db.AddParameterWithValue(cmd, "@footer", content.Footer);
						db.AddParameterWithValue(cmd, "@id", content.Id);
						cmd.ExecuteNonQuery();
					});
			}
		}

		/// <summary>
		/// Gives display profiles names and adds DeletionDate with a unique key on Name and
		/// DeletionDate. It then saves the basic PC button layout under the basic profile's name.
		/// Last, it replaces the single active profile with a profile reference on each POS.
		/// </summary>
		private void AddDisplayProfilesPerPos(IDBContext db)
		{
			// Name is NOT NULL, so existing rows start as 'Test'. Profiles of type B and C are
			// renamed below, and any other type keeps 'Test'.
			db.AddNotNullColumn("DisplayProfile", "Name", "VARCHAR(120)", "Test" );
			// Ponemos los nombres en localización que coincida con la configuración del cargador de datos inicial 
			db.WithCommand("update DisplayProfile set Name = @name where ProfileType = 'B'",
				cmd => {
					db.AddParameterWithValue(cmd, "@name", Localize.Text(Const.DEFAULT_DATA_LOADER_BASIC_DISPLAY_PROFILE));
					cmd.ExecuteNonQuery();
				});
			db.WithCommand("update DisplayProfile set Name = @name where ProfileType = 'C'",
				cmd => {
					db.AddParameterWithValue(cmd, "@name", Localize.Text(Const.DEFAULT_DATA_LOADER_CUSTOM_DISPLAY_PROFILE));
					cmd.ExecuteNonQuery();
				});
			db.AddNullColumn("DisplayProfile", "DeletionDate", "timestamp");
			db.ExecuteNonQuery("alter table DisplayProfile add constraint UQ_NAME_DELETION_DATE UNIQUE (Name, DeletionDate)");
			db.AddNotNullColumn("DisplayProfile", "Type", "VARCHAR(1)", 0);
			// SaveDisplayProfile finds the profile by the localized basic name, so it has to run
			// after the B rename above.
			SaveDisplayProfile(db, Localize.Text(Const.DEFAULT_DATA_LOADER_BASIC_DISPLAY_PROFILE), DefaultDisplayProfiles.CreateBasicPC());
			db.AddNotNullColumn("Pos", "ActionDisplayProfileId", "integer", 1); // Se asume que será el perfil de pantalla id=1
			db.AddForeignKey("FK_Pos_ActionDisplayProfileId_DisplayProfile".ToFirebirdForeignKey(), "Pos", "ActionDisplayProfileId", "DisplayProfile");
			// The subquery must return a single row. Several profiles with IsActive = 1 raise an
			// error, and none would write null into the NOT NULL column.
			db.ExecuteNonQuery("update Pos set ActionDisplayProfileId = (select Id from DisplayProfile where IsActive = 1)");
			// ProfileType and IsActive are removed only after the renames and the Pos update above
			// have read them.
			db.RemoveColumn("DisplayProfile", "ProfileType");
			db.RemoveColumn("DisplayProfile", "IsActive");
		}

		/// <summary>
		/// Writes the quick, common and other action buttons as rows of three tables, each keyed by
		/// profile Id and the button's zero-based position within its own list. For example, the
		/// third quick action goes to DisplayProfileQuickAction with Position 2.
		/// </summary>
		private void SaveDisplayProfile(IDBContext db, string name, ActionDisplayProfile profile)
		{
			var profileId = 0;
			db.WithCommand("select Id from DisplayProfile where Name = @name",
				cmd => {
					db.AddParameterWithValue(cmd, "@name", name);
					// When no profile has that name, ExecuteScalar returns null, Convert.ToInt32
					// turns it into 0, and the rows are inserted for profile 0.
					profileId = Convert.ToInt32(cmd.ExecuteScalar());
				});

			var scriptQuickActions = profile.QuickActions.Select((button, position) =>
				new { Table = "DisplayProfileQuickAction", Position = position, Button = button });

			var scriptCommonActions = profile.CommonActions.Select((button, position) =>
				new { Table = "DisplayProfileCommonAction", Position = position, Button = button });

			var scriptOtherActions = profile.OtherActions.Select((button, position) =>
				new { Table = "DisplayProfileOtherAction", Position = position, Button = button });

			// Only the table name is formatted into the SQL, and it always comes from the three
			// fixed names above; Id, position and button go in as parameters.
			foreach (var action in scriptQuickActions.Concat(scriptCommonActions).Concat(scriptOtherActions))
				db.WithCommand(@"
					insert into {0} (DisplayProfileId, ""Position"", ActionButtonId)
					values(@profileId, @position, @button)".F(action.Table),
					cmd => {
						db.AddParameterWithValue(cmd, "@profileId", profileId);
						db.AddParameterWithValue(cmd, "@position", action.Position);
						db.AddParameterWithValue(cmd, "@button", action.Button);
						cmd.ExecuteNonQuery();
					});
		}

		private void AddParentFamilyColumnToFamily(IDBContext db)
		{
			db.AddNullColumn("Family", "ParentFamilyId", "INTEGER");
			db.AddForeignKey("FK_Family_ParentFamilyId_Family", "Family",
				"ParentFamilyId", "Family");
		}

		/// <summary>
		/// Adds the ticket and payment columns and creates the Invoice and DocumentPayment tables
		/// that the later converters write to; Up calls it before CancellationsMigrator,
		/// DeliveryNoteMigrator and InvoiceMigrator.
		/// </summary>
		private void PrepareDocumentTables(IDBContext db)
		{
			AddFrozenDateColumnToTicket(db);
			AddTypeColumnToTicket(db);
			AddDateToTicketPaymentTable(db);
			CreateInvoiceTable(db);
			CreateDocumentPayments(db);
		}

		private void AddDateToTicketPaymentTable(IDBContext db)
		{
			// Each existing payment takes its ticket's InvoiceDate, otherwise ClosingDate,
			// otherwise CreationDate. Payments inserted afterwards keep a null Date.
			db.AddNullColumn("TicketPayment", "\"Date\"", "timestamp");
			db.ExecuteNonQuery(@"update TicketPayment set
""Date"" = (select coalesce(InvoiceDate, ClosingDate, CreationDate) from Ticket t where t.Id = TicketId)
");
		}

		private void AddTypeColumnToTicket(IDBContext db)
		{
			// The column is added with 0 to satisfy NOT NULL on existing rows, then overwritten
			// with the TicketType of each ticket's price list.
			db.AddNotNullColumn("Ticket", "Type", "INTEGER", 0);
			db.ExecuteNonQuery("update Ticket set Type = (select TicketType from PriceList pl where pl.Id = PriceListId)");
		}

		/// <summary>
		/// Invoice is unique on Profile, Serie and Number, which MoveTicketsAndRefundsToInvoices
		/// relies on to match invoices back to tickets. InvoiceItem's primary key spans all four of
		/// its columns. The TicketId index serves lookups from a ticket to its invoice items, such
		/// as the NOT EXISTS checks in DeletePhantomRefunds.
		/// </summary>
		private void CreateInvoiceTable(IDBContext db)
		{
			db.ExecuteNonQuery(@"
   create table Invoice (
        Id INTEGER not null,
       Profile INTEGER not null,
       Type INTEGER not null,
       ContentType INTEGER not null,
       Serie VARCHAR(10) not null,
       Number INTEGER not null,
       BusinessDay TIMESTAMP not null,
       CreationDate TIMESTAMP not null,
       UserId INTEGER not null,
       PosId INTEGER not null,
       Notes VARCHAR(512) not null,
       PrintCount INTEGER not null,
       RelatedInvoiceId INTEGER,
       CustomerId INTEGER,
       CustomerCif VARCHAR(120),
       CustomerBusinessName VARCHAR(120),
       CustomerFiscalName VARCHAR(120),
       CustomerDiscountRate DECIMAL(12, 6),
       ApplySurcharge SMALLINT,
       CustomerStreet VARCHAR(120),
       CustomerCity VARCHAR(120),
       CustomerZipCode VARCHAR(120),
       CustomerRegion VARCHAR(120),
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
       primary key (Id),
      unique (Profile, Serie, Number)
    )");
			db.ExecuteNonQuery("create generator sqInvoice");
			db.ExecuteNonQuery(@"
 create table InvoiceItem (
        InvoiceId INTEGER not null,
       ItemType VARCHAR(10) not null,
       ItemId INTEGER not null,
       TicketId INTEGER not null,
       primary key (InvoiceId, ItemType, ItemId, TicketId)
    )");
			db.AddForeignKey("FK_Invoice_UserId_User".ToFirebirdForeignKey(), "Invoice", "UserId", "\"User\"");
			db.AddForeignKey("FK_Invoice_PosId_Pos".ToFirebirdForeignKey(), "Invoice", "PosId", "Pos");
			db.AddForeignKey("FK_Invoice_RelatedInvoiceId_Invoice".ToFirebirdForeignKey(), "Invoice", "RelatedInvoiceId", "Invoice");
			db.AddForeignKey("FK_InvoiceItem_InvoiceId_Invoice".ToFirebirdForeignKey(), "InvoiceItem", "InvoiceId", "Invoice");
			db.CreateIndex("idx_invoiceitem_ticketid", "InvoiceItem", new[] { "TicketId" });
		}

		private void AddFrozenDateColumnToTicket(IDBContext db)
		{
			db.AddNullColumn("Ticket", "FrozenDate", "timestamp");
		}

		/// <summary>
		/// MethodId, InvoiceId and ReservationId are nullable, so one table can hold payments
		/// belonging to either an invoice or a reservation.
		/// </summary>
		private void CreateDocumentPayments(IDBContext db)
		{
			db.ExecuteNonQuery(@" create table DocumentPayment (
        Id INTEGER not null,
       MethodId INTEGER,
       ""Date"" TIMESTAMP not null,
       Amount DECIMAL(12, 3) not null,
       ChangeAmount DECIMAL(12, 3) not null,
       InvoiceId INTEGER,
       ReservationId INTEGER,
       primary key (Id)
    )");
			db.ExecuteNonQuery("create generator sqDocumentPayment");
			db.AddForeignKey("FK_DocumentPayment_MethodId_PaymentMethod".ToFirebirdForeignKey(), "DocumentPayment", "MethodId", "PaymentMethod");
			db.AddForeignKey("FK_DocumentPayment_InvoiceId_Invoice".ToFirebirdForeignKey(), "DocumentPayment", "InvoiceId", "Invoice");
			db.AddForeignKey("FK_DocumentPayment_ReservationId_Reservation".ToFirebirdForeignKey(), "DocumentPayment", "ReservationId", "Reservation");
		}

		private void RemoveCredentialsFromNotifications(IDBContext db)
		{
			db.RemoveColumn("MessageNotification", "Email");
			db.RemoveColumn("MessageNotification", "Password");
			db.RemoveColumn("MessageNotification", "FiscalName");
			db.RemoveColumn("MessageNotification", "ResellerCode");
		}

		/// <summary>
		/// For each barcode with a null Value, every later barcode of the same product shifts down
		/// one index. The null rows are then deleted and Value becomes NOT NULL, so barcodes at 0,
		/// 1 and 2 with a null at 1 end at 0 and 1. Rows are read from the highest index down. A
		/// shift only touches indexes above the row being handled, which have already been handled,
		/// so the lower indexes still to be read stay valid.
		/// </summary>
		private void RemoveNullBarcodeValues(IDBContext db)
		{
			db.ExecuteReader("select ProductId, BarcodeIndex from ProductBarcode where \"Value\" is null order by ProductId, BarcodeIndex desc",
				reader => db.WithCommand(
					"update ProductBarcode set BarcodeIndex = BarcodeIndex - 1 where ProductId = @productId and BarcodeIndex > @barcodeIndex",
					cmd => {
						db.AddParameterWithValue(cmd, "@productId", reader["ProductId"]);
						db.AddParameterWithValue(cmd, "@barcodeIndex", reader["BarcodeIndex"]);
						cmd.ExecuteNonQuery();
					}));
			db.ExecuteNonQuery("delete from ProductBarcode where \"Value\" is null");
			db.AlterColumnType("ProductBarcode", "\"Value\"", "varchar(50) not null");
		}

		/// <summary>
		/// Moves rows at positions 14 to 20 up one, then rows at 7 to 21 up one. Rows first at 7 to
		/// 13 end at 8 to 14, and rows first at 14 to 20 end at 16 to 22. This leaves gaps at 7 and
		/// 15, which get placeholder buttons, as do positions 23 to 31.
		/// </summary>
		private void UpdateActionButtons(IDBContext db)
		{
			IncPosition(db, 14, 20);
			IncPosition(db, 7, 21);
			InsertNullButton(db, 7);
			InsertNullButton(db, 15);
			for (var position = 23; position < 32; position++)
				InsertNullButton(db, position);
		}

		private void IncPosition(IDBContext db, int fromPosition, int toPosition)
		{
			// Walking from toPosition down means a row just moved to position p+1 has already been
			// passed, so it is not moved twice. The update has no profile filter, so it applies to
			// every profile's rows at once.
			for (var position = toPosition; position >= fromPosition; position--)
				db.ExecuteNonQuery(@"update DisplayProfileOtherAction 
									set ""Position"" = ""Position"" + 1 
									where ""Position"" = {0}".F(position));
		}

		private void InsertNullButton(IDBContext db, int position)
		{
			// FIRST 1 supplies the DisplayProfileId of a single row, so one row is added for that
			// profile. When the table is empty, nothing is inserted.
			db.ExecuteNonQuery(@"
					insert into DisplayProfileOtherAction(DisplayProfileId, ActionButtonId, ""Position"")
					select first 1 DisplayProfileId, '{0}', {1} 
					from DisplayProfileOtherAction".F("{ACA17932-E0EF-4313-A193-A186B8381BB3}", position));
		}

		/// <summary>
		/// Invoice is one of the tables this migration creates, so its presence marks the migration
		/// as already applied.
		/// </summary>
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsTable("Invoice");
		}

		/// <summary>
		/// SeriesMigrator must precede the delivery-note conversion, which reads
		/// Settings.DeliveryNoteSerieId and Serie.DocumentType. PrepareDocumentTables must precede
		/// the converters that write FrozenDate, Invoice and DocumentPayment. TicketTableCleaner
		/// must follow InvoiceMigrator, whose SQL reads the Ticket columns and TicketPayment table
		/// it drops. UpdateActionButtons runs before AddDisplayProfilesPerPos, so the buttons
		/// SaveDisplayProfile inserts are not shifted.
		/// </summary>
		protected override void Up(IDBContext db)
		{
			RemoveNullBarcodeValues(db);
			UpdateActionButtons(db);
			RemovePrintCompanyDataOption(db);
			RemoveParkTicketAction(db);
			AddInvoiceAndDeliveryNotePrintOptionsToPos(db);
			new EscPosTemplatesMigrator().RemoveEscPosTemplatesWithCompanyData(db);
			new SeriesMigrator().MoveSeriesFromPosToSystemSettings(db);
			RemoveSummariesDataFromSystemCloseOut(db);
			PrepareDocumentTables(db);
			new CancellationsMigrator().ConvertCancelledOpenTicketsToCancellations(db);
			new DeliveryNoteMigrator().ConvertParkedTicketsToDeliveryNotes(db);
			new ReservationsMigrator().PrepareReservationTable(db);
			new InvoiceMigrator().ConvertClosedTicketsToInvoicesAndRefunds(db);
			new TicketTableCleaner().RemoveUnusedTablesAndField(db);
			new ReservationPaymentTableCleaner().RemoveUnusedTablesAndField(db);
			AddAutoCloseToSystemSettings(db);
			RemoveCredentialsFromNotifications(db);
			AddDisplayProfilesPerPos(db);
			AddParentFamilyColumnToFamily(db);
			UpgradeRdlTemplatesToReportViewer2012(db);
		}

		private void RemovePrintCompanyDataOption(IDBContext db)
		{
			db.RemoveColumn("PrintTemplate", "IncludeCompanyDataInInvoices");
		}

		private void RemoveParkTicketAction(IDBContext db)
		{
			db.RemoveColumn("Pos", "ParkTicketAction");
		}

		/// <summary>
		/// Renames WhenPrint to TicketWhenPrint and adds invoice and delivery-note print options.
		/// The NOT NULL options start at default(WhenPrint), the enum's zero value. Delivery notes
		/// get WhenPrint value 2 and copy the ticket's print template and printer name.
		/// </summary>
		private void AddInvoiceAndDeliveryNotePrintOptionsToPos(IDBContext db)
		{
			db.RenameColumn("Pos", "WhenPrint", "TicketWhenPrint");
			db.AddNotNullColumn("Pos", "TicketDefaultWhenPrint", "INTEGER", default(WhenPrint));
			db.AddNotNullColumn("Pos", "InvoiceWhenPrint", "INTEGER", default(WhenPrint));
			db.AddNotNullColumn("Pos", "InvoiceDefaultWhenPrint", "INTEGER", default(WhenPrint));
			db.AddNullColumn("Pos", "DeliveryNotePrintTemplateId", "INTEGER");
			db.AddNullColumn("Pos", "DeliveryNoteSettingsPrinterName", "varchar(80)");
			db.AddNullColumn("Pos", "DeliveryNoteWhenPrint", "INTEGER");
			db.AddNullColumn("Pos", "DeliveryNoteDefaultWhenPrint", "INTEGER");
			db.ExecuteNonQuery("update Pos set DeliveryNoteWhenPrint = 2");
			db.ExecuteNonQuery("update Pos set DeliveryNoteDefaultWhenPrint = 2");
			db.ExecuteNonQuery("update Pos set DeliveryNotePrintTemplateId = TicketPrintTemplateId");
			db.ExecuteNonQuery("update Pos set DeliveryNoteSettingsPrinterName = TicketSettingsPrinterName");
			db.AddForeignKey("FK_Pos_DeliveryNotePrintTemplateId_PrintTemplate".ToFirebirdForeignKey(), "Pos", "DeliveryNotePrintTemplateId", "PrintTemplate");
		}

		private void RemoveSummariesDataFromSystemCloseOut(IDBContext db)
		{
			db.RemoveColumn("SystemCloseOut", "TicketFirstNumber");
			db.RemoveColumn("SystemCloseOut", "TicketLastNumber");
			db.RemoveColumn("SystemCloseOut", "TicketCount");
			db.RemoveColumn("SystemCloseOut", "TicketNetAmount");
			db.RemoveColumn("SystemCloseOut", "RefundFirstNumber");
			db.RemoveColumn("SystemCloseOut", "RefundLastNumber");
			db.RemoveColumn("SystemCloseOut", "RefundCount");
			db.RemoveColumn("SystemCloseOut", "RefundNetAmount");
		}

		private void AddAutoCloseToSystemSettings(IDBContext db)
		{
			db.AddNullColumn("Settings", "AutoCloseTime", "TIMESTAMP");
		}

		/// <summary>
		/// For each of two configuration GUIDs, moves every EscPosTemplate using it to its paired
		/// GUID and appends three header text elements. These hold the company's FiscalName, its
		/// street, region and zip code, and its Cif.
		/// </summary>
		class EscPosTemplatesMigrator
		{
			public void RemoveEscPosTemplatesWithCompanyData(IDBContext db)
			{
				// The generator must exist before AddCompanyTemplateElements draws element Ids
				// from it.
				CreateEscPosTemplateSequenceGeneratorIfNeeded(db);

				var templateWithCompanyData = new Dictionary<string, string> {
					{ "{B225E4C3-5E90-427b-889D-F6273F962C39}", "{A5EF6E66-ED31-441a-AEDD-A8FF87094C69}" },
					{ "{3F74556E-5103-4222-8DF6-875D9836A3D1}", "{B15D7F88-D017-47ad-81FB-FA6DCDDFD69E}" }
				};

				// Company data is read once here and reused for every template.
				var companyData = GetCompanyData(db);

				templateWithCompanyData.Each(replacement => {
					// Template Ids are collected before the update below, because afterwards none
					// of those templates carries the old GUID any more.
					var templateIds = GetPrintTemplateIdsWithGuid(replacement.Key, db).ToArray();
					templateIds.Each(id => db.WithCommand(
						@"update EscPosTemplate set ConfigurationId = @newConfigurationId where PrintTemplateId = @templateId",
						cmd => {
							db.AddParameterWithValue(cmd, "@templateId", id);
							db.AddParameterWithValue(cmd, "@newConfigurationId", new Guid(replacement.Value));
							cmd.ExecuteNonQuery();
						}));
					templateIds.Each(id => {
						AddCompanyTemplateElements(id, db);
						var elementIds = GetCompanyTemplateElementsIds(id, db);
						// Column width is chosen from the old GUID, the dictionary key, and the
						// language from the template's own LanguageCode.
						AddCompanyHeaderTextElements(elementIds, companyData, GetNumberOfColumnsOfTemplate(replacement.Key), GetTemplateLanguageCode(id, db), db);
					});
				});
			}

			private void CreateEscPosTemplateSequenceGeneratorIfNeeded(IDBContext db)
			{
				// The generator is created only when missing, and then set to the current maximum
				// element Id, or 0 for an empty table. The first gen_id call therefore returns one
				// more than that maximum: with Ids up to 57, the next element gets 58.
				var sqGeneratorExists = Convert.ToInt32(db.ExecuteScalar(@"SELECT count(*)
FROM RDB$GENERATORS
WHERE RDB$GENERATOR_NAME = 'SQESCPOSTEMPLATEELEMENT'"));

				if (sqGeneratorExists == 0)
				{
					db.ExecuteNonQuery("CREATE GENERATOR SQESCPOSTEMPLATEELEMENT");
					var lastId = Convert.ToInt32(db.ExecuteScalar(@"select coalesce(max(Id), 0) from EscPosTemplateElement"));
					db.ExecuteNonQuery("SET GENERATOR SQESCPOSTEMPLATEELEMENT TO " + lastId);
				}
			}

			/// <summary>
			/// Returns the template's LanguageCode, or Language.DEFAULT.Code when the column is
			/// null.
			/// </summary>
			private string GetTemplateLanguageCode(int templateId, IDBContext db)
			{
				var langCode = "";
				db.WithCommand("select LanguageCode from PrintTemplate where Id = @templateId",
					cmd => {
						db.AddParameterWithValue(cmd, "@templateId", templateId);
						var result = cmd.ExecuteScalar();
						langCode = result == DBNull.Value ? Language.DEFAULT.Code : Convert.ToString(cmd.ExecuteScalar());
					});

				return langCode;
			}

			/// <summary>
			/// Fills the three new elements in Id order. elementIds[0] gets the fiscal name centred
			/// to numberOfColumns, bold and double height. [1] gets "Street (Region - ZipCode)".
			/// [2] gets the localized Cif label followed by the Cif. Each TextElement row shares
			/// its Id with its EscPosTemplateElement row. It needs at least three Ids and all five
			/// companyData keys.
			/// </summary>
			private void AddCompanyHeaderTextElements(int[] elementIds, Dictionary<string, string> companyData, int numberOfColumns, string languageCode, IDBContext db)
			{
				db.WithCommand(
					@"insert into TextElement(Id, Text, Bold, Underlined, DoubleHeight, DoubleWidth) values (@elementId, @text, @bold, 0, @doubleHeight, 0)",
					cmd => {
						db.AddParameterWithValue(cmd, "@elementId", elementIds[0]);
						db.AddParameterWithValue(cmd, "@text", companyData["FiscalName"].AlignMiddle(numberOfColumns));
						db.AddParameterWithValue(cmd, "@bold", true);
						db.AddParameterWithValue(cmd, "@doubleHeight", true);
						cmd.ExecuteNonQuery();
					});
				db.WithCommand(
					@"insert into TextElement(Id, Text, Bold, Underlined, DoubleHeight, DoubleWidth) values (@elementId, @text, @bold, 0, @doubleHeight, 0)",
					cmd => {
						db.AddParameterWithValue(cmd, "@elementId", elementIds[1]);
						db.AddParameterWithValue(cmd, "@text", string.Format("{0} ({1} - {2})", companyData["Street"], companyData["Region"],
							companyData["ZipCode"]));
						db.AddParameterWithValue(cmd, "@bold", false);
						db.AddParameterWithValue(cmd, "@doubleHeight", false);
						cmd.ExecuteNonQuery();
					});
				db.WithCommand(
					@"insert into TextElement(Id, Text, Bold, Underlined, DoubleHeight, DoubleWidth) values (@elementId, @text, @bold, 0, @doubleHeight, 0)",
					cmd =>
					{
						db.AddParameterWithValue(cmd, "@elementId", elementIds[2]);
						db.AddParameterWithValue(cmd, "@text", Localize.Text(languageCode, Doc.ESCPOS_CIF_L5) + companyData["Cif"]);
						db.AddParameterWithValue(cmd, "@bold", false);
						db.AddParameterWithValue(cmd, "@doubleHeight", false);
						cmd.ExecuteNonQuery();
					});
			}

			/// <summary>
			/// Right after AddCompanyTemplateElements, the three highest header indexes belong to
			/// the elements just added. Sorting their Ids ascending lines them up with positions
			/// last+1, +2 and +3, because the generator hands out increasing Ids.
			/// </summary>
			private int[] GetCompanyTemplateElementsIds(int templateId, IDBContext db)
			{
				var ids = new List<int>();
				db.WithCommand("select first 3 Id from EscPosTemplateElement where TemplateHeaderId = @templateId order by TemplateHeaderIndex desc",
					cmd => {
						db.AddParameterWithValue(cmd, "@templateId", templateId);
						using (var r = cmd.ExecuteReader())
							while (r.Read())
								ids.Add(Convert.ToInt32(r["Id"]));
					});

				ids.Sort();
				return ids.ToArray();
			}

			/// <summary>
			/// Returns 42 for either GUID of the first pair and 48 for any other value.
			/// </summary>
			private int GetNumberOfColumnsOfTemplate(string guid)
			{
				return guid == "{B225E4C3-5E90-427b-889D-F6273F962C39}"
					|| guid == "{A5EF6E66-ED31-441a-AEDD-A8FF87094C69}"
						? 42
						: 48;
			}

			/// <summary>
			/// Appends three empty header elements after the current last header index, taking Ids
			/// from SQESCPOSTEMPLATEELEMENT. A header ending at index 4 gets them at 5, 6 and 7,
			/// and a template with no header elements gets them at 0, 1 and 2.
			/// </summary>
			private void AddCompanyTemplateElements(int templateId, IDBContext db)
			{
				var lastPosition = GetLastHeaderElementPosition(templateId, db);

				db.WithCommand(@"
insert into EscPosTemplateElement(Id, TemplateHeaderId, TemplateHeaderIndex, TemplateFooterId, TemplateFooterIndex) 
values((select gen_id(SQESCPOSTEMPLATEELEMENT, 1) from RDB$DATABASE), @templateId, @position, null, null)",
					cmd => {
						db.AddParameterWithValue(cmd, "@position", lastPosition+1);
						db.AddParameterWithValue(cmd, "@templateId", templateId);
						cmd.ExecuteNonQuery();
					});

				db.WithCommand(@"
insert into EscPosTemplateElement(Id, TemplateHeaderId, TemplateHeaderIndex, TemplateFooterId, TemplateFooterIndex) 
values((select gen_id(SQESCPOSTEMPLATEELEMENT, 1) from RDB$DATABASE), @templateId, @position, null, null)",
					cmd => {
						db.AddParameterWithValue(cmd, "@position", lastPosition + 2);
						db.AddParameterWithValue(cmd, "@templateId", templateId);
						cmd.ExecuteNonQuery();
					});

				db.WithCommand(@"
insert into EscPosTemplateElement(Id, TemplateHeaderId, TemplateHeaderIndex, TemplateFooterId, TemplateFooterIndex) 
values((select gen_id(SQESCPOSTEMPLATEELEMENT, 1) from RDB$DATABASE), @templateId, @position, null, null)",
					cmd => {
						db.AddParameterWithValue(cmd, "@position", lastPosition + 3);
						db.AddParameterWithValue(cmd, "@templateId", templateId);
						cmd.ExecuteNonQuery();
					});
			}

			/// <summary>
			/// Returns -1 when the template has no header elements, so the first new position
			/// computed from it is 0.
			/// </summary>
			private int GetLastHeaderElementPosition(int templateId, IDBContext db)
			{
				var position = -1;
				db.WithCommand("select max(TemplateHeaderIndex) from EscPosTemplateElement where TemplateHeaderId = @templateId",
					cmd => {
						db.AddParameterWithValue(cmd, "@templateId", templateId);
						var result = cmd.ExecuteScalar();
						position = result == DBNull.Value ? -1 : Convert.ToInt32(cmd.ExecuteScalar());
					});

				return position;
			}

			/// <summary>
			/// A null column reads as DBNull, whose ToString is empty, so missing values become
			/// empty strings. The fixed Add calls need the Company table to hold exactly one row: a
			/// second row repeats the keys and throws, and no row leaves the keys absent for
			/// AddCompanyHeaderTextElements.
			/// </summary>
			private Dictionary<string, string> GetCompanyData(IDBContext db)
			{
				var companyData = new Dictionary<string, string>();
				db.ExecuteReader("select * from Company", reader => {
					companyData.Add("FiscalName", (reader["FiscalName"] ?? "").ToString());
					companyData.Add("Street", (reader["Street"] ?? "").ToString());
					companyData.Add("Region", (reader["Region"] ?? "").ToString());
					companyData.Add("ZipCode", (reader["ZipCode"] ?? "").ToString());
					companyData.Add("Cif", (reader["Cif"] ?? "").ToString());
				});

				return companyData;
			}

			/// <summary>
			/// Parses the GUID string into a Guid parameter and returns the PrintTemplateId of each
			/// EscPosTemplate whose ConfigurationId matches it.
			/// </summary>
			private IEnumerable<int> GetPrintTemplateIdsWithGuid(string guid, IDBContext db)
			{
				var ids = new List<int>();
				
				db.WithCommand("select PrintTemplateId from EscPosTemplate where ConfigurationId = @configurationId",
					cmd => {
						db.AddParameterWithValue(cmd, "@configurationId", new Guid(guid));

						using (var result = cmd.ExecuteReader())
						{
							while (result.Read())
								ids.Add(Convert.ToInt32(result["PrintTemplateId"]));
						}
					});

				return ids;
			}
		}
	}
}
