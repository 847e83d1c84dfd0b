/*
 * Adds a balance report option to Pos and the Settings and SettingsValue tables. The migration
 * counts as applied once Pos.IncludeFamilySales exists.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_14_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("Pos", "IncludeFamilySales");
        }

        protected override void Up(IDBContext db)
        {
            AddIncludeFamilySalesInBalanceReportOption(db);
            AddSystemSettings(db);
        }

        private void AddIncludeFamilySalesInBalanceReportOption(IDBContext db)
        {
            db.AddNullColumn("Pos", "IncludeFamilySales", "bit");

            // The new option copies IncludeProductSales, so existing reports keep showing family
            // sales whenever they showed product sales.
            db.ExecuteNonQuery(
@"update Pos set IncludeFamilySales = IncludeProductSales");
        }

        private void AddSystemSettings(IDBContext db)
        {
            db.ExecuteNonQuery(
@"
create table Settings (
	Id INT not null,
	Name NVARCHAR(100) null,
	primary key (Id))");

            // The composite key allows each key once per settings row. The foreign key is added
            // after both tables exist.
            db.ExecuteNonQuery(
@"
create table SettingsValue (
	SettingsId INT not null,
    [Value] NVARCHAR(255) null,
    [Key] NVARCHAR(255) not null,
    primary key (SettingsId, [Key]))
");

            db.AddForeignKey("FK_SettingsValue_SettingsId_Settings", "SettingsValue", "SettingsId", "Settings");
        }
    }
}
