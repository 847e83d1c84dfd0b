/*
 * Widens Pos.Type to a non-null nvarchar(5) and adds TicketBAI tax regime columns to Workplace.
 * Existing workplaces get the General regime, and the surcharge category id stays null with no
 * foreign key.
 */
using System;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_571_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("Workplace", "TicketBAITaxRegime");
        }

        protected override void Up(IDBContext db)
        {
            AlterPosTypeColumnType(db);
            AddTicketBAISurchargeColumnsToWorkplace(db);
        }

        private void AddTicketBAISurchargeColumnsToWorkplace(IDBContext db)
        {
            db.AddNotNullColumn("Workplace", "TicketBAITaxRegime", "int", TicketBAITaxRegime.General);
            db.AddNullColumn("Workplace", "TicketBAISurchargeCategoryId", "int");
        }

        private void AlterPosTypeColumnType(IDBContext db)
        {
            // Any null Type would make this alter fail.
            db.AlterColumnType("Pos", "Type", "nvarchar(5) not null");
        }
    }
}
