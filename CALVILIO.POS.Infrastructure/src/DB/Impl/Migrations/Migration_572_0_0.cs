/*
 * Sets each TicketBAIData fiscal year to its invoice's creation year. HasBeenApplied always
 * reports false, but rows that already match are skipped, so repeating the update changes nothing.
 */
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_572_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return false;
        }

        protected override void Up(IDBContext db)
        {
            db.ExecuteNonQuery(
                    "UPDATE tbai SET tbai.fiscalYear = year(i.CreationDate) FROM TicketBAIData tbai inner join Invoice i ON i.TicketBAIDataId = tbai.Id WHERE tbai.fiscalYear <> year(i.CreationDate)");
        }
    }
}
