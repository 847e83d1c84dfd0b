/*
 * Adds a per-user bookmark table tied to User, then drops the ShowQrCode print template column and
 * three tables. HasBeenApplied looks for the AdminBookmark table, and Up creates that table before
 * it removes anything.
 */
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations;

public class Migration_80_0_0 : Migration
{
    protected override bool HasBeenApplied(IDBContext db)
    {
        return db.ExistsTable("AdminBookmark");
    }

    protected override void Up(IDBContext db)
    {
        CreateBookmark(db);
        RemoveZapperTables(db);
    }

    private void RemoveZapperTables(IDBContext db)
    {
        db.RemoveColumn("PrintTemplate", "ShowQrCode");
        db.DeleteTable("ZapperVoucher");
        db.DeleteTable("ZapperPayment");
        db.DeleteTable("ZapperOperation");
    }

    private void CreateBookmark(IDBContext db)
    {
        // The primary key on (UserId, Position) allows at most one bookmark per position for each
        // user.
        db.ExecuteNonQuery(
            @"
create table AdminBookmark(
	UserId int NOT NULL,
	Bookmark nvarchar(38) NOT NULL,
	Position int NOT NULL,
	primary key(UserId, Position)
)");
        db.AddForeignKey("FK_AdminBookmark_UserId_User", "AdminBookmark", "UserId", "User");
    }
}
