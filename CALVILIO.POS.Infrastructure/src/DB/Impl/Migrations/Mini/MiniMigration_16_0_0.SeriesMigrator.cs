/*
 * Moves document series from per-POS columns to one set of references in Settings.
 * MoveSeriesFromPosToSystemSettings first gives each Serie a numeric DocumentType and adds the
 * series A, TA and DA. It then points five Settings columns at series selected by DocumentType
 * and, for two of them, by name. Only after that are the Pos columns and their foreign keys
 * removed. The Settings lookups rely on the DocumentType values written in the first step.
 */
using System;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Infrastructure.NHUtils;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini
{
	public partial class MiniMigration_16_0_0
	{
		class SeriesMigrator
		{
			public void MoveSeriesFromPosToSystemSettings(IDBContext db)
			{
				AddDocumentSeries(db);
				AddSerieReferencesToSystemSettings(db);
				RemoveSeriesFromPos(db);
			}

			private void RemoveSeriesFromPos(IDBContext db)
			{
				db.DropConstraint("Pos", "FK_Pos_InvoiceSerieId_Serie".ToFirebirdForeignKey());
				db.DropConstraint("Pos", "FK_Pos_TicketSerieId_Serie".ToFirebirdForeignKey());
				db.DropConstraint("Pos", "FK_Pos_RefundSerieId_Refund".ToFirebirdForeignKey());
				db.DropConstraint("Pos", "FK_Pos_RefundInvoiceSerieId_Refund".ToFirebirdForeignKey());
				db.RemoveColumn("Pos", "TicketSerieId");
				db.RemoveColumn("Pos", "InvoiceSerieId");
				db.RemoveColumn("Pos", "RefundSerieId");
				db.RemoveColumn("Pos", "RefundInvoiceSerieId");
			}

			/// <summary>
			/// Adds five nullable reference columns and makes sure a Settings row exists. Each
			/// column is then filled with the matching serie's Id and given a foreign key. It is
			/// marked NOT NULL only when no row holds null in it.
			/// </summary>
			private void AddSerieReferencesToSystemSettings(IDBContext db)
			{
				db.AddNullColumn("Settings", "BasicInvoiceSerieId", "INTEGER");
				db.AddNullColumn("Settings", "StandardInvoiceSerieId", "INTEGER");
				db.AddNullColumn("Settings", "DeliveryNoteSerieId", "INTEGER");
				db.AddNullColumn("Settings", "BasicRefundSerieId", "INTEGER");
				db.AddNullColumn("Settings", "StandardRefundSerieId",  "INTEGER");

				// When Settings is empty, a row with Id 1 is inserted so that the updates below
				// have a row to fill.
				if (!ExistSystemSettings(db))
				{
					db.ExecuteNonQuery("insert into Settings(Id, Name, BasicInvoiceSerieId, StandardInvoiceSerieId, DeliveryNoteSerieId, BasicRefundSerieId, StandardRefundSerieId ) values(1, 'SystemSettings', null, null, null, null, null)");
				}

				// Each subquery must return at most one row. A DocumentType held by several series
				// makes the update fail, and no match leaves null. The basic invoice and refund
				// references also filter by the names T and D, which keeps out TA and DA, the
				// series of the same types that AddDocumentSeries adds.
				db.ExecuteNonQuery("update Settings set BasicInvoiceSerieId = (select Id from Serie where DocumentType = 0 and Name = 'T')");
				db.ExecuteNonQuery("update Settings set StandardInvoiceSerieId = (select Id from Serie where DocumentType = 1)");
				db.ExecuteNonQuery("update Settings set DeliveryNoteSerieId = (select Id from Serie where DocumentType = 2)");
				db.ExecuteNonQuery("update Settings set BasicRefundSerieId = (select Id from Serie where DocumentType = 3 and Name = 'D')");
				db.ExecuteNonQuery("update Settings set StandardRefundSerieId = (select Id from Serie where DocumentType = 4)");

				db.AddForeignKey("FK_SystemSettings_BasicInvoiceSerieId_Serie".ToFirebirdForeignKey(), "Settings", "BasicInvoiceSerieId", "Serie");
				db.AddForeignKey("FK_SystemSettings_StandardInvoiceSerieId_Serie".ToFirebirdForeignKey(), "Settings", "StandardInvoiceSerieId", "Serie");
				db.AddForeignKey("FK_SystemSettings_DeliveryNoteSerieId_Serie".ToFirebirdForeignKey(), "Settings", "DeliveryNoteSerieId", "Serie");
				db.AddForeignKey("FK_SystemSettings_BasicRefundSerieId_Serie".ToFirebirdForeignKey(), "Settings", "BasicRefundSerieId", "Serie");
				db.AddForeignKey("FK_SystemSettings_StandardRefundSerieId_Serie".ToFirebirdForeignKey(), "Settings", "StandardRefundSerieId", "Serie");

				// Marks the columns not null directly in the system table. Any of them left null
				// above, because no serie matched, stays nullable so the existing row stays valid.
				db.ExecuteNonQuery(@"
UPDATE RDB$RELATION_FIELDS SET RDB$NULL_FLAG = 1
WHERE lower(RDB$FIELD_NAME) = lower('BasicInvoiceSerieId') AND lower(RDB$RELATION_NAME) = lower('Settings')
AND NOT EXISTS (select 1 from Settings where BasicInvoiceSerieId is null)");
				db.ExecuteNonQuery(@"
UPDATE RDB$RELATION_FIELDS SET RDB$NULL_FLAG = 1
WHERE lower(RDB$FIELD_NAME) = lower('StandardInvoiceSerieId') AND lower(RDB$RELATION_NAME) = lower('Settings')
AND NOT EXISTS (select 1 from Settings where StandardInvoiceSerieId is null)");
				db.ExecuteNonQuery(@"
UPDATE RDB$RELATION_FIELDS SET RDB$NULL_FLAG = 1
WHERE lower(RDB$FIELD_NAME) = lower('DeliveryNoteSerieId') AND lower(RDB$RELATION_NAME) = lower('Settings')
AND NOT EXISTS (select 1 from Settings where DeliveryNoteSerieId is null)");
				db.ExecuteNonQuery(@"
UPDATE RDB$RELATION_FIELDS SET RDB$NULL_FLAG = 1
WHERE lower(RDB$FIELD_NAME) = lower('BasicRefundSerieId') AND lower(RDB$RELATION_NAME) = lower('Settings')
AND NOT EXISTS (select 1 from Settings where BasicRefundSerieId is null)");
				db.ExecuteNonQuery(@"
UPDATE RDB$RELATION_FIELDS SET RDB$NULL_FLAG = 1
WHERE lower(RDB$FIELD_NAME) = lower('StandardRefundSerieId') AND lower(RDB$RELATION_NAME) = lower('Settings')
AND NOT EXISTS (select 1 from Settings where StandardRefundSerieId is null)");
			}

			/// <summary>
			/// Counts Settings rows, treating a DBNull result as zero rows.
			/// </summary>
			private bool ExistSystemSettings(IDBContext db)
			{
				var result = db.ExecuteScalar("select count(*) from Settings");

				return result != DBNull.Value && Convert.ToInt32(result) > 0;
			}

			/// <summary>
			/// Adds DocumentType with default 0 and replaces the single unique key on Serie with
			/// one on Name, after widening Name to varchar(10). The old Type text then maps to
			/// DocumentType: Ticket to 0, Invoice to 1, Refund to 3 and RefundInvoice to 4. Last,
			/// serie A is added with type 2, TA with type 0 and DA with type 3.
			/// </summary>
			private void AddDocumentSeries(IDBContext db)
			{
				db.AddNotNullColumn("Serie", "DocumentType", "INTEGER", 0);
				var uniqueKeys = db.GetUniqueKeys("Serie");
				// Stops the migration unless Serie has exactly one unique key, because only
				// uniqueKeys[0] is dropped before the new key is created.
				Check.Require(uniqueKeys.Length == 1, "La tabla Serie tiene más de un UNIQUE KEY");
				db.DropConstraint("Serie", uniqueKeys[0]);
				db.AlterColumnType("Serie", "Name", "varchar(10)");
				// Name is now unique across all document types, so each insert below fails if a
				// serie with that name already exists.
				db.ExecuteNonQuery("alter table Serie add constraint UQ_NAME UNIQUE (Name)");
				db.ExecuteNonQuery(@"update Serie set DocumentType = 0 where Type = 'Ticket'");
				db.ExecuteNonQuery(@"update Serie set DocumentType = 1 where Type = 'Invoice'");
				db.ExecuteNonQuery(@"update Serie set DocumentType = 3 where Type = 'Refund'");
				db.ExecuteNonQuery(@"update Serie set DocumentType = 4 where Type = 'RefundInvoice'");
				db.RemoveColumn("Serie", "Type");
				// New series draw their Ids from SQSERIE and start at LastNumber 0; the ticket and
				// delivery-note migrators later raise TA, DA and type 2 series to the highest
				// numbers they assign.
				db.ExecuteNonQuery(@"insert into Serie (Id, Name, DocumentType, LastNumber) values ((select gen_id(SQSERIE, 1) from RDB$DATABASE), 'A', 2, 0)");
				db.ExecuteNonQuery(@"insert into Serie (Id, Name, DocumentType, LastNumber) values ((select gen_id(SQSERIE, 1) from RDB$DATABASE), 'TA', 0, 0)");
				db.ExecuteNonQuery(@"insert into Serie (Id, Name, DocumentType, LastNumber) values ((select gen_id(SQSERIE, 1) from RDB$DATABASE), 'DA', 3, 0)");
			}
		}
	}
}
