/*
 * Creates the LicensePack table with an identity Id and a required Details text, and skips this
 * when a License table exists.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations;

class Migration_0_9_2 : Migration
{
    protected override bool HasBeenApplied(IDBContext db)
    {
        return db.ExistsTable("License");
    }

    protected override void Up(IDBContext db)
    {
        db.ExecuteNonQuery(@"
				create table LicensePack (
					Id INT IDENTITY NOT NULL,
					Details NVARCHAR(MAX) not null,
					primary key (Id)
				)");
    }
}
