
/*
 * Adds a sold-by-weight flag to products and serial-port settings for a scale to Pos.
 * HasBeenApplied checks for the Product.IsSoldByWeight column, which the first step creates.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_2_2_6 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("Product", "IsSoldByWeight");
        }

        protected override void Up(IDBContext db)
        {
            AddIsSoldByWeightColumnToProduct(db);
            AddScaleConfigurationToPos(db);
        }

        private static void AddIsSoldByWeightColumnToProduct(IDBContext db)
        {
            db.AddNotNullColumn("Product", "IsSoldByWeight", "bit", false);
        }

        private static void AddScaleConfigurationToPos(IDBContext db)
        {
            db.AddNullColumn("Pos", "ScaleEnabled", "bit");
            db.AddNullColumn("Pos", "ScalePortName", "nvarchar(25)");
            db.AddNullColumn("Pos", "ScalePortBaudRate", "int");
            db.AddNullColumn("Pos", "ScalePortDataBits", "int");
            db.AddNullColumn("Pos", "ScalePortParity", "int");
            db.AddNullColumn("Pos", "ScalePortStopBits", "int");
            db.AddNullColumn("Pos", "ScalePortHandshake", "int");

            // Only Pos rows with type 0 get these defaults: scale off, an empty port name, 9600
            // baud, 8 data bits, parity 0, 1 stop bit and handshake 0. Rows of any other type keep
            // NULL in all seven columns.
            db.ExecuteNonQuery(
@"update pos 
									set ScaleEnabled = 0, 
									ScalePortName = '', 
									ScalePortBaudRate = 9600, 
									ScalePortDataBits = 8,
									ScalePortParity = 0,
									ScalePortStopBits = 1,
									ScalePortHandshake = 0
								where type = 0");
        }
    }
}
