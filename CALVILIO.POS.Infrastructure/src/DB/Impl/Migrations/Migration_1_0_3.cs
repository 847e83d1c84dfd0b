/*
 * Updates the schema to 1.0.3. It stores per-ticket tax rates derived from existing tax and gross
 * amounts, adds a customer mailing flag and the Emailing and EmailDelivery tables, and switches
 * AuditEvent from Priority to Type. It also moves entity images from file paths into a new Image
 * table: each file named in StyleImageFile is read, a resized JPEG copy is stored under a new
 * Guid, and the entity's StyleImageId is pointed at it before the old column is dropped.
 * HasBeenApplied checks for Ticket.Tax1Rate, the first column Up adds.
 */
using System;
using System.Data;
using System.Drawing;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Extensions;
using log4net;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_1_0_3 : Migration
	{
		/// <summary>
		/// Instance logger, used only to warn about image files that cannot be loaded.
		/// </summary>
		readonly ILog log = LogManager.GetLogger(typeof (Migration_1_0_3));

		/// <summary>
		/// Tables whose rows carry StyleImageFile and receive StyleImageId; these names are
		/// formatted directly into SQL text.
		/// </summary>
		private static readonly String[] TABLES_WITH_IMAGES = new[]
			{
				"Category",
				"Family",
				"Product",
				"User"
			};

		protected override Boolean HasBeenApplied(IDBContext db)
		{
			return db.ExistsColumn("Ticket", "Tax1Rate");
		}

		protected override void Up(IDBContext db)
		{
			AddTaxRateColumnsToTicketTable(db);
			AddSendMailingColumnToCustomerTable(db);
			AddEmailingTable(db);
			// Must follow AddEmailingTable, because the EmailDelivery foreign key references
			// Emailing.
			AddEmailDeliveryTable(db);
			ReplacePriorityColumnWithTypeColumnInAuditEventTable(db);
			AddImagesToDB(db);
		}

		void AddImagesToDB(IDBContext db)
		{
			AddImageTable(db);
			// Existing rows start with Guid.Empty, which stays for rows with no file name or with
			// an image that failed to load.
			TABLES_WITH_IMAGES.Each(x => db.AddNotNullColumn(x, "StyleImageId", "uniqueidentifier", Guid.Empty));
			SaveExistingImagesToDB(db);
			// Dropping StyleImageFile has to come last, because SaveExistingImagesToDB reads the
			// paths from it.
			TABLES_WITH_IMAGES.Each(x => db.RemoveColumn(x, "StyleImageFile"));
		}

		static void AddEmailingTable(IDBContext db)
		{
			db.ExecuteNonQuery(@"
CREATE TABLE [Emailing](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Subject] [nvarchar](255) NULL,
	[HeaderImage] [varbinary](max) NULL,
	[Content] [text] NULL,
	[FooterImage] [varbinary](max) NULL,
	[StartDate] [datetime] NULL,
	[EndDate] [datetime] NULL,
	[State] [int] NOT NULL,
PRIMARY KEY([Id] ASC))");
		}

		static void AddEmailDeliveryTable(IDBContext db)
		{
			// Rows are keyed by EmailingId plus EmailIndex, so one mailing holds many deliveries,
			// each with its own index; the customer's fiscal name and email are copied into the
			// row.
			db.ExecuteNonQuery(@"
CREATE TABLE [EmailDelivery](
	[EmailingId] [int] NOT NULL,
	[CustomerId] [int] NOT NULL,
	[CustomerFiscalName] [nvarchar](255) NOT NULL,
	[CustomerEmail] [nvarchar](255) NOT NULL,
	[SendDate] [datetime] NULL,
	[Result] [int] NOT NULL,
	[ErrorMessage] [nvarchar](255) NULL,
	[EmailIndex] [int] NOT NULL,
PRIMARY KEY ([EmailingId] ASC, [EmailIndex] ASC))");
			db.AddForeignKey("FK_Emails_EmailingId_Emailing", "EmailDelivery", "EmailingId", "Emailing");
		}

		static void AddSendMailingColumnToCustomerTable(IDBContext db)
		{
			db.AddNotNullColumn("Customer", "SendMailing", "bit", 0);
		}

		static void AddTaxRateColumnsToTicketTable(IDBContext db)
		{
			db.AddNotNullColumn("Ticket", "Tax1Rate", "decimal(12,3)", 0m);
			db.AddNotNullColumn("Ticket", "Tax2Rate", "decimal(12,3)", 0m);
			db.AddNotNullColumn("Ticket", "Tax3Rate", "decimal(12,3)", 0m);
			db.AddNotNullColumn("Ticket", "Tax4Rate", "decimal(12,3)", 0m);
			db.AddNotNullColumn("Ticket", "Tax5Rate", "decimal(12,3)", 0m);
			db.AddNotNullColumn("Ticket", "Tax6Rate", "decimal(12,3)", 0m);
			db.AddNotNullColumn("Ticket", "Tax7Rate", "decimal(12,3)", 0m);
			db.AddNotNullColumn("Ticket", "Tax8Rate", "decimal(12,3)", 0m);
			db.AddNotNullColumn("Ticket", "Tax9Rate", "decimal(12,3)", 0m);
			db.AddNotNullColumn("Ticket", "Tax10Rate", "decimal(12,3)", 0m);
			// Each rate is tax over gross rounded to 2 decimals; for example, Tax1Tax 21 and
			// Tax1Gross 100 give 0.21, and a zero gross yields 0 instead of a division by zero.
			db.ExecuteNonQuery(@"
update Ticket
set 
	Tax1Rate = case Tax1Gross when 0 then 0 else round(Tax1Tax/Tax1Gross, 2) end,
	Tax2Rate = case Tax2Gross when 0 then 0 else round(Tax2Tax/Tax2Gross, 2) end,
	Tax3Rate = case Tax3Gross when 0 then 0 else round(Tax3Tax/Tax3Gross, 2) end,
	Tax4Rate = case Tax4Gross when 0 then 0 else round(Tax4Tax/Tax4Gross, 2) end,
	Tax5Rate = case Tax5Gross when 0 then 0 else round(Tax5Tax/Tax5Gross, 2) end,
	Tax6Rate = case Tax6Gross when 0 then 0 else round(Tax6Tax/Tax6Gross, 2) end,
	Tax7Rate = case Tax7Gross when 0 then 0 else round(Tax7Tax/Tax7Gross, 2) end,
	Tax8Rate = case Tax8Gross when 0 then 0 else round(Tax8Tax/Tax8Gross, 2) end,
	Tax9Rate = case Tax9Gross when 0 then 0 else round(Tax9Tax/Tax9Gross, 2) end,
	Tax10Rate = case Tax10Gross when 0 then 0 else round(Tax10Tax/Tax10Gross, 2) end
");
		}

		static void ReplacePriorityColumnWithTypeColumnInAuditEventTable(IDBContext db)
		{
			db.AddNullColumn("AuditEvent", "Type", "int");
			db.AddNullColumn("AuditEvent", "TicketId", "int");
			// Maps Priority 0, 10 and 20 to Type 100, 10000 and 20000; any other Priority matches
			// no branch and leaves Type null, which the nullable column allows, and TicketId is
			// added without being filled.
			db.ExecuteNonQuery(@"
update AuditEvent 
set [Type] = case Priority
				when 0 then 100 
				when 10 then 10000 
				when 20 then 20000 
			end");
			// Priority is dropped only after its values have been copied into Type.
			db.RemoveColumn("AuditEvent", "Priority");
		}

		static void AddImageTable(IDBContext db)
		{
			db.ExecuteNonQuery(@"
CREATE TABLE [Image](
	[Id] [uniqueidentifier] NOT NULL,
	[Content] [varbinary](max) NOT NULL,
PRIMARY KEY ([Id] ASC)
)");
		}

		void SaveExistingImagesToDB(IDBContext db)
		{
			TABLES_WITH_IMAGES.Each(tableWithImages =>
				{
					var table = db.GetDataTable("select Id, StyleImageFile from [{0}]".FormatWith(tableWithImages));

					foreach (DataRow r in table.Rows)
					{
						var entityId = Convert.ToInt32(Convert.ToInt32(r["Id"]));
						// Convert.ToString turns a DBNull path into an empty string, so the check
						// below skips rows without a file.
						var fileName = Convert.ToString(r["StyleImageFile"]);
						if (!String.IsNullOrEmpty(fileName))
						{
							try
							{
								// Loads the image from the stored path and resizes it to 60 by 60
								// before it is encoded as JPEG for the Content column.
								var imageToSave =
									Image.FromFile(Convert.ToString(r["StyleImageFile"])).GetResized(60, 60);
								// A fresh Guid links the Image row to the entity row updated next.
								var imageId = Guid.NewGuid();
								db.WithCommand("insert into [Image]([Id],[Content]) values (@id,@content)", cmd =>
									{
										db.AddParameterWithValue(cmd, "@id", imageId);
										db.AddParameterWithValue(cmd, "@content", imageToSave.ToJpegByteArray());
										cmd.ExecuteNonQuery();
									});

								db.WithCommand("update [{0}] set StyleImageId = @imageId where Id = @id".FormatWith(tableWithImages), cmd =>
									{
										db.AddParameterWithValue(cmd, "@imageId", imageId);
										db.AddParameterWithValue(cmd, "@id", entityId);
										cmd.ExecuteNonQuery();
									});
							}
							catch (Exception e)
							{
								// A failure for one row, such as a missing or unreadable file, is
								// logged as a warning and the loop moves on, so the migration
								// still completes.
								log.Warn(String.Format("No se pudo cargar el fichero {0} de la tabla {1}", fileName, tableWithImages), e);
							}
						}
					}
				});
		}
	}
}
