/*
 * Widens VerifactuData.QRUrl to nvarchar(2048) with raw SQL. HasBeenApplied always reports false,
 * so nothing checks the current width first.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations;

public class Migration_832_0_0 : Migration
{
	protected override bool HasBeenApplied(IDBContext db)
	{
		return false;
	}

	protected override void Up(IDBContext db)
	{
		IncremenentVerifacturQrUlrLength(db);
	}

	private void IncremenentVerifacturQrUlrLength(IDBContext db)
	{
		db.ExecuteNonQuery("ALTER TABLE VerifactuData ALTER COLUMN QRUrl nvarchar(2048)");
	}
}
