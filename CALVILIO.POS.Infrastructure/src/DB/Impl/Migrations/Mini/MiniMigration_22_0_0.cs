/*
 * Creates the TimeFrame table with its generator and seeds four named parts of the day. The table
 * has to exist before the inserts, because each insert draws its Id from sqTimeFrame through
 * gen_id. The table's existence marks the migration as applied.
 */
using System.Linq;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini {
    public class MiniMigration_22_0_0 : MiniMigration {
        protected override bool HasBeenApplied(IDBContext db) {
            return db.ExistsTable("TimeFrame");
        }

        protected override void Up(IDBContext db) {            
            CreateTimeFrameTable(db);
            InsertDefaultTimeFrames(db);
        }

        private static void CreateTimeFrameTable(IDBContext db) {
            // Start and End are quoted, so Firebird keeps their exact mixed case, and later SQL
            // must quote them too, as the inserts do.
            db.ExecuteNonQuery(@"
CREATE TABLE ""TIMEFRAME"" 
(
  ""ID""	INTEGER NOT NULL,
  ""NAME""	VARCHAR(120) NOT NULL,
  ""Start""	TIMESTAMP NOT NULL,
  ""End""	TIMESTAMP NOT NULL,
 PRIMARY KEY (""ID""),
 UNIQUE (""NAME"")
);");
            db.ExecuteNonQuery("create generator sqTimeFrame");
        }

        private static void InsertDefaultTimeFrames(IDBContext db) {
            // Only the time of day carries meaning; every row uses the fixed date 1900-01-01.
            db.ExecuteNonQuery(
                @"insert into TimeFrame (Id, Name, ""Start"", ""End"") values ((select gen_id(SQTIMEFRAME, 1) from RDB$DATABASE), 'Mañana', '1900-01-01 06:00', '1900-01-01 12:59')");
            db.ExecuteNonQuery(
                @"insert into TimeFrame (Id, Name, ""Start"", ""End"") values ((select gen_id(SQTIMEFRAME, 1) from RDB$DATABASE), 'Mediodía', '1900-01-01 13:00', '1900-01-01 16:59')");
            db.ExecuteNonQuery(
                @"insert into TimeFrame (Id, Name, ""Start"", ""End"") values ((select gen_id(SQTIMEFRAME, 1) from RDB$DATABASE), 'Tarde', '1900-01-01 17:00', '1900-01-01 20:29')");
            // Noche ends at 05:59, earlier than its 20:30 start, so it spans midnight.
            db.ExecuteNonQuery(
                @"insert into TimeFrame (Id, Name, ""Start"", ""End"") values ((select gen_id(SQTIMEFRAME, 1) from RDB$DATABASE), 'Noche', '1900-01-01 20:30', '1900-01-01 05:59')");            
        }        
    }
}
