/*
 * Moves images from file paths into the database and converts AuditEvent's Priority into a Type
 * column. For each table in TABLES_WITH_IMAGES, Up adds a StyleImageId column, loads the file
 * named in StyleImageFile, stores a resized copy in the new Image table and points the row at it.
 * Only after that does it drop StyleImageFile, which the copy step still reads. HasBeenApplied
 * checks AuditEvent.Type, the first column Up adds.
 */
using System.Data;
using System.Drawing;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_2_5_1 : Migration
    {
        /// <summary>
        /// Records images that could not be loaded, so the migration can carry on past them.
        /// </summary>
        private readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Migration_2_5_1));
        private static readonly string[] TABLES_WITH_IMAGES = new[] {
			"Category",
			"Family",
			"Product",
			"User",
			"SaleCenter"
		};

        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("AuditEvent", "Type");
        }

        protected override void Up(IDBContext db)
        {
            ReplacePriorityColumnWithTypeColumnInAuditEventTable(db);
            AddImagesToDB(db);
        }

        private void AddImagesToDB(IDBContext db)
        {
            AddImageTable(db);

            // Guid.Empty marks a row without a stored image. Rows whose file name is empty, or
            // whose file fails to load, keep this value.
            TABLES_WITH_IMAGES.Each(x => db.AddNotNullColumn(x, "StyleImageId", "uniqueidentifier", global::System.Guid.Empty));

            SaveExistingImagesToDB(db);

            TABLES_WITH_IMAGES.Each(x => db.RemoveColumn(x, "StyleImageFile"));

            RemoveSaleLocationStyle(db);
        }

        private static void RemoveSaleLocationStyle(IDBContext db)
        {
            db.RemoveColumn("SaleLocation", "StyleText");
            db.RemoveColumn("SaleLocation", "StyleBackColor");
            db.RemoveColumn("SaleLocation", "StyleImageFile");
        }

        private static void AddImageTable(IDBContext db)
        {
            db.ExecuteNonQuery(
@"
CREATE TABLE [Image](
	[Id] [uniqueidentifier] NOT NULL,
	[Content] [varbinary](max) NOT NULL,
PRIMARY KEY ([Id] ASC)
)");
        }

        private void SaveExistingImagesToDB(IDBContext db)
        {
            TABLES_WITH_IMAGES.Each(x =>
                {
                    var rows = 
                        db.GetDataTable("select Id, StyleImageFile from [{0}]".FormatWith(x)).Rows;
                    foreach (DataRow row in rows)
                    {
                        int entityId = global::System.Convert.ToInt32(global::System.Convert.ToInt32(row["Id"]));
                        string fileName = global::System.Convert.ToString(row["StyleImageFile"]);
                        // Rows with a NULL or empty file name are skipped before any file is
                        // touched.
                        if(string.IsNullOrEmpty(fileName)) continue;

                        Image imageToSave;
                        try
                        {
                            // Any failure from here on, such as a missing or unreadable file, goes
                            // to the catch below. The catch logs a warning and moves on to the
                            // next row.
                            imageToSave = Image.FromFile(global::System.Convert.ToString(row["StyleImageFile"])).GetResized(60, 60);

                            // A new Guid links the Image row to the entity. The insert runs before
                            // the update, so if the insert throws, the entity is never pointed at
                            // the missing Id.
                            global::System.Guid imageId = global::System.Guid.NewGuid();
                            db.WithCommand("insert into [Image]([Id],[Content]) values (@id,@content)",
                                           cmd =>
                                               {
                                                   db.AddParameterWithValue(cmd, "@id", imageId);
                                                   db.AddParameterWithValue(cmd, "@content", imageToSave.ToJpegByteArray(100));
                                                   cmd.ExecuteNonQuery();
                                               });

                            db.WithCommand("update [{0}] set StyleImageId = @imageId where Id = @id".FormatWith(x),
                                           cmd =>
                                               {
                                                   db.AddParameterWithValue(cmd, "@imageId", imageId);
                                                   db.AddParameterWithValue(cmd, "@id", entityId);
                                                   cmd.ExecuteNonQuery();
                                               });
                        }
                        catch (global::System.Exception e)
                        {
                            log.Warn("No se pudo cargar el fichero {0} de la tabla {1}".FormatWith(fileName, x), e);
                        }
                    }
                });
        }

        private void ReplacePriorityColumnWithTypeColumnInAuditEventTable(IDBContext db)
        {
            db.AddNullColumn("AuditEvent", "Type", "int");
            db.AddNullColumn("AuditEvent", "TicketId", "int");
            // Priorities 0, 10 and 20 map to Types 100, 10000 and 20000. Any other Priority yields
            // NULL because the CASE has no ELSE, and the new TicketId column is left NULL.
            db.ExecuteNonQuery(
@"
update AuditEvent 
set [Type] = case Priority
				when 0 then 100 
				when 10 then 10000 
				when 20 then 20000 
			end");
            // Priority is dropped only after its values have been mapped into Type.
            db.RemoveColumn("AuditEvent", "Priority");
        }
    }
}
