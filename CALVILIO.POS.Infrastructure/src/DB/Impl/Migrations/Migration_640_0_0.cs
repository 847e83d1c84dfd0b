/*
 * Fills POS configuration columns that are still null with fixed defaults and makes
 * UseFingerprintReader not null. Because every update touches only rows still null, a second run
 * changes no data, and HasBeenApplied always returns false.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_640_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return false;
        }

        protected override void Up(IDBContext db)
        {
            MoveUseFingerPrinterFromPCToPos(db);
            AddDefaultCustomerDisplayConfiguration(db);
            AddDefaultCashControlConfiguration(db);
            AddDefaultCardProcessorConfiguration(db);
        }

        private void AddDefaultCustomerDisplayConfiguration(IDBContext db)
        {
            // Only POS rows of type '3' whose DisplayType is still null get the default display
            // setup, so values already configured are kept.
            db.ExecuteNonQuery(@"
update Pos set DisplayType = 0, 
		ScreenImageId = '00000000-0000-0000-0000-000000000000', 
		ScreenShowLineNotes = 0, 
		DisplayPortName = 'COM1', 
		DisplayPortBaudRate = 9600, 
		DisplayPortDataBits = 8, 
		DisplayPortParity = 0,
		DisplayPortHandshake = 0,
		DisplayPortStopBits = 1
where [Type] = '3' and DisplayType is null");
        }

        private void AddDefaultCashControlConfiguration(IDBContext db)
        {
            db.ExecuteNonQuery(@"
update Pos set UseCashControl = 0, 
		UseCashControlBlindOpening = 0
where [Type] = '3' and UseCashControl is null");
        }

        private void AddDefaultCardProcessorConfiguration(IDBContext db)
        {
            // Unlike the other defaults, this applies to every POS type except '0'.
            db.ExecuteNonQuery(@"
update Pos set UseCardProcessor = 0
where [Type] <> '0' and UseCardProcessor is null");
        }

        private void MoveUseFingerPrinterFromPCToPos(IDBContext db)
        {
            // The nulls are filled first, because the column cannot be made not null while rows
            // still hold null.
            db.ExecuteNonQuery(@"update Pos set UseFingerprintReader = 0 where UseFingerprintReader is null");
            db.AlterColumnType("Pos", "UseFingerprintReader", "bit not null");
        }
    }
}
