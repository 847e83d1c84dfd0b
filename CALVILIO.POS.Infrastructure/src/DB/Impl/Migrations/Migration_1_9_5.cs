/*
 * Replaces the PrintTemplate table with a CustomTemplate model made of template, element, image
 * and text tables. It seeds one default template and repoints both Pos template references at it
 * before PrintTemplate is dropped. It also adds a SaleCenter print-mode column and moves the
 * customer name and tax id on Ticket into new invoice-customer columns. The Up steps depend on
 * their order: the tables must exist before the seed row is inserted, and the seed row must exist
 * before Pos is pointed at it.
 */
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Printing;
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	class Migration_1_9_5 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsTable("CustomTemplate");
		}

		protected override void Up(IDBContext db)
		{
			// AddDefaultTemplate must run before DeletePrintTemplatetTable, which reads max(id)
			// from CustomTemplate.
			CreateTemplatesTables(db);
			AddDefaultTemplate(db);
			DeletePrintTemplatetTable(db);
			AddWherePrintModeColumn(db);
			AddCustomColumnsToTicketTable(db);
		}

		private static void AddDefaultTemplate(IDBContext db)
		{
			// Builds the default ESC/POS template for the default language. Only its name, its
			// ShowTicketNotPaid flag and its configuration id are stored by this insert.
			var defaultTemplate = DefaultPrintTemplates.CreateDefaultEscPosTemplate(Language.DEFAULT.Code);
			db.WithCommand("insert into CustomTemplate(Name, ShowTicketNotPaid, ConfigurationId) values(@Name,@ShowTicketNotPaid,@ConfigurationId)",
				(cmd =>
				{
					// The values go in as command parameters rather than formatted text, so no
					// quote escaping is needed.
					db.AddParameterWithValue(cmd, "@Name", defaultTemplate.Name);
					db.AddParameterWithValue(cmd, "@ShowTicketNotPaid", defaultTemplate.Parameters.ShowTicketNotPaid);
					db.AddParameterWithValue(cmd, "@ConfigurationId", defaultTemplate.Configuration.Id);
					cmd.ExecuteNonQuery();
				}));
		}

		private static void AddCustomColumnsToTicketTable(IDBContext db)
		{
			db.AddNullColumn("Ticket", "InvoiceCustomerCif", "nvarchar(120)");
			db.AddNullColumn("Ticket", "InvoiceCustomerName", "nvarchar(120)");
			db.AddNullColumn("Ticket", "InvoiceCustomerStreet", "nvarchar(120)");
			db.AddNullColumn("Ticket", "InvoiceCustomerRegion", "nvarchar(120)");
			db.AddNullColumn("Ticket", "InvoiceCustomerZipCode", "nvarchar(120)");
			db.AddNullColumn("Ticket", "InvoiceCustomerCity", "nvarchar(120)");
			// CustomerCif and CustomerName are copied into the new invoice columns before the old
			// columns are dropped; the other four new columns stay NULL.
			db.ExecuteNonQuery("update Ticket set InvoiceCustomerCif = CustomerCif");
			db.ExecuteNonQuery("update Ticket set InvoiceCustomerName = CustomerName");
			db.RemoveColumn("Ticket", "CustomerCif");
			db.RemoveColumn("Ticket", "CustomerName");
		}

		private static void DeletePrintTemplatetTable(IDBContext db)
		{
			// The foreign keys are dropped first, because SQL Server will not remove a column that
			// a constraint still refers to.
			db.DropConstraint("Pos", "FK_Pos_TicketPrintTemplateId_PrintTemplate");
			db.DropConstraint("Pos", "FK_Pos_InvoicePrintTemplateId_PrintTemplate");
            
			db.RemoveColumn("Pos", "TicketPrintTemplateId");
			db.RemoveColumn("Pos", "InvoicePrintTemplateId");

			// The new template columns start nullable; they are filled from maxId below.
			db.AddNullColumn("Pos", "TicketCustomTemplateId", "int");
			db.AddNullColumn("Pos", "InvoiceCustomTemplateId", "int");

			db.ExecuteNonQuery(@"ALTER TABLE [Pos]  WITH CHECK ADD  CONSTRAINT [FK_Pos_TicketCustomTemplateId_CustomTemplate] FOREIGN KEY([TicketCustomTemplateId])
								REFERENCES [CustomTemplate] ([Id])");
			db.ExecuteNonQuery(@"ALTER TABLE [Pos]  WITH CHECK ADD  CONSTRAINT [FK_Pos_InvoiceCustomTemplateId_CustomTemplate] FOREIGN KEY([InvoiceCustomTemplateId])
								REFERENCES [CustomTemplate] ([Id])");
            
			// With the single seed row, max(id) is its id. If CustomTemplate were empty, max
			// returns NULL and the unboxing cast to int throws.
			int maxId = (int)db.ExecuteScalar("select max(id) from CustomTemplate");
			
			// Every Pos row, for both tickets and invoices, is pointed at the same template.
			db.ExecuteNonQuery(string.Format("update Pos set TicketCustomTemplateId = {0}", maxId));
			db.ExecuteNonQuery(string.Format("update Pos set InvoiceCustomTemplateId = {0}", maxId));

			db.DeleteTable("PrintTemplate");
		}

		private static void AddWherePrintModeColumn(IDBContext db)
		{
			// The column is added nullable, set to 0 on every row, and only then made NOT NULL.
			db.ExecuteNonQuery("alter table SaleCenter add WherePrintMode int null");
            db.ExecuteNonQuery("update SaleCenter set WherePrintMode = 0");
			db.ExecuteNonQuery("alter table SaleCenter alter column WherePrintMode int not null");
		}

		private static void CreateTemplatesTables(IDBContext db)
		{
			db.ExecuteNonQuery(@"create table CustomTemplate (
					Id INT IDENTITY NOT NULL,
					Name NVARCHAR(120) not null,
					ShowTicketNotPaid bit not null,
					ConfigurationId uniqueidentifier not null,
					primary key (Id),
					unique (Name)
				)");

			// Header and footer elements share one table. Each row references a template through
			// either the header or the footer id, and the paired index column keeps the element's
			// position.
			db.ExecuteNonQuery(@"create table TemplateElement (
					Id INT IDENTITY NOT NULL,
					CustomTemplateHeaderId int null,
					CustomTemplateHeaderIndex int null,
					CustomTemplateFooterId int null,
					CustomTemplateFooterIndex int null,
					primary key (Id),
				)");

			db.ExecuteNonQuery(@"ALTER TABLE [TemplateElement]  WITH CHECK ADD  CONSTRAINT [FK_TemplateElement_CustomTemplateFooterId_CustomTemplate] FOREIGN KEY([CustomTemplateFooterId])
				  REFERENCES [CustomTemplate] ([Id])");
			db.ExecuteNonQuery(@"ALTER TABLE [TemplateElement]  WITH CHECK ADD  CONSTRAINT [FK_TemplateElement_CustomTemplateHeaderId_CustomTemplate] FOREIGN KEY([CustomTemplateHeaderId])
				REFERENCES [CustomTemplate] ([Id])");

			// ImageElement and TextElement use TemplateElement's Id as their own primary key and
			// foreign key, so each row extends exactly one TemplateElement row.
			db.ExecuteNonQuery(@"create table ImageElement (
					[Id] [int] NOT NULL,
					[ImageData] [text] null,
					primary key (Id)
				)");

			db.ExecuteNonQuery(@"ALTER TABLE [ImageElement]  WITH CHECK ADD  CONSTRAINT [FK_ImageElement_Id_TemplateElement] FOREIGN KEY([Id])
				REFERENCES [TemplateElement] ([Id])");

			db.ExecuteNonQuery(@"create table TextElement (
					[Id] [int] NOT NULL,
					[Text] [nvarchar](120) NOT NULL,
					[Bold] [bit] NOT NULL,
					[Underlined] [bit] NOT NULL,
					[DoubleHeight] [bit] NOT NULL,
					[DoubleWidth] [bit] NOT NULL,
					primary key (Id)
				)");

			db.ExecuteNonQuery(@"ALTER TABLE [TextElement]  WITH CHECK ADD  CONSTRAINT [FK_TextElement_Id_TemplateElement] FOREIGN KEY([Id])
				  REFERENCES [TemplateElement] ([Id])");

		}
	}
}
