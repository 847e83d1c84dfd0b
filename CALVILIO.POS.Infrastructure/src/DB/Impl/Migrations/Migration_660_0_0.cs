/*
 * Adds button grid size columns to display profiles, gives some Pos rows a default scale
 * configuration, and creates a status table with one row per sale center. HasBeenApplied looks for
 * one of the DisplayProfile columns that Up adds.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_660_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("DisplayProfile", "SelectSaleLocationViewActionButtonRows");
        }

        protected override void Up(IDBContext db)
        {
            AddDefaultScaleConfigurationToWebPos(db);
            AddSelectSaleLocationViewActionButtonsToDisplayProfile(db);
            AddSuspendTableOrderTable(db);
        }

        private void AddSuspendTableOrderTable(IDBContext db)
        {
            // Keyed by SaleCenterId, so each sale center has at most one row holding its Enabled
            // flag and message.
            db.ExecuteNonQuery("create table TableOrderSaleCenterStatus(SaleCenterId int, [Enabled] bit, [Message] nvarchar(MAX) , primary key(SaleCenterId))");
        }

        private void AddDefaultScaleConfigurationToWebPos(IDBContext db)
        {
            // Only touches Pos rows with Type '3' and no ScaleEnabled value, so rows that are
            // already configured keep their settings.
            db.ExecuteNonQuery(@"
update Pos set ScaleEnabled = 0, 
		ScalePortName = 'COM1', 
		ScalePortBaudRate = 9600, 
		ScalePortDataBits = 8, 
		ScalePortParity = 0,
		ScalePortHandshake = 0,
		ScalePortStopBits = 1
where [Type] = '3' and ScaleEnabled is null");
        }

        private void AddSelectSaleLocationViewActionButtonsToDisplayProfile(IDBContext db)
        {
            db.AddNotNullColumn("DisplayProfile", "SelectSaleLocationViewActionButtonRows", "int", 0);
            db.AddNotNullColumn("DisplayProfile", "SelectSaleLocationViewActionButtonColumns", "int", 0);
        }
    }
}
