/*
 * Drops the OfTicket column from Ticket. The migration counts as applied once that column no
 * longer exists. Up first reads the names of the foreign-key constraints on that column from
 * INFORMATION_SCHEMA and drops each one, because the column cannot be removed while a constraint
 * refers to it.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations {
	using global::System.Collections.Generic;
	using CALVILIO.Common.Extensions;

	public class Migration_17_0_0 : Migration {
		protected override bool HasBeenApplied(IDBContext db) {
			return !db.ExistsColumn("Ticket", "OfTicket");
		}

		protected override void Up(IDBContext db) {
			// Names are gathered into a list so that the constraints are dropped only after the
			// reader has finished.
			var constraints = new List<string>();
			db.ExecuteReader(@"
SELECT 
    KCU.CONSTRAINT_NAME
FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS AS RC 
INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS KCU
    ON KCU.CONSTRAINT_CATALOG = RC.CONSTRAINT_CATALOG  
    AND KCU.CONSTRAINT_SCHEMA = RC.CONSTRAINT_SCHEMA 
    AND KCU.CONSTRAINT_NAME = RC.CONSTRAINT_NAME
WHERE
    KCU.TABLE_NAME = 'Ticket' AND
    KCU.COLUMN_NAME = 'OfTicket'
", reader => {
				constraints.Add(reader[0].ToString());
			});

			constraints.Each(c => {
				db.DropConstraint("Ticket", c);
			});

			db.RemoveColumn("Ticket", "OfTicket");
		}
	}
}
