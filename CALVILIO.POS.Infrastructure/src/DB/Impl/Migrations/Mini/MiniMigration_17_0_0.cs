/*
 * Removes the OfTicket column from Ticket, first dropping every foreign key built on it. The
 * migration counts as applied once that column no longer exists.
 */
using System.Collections.Generic;
using System.Data;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini
{
    public class MiniMigration_17_0_0 : MiniMigration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return !db.ExistsColumn("Ticket", "OfTicket");
        }

        protected override void Up(IDBContext db)
        {
            // Collects constraint names from the Firebird system tables. These come both from
            // index segments and from check-constraint triggers, filtered to foreign keys on
            // Ticket.OfTicket. The names are compared with lower on both sides, so the match does
            // not depend on how the identifiers are stored.
            var constraints = new List<string>();
            db.ExecuteReader(@"
SELECT RDB$CONSTRAINT_NAME
FROM (
    SELECT REL_CONS.RDB$CONSTRAINT_NAME, REL_CONS.RDB$CONSTRAINT_TYPE,
           REL_CONS.RDB$RELATION_NAME, ISEG.RDB$FIELD_NAME
    FROM RDB$RELATION_CONSTRAINTS REL_CONS
    INNER JOIN RDB$INDEX_SEGMENTS ISEG
        ON ISEG.RDB$INDEX_NAME = REL_CONS.RDB$INDEX_NAME
    UNION ALL
    SELECT REL_CONS.RDB$CONSTRAINT_NAME, REL_CONS.RDB$CONSTRAINT_TYPE,
           REL_CONS.RDB$RELATION_NAME, CH_CONS.RDB$TRIGGER_NAME
    FROM RDB$RELATION_CONSTRAINTS REL_CONS
    INNER JOIN RDB$CHECK_CONSTRAINTS CH_CONS
        ON CH_CONS.RDB$CONSTRAINT_NAME = REL_CONS.RDB$CONSTRAINT_NAME
) a

WHERE lower(a.RDB$FIELD_NAME) = lower('OfTicket') and
      lower(a.RDB$CONSTRAINT_TYPE) = lower('foreign key') and
      lower(a.RDB$RELATION_NAME) =lower('Ticket')
", (IDataReader reader) => constraints.Add(reader[0].ToString()));
            // The constraints are dropped before the column because they depend on it. If none
            // were found, only the column removal runs.
            constraints.Each(c => db.DropConstraint("Ticket", c));
            db.RemoveColumn("Ticket", "OfTicket");
        }

    }
}
