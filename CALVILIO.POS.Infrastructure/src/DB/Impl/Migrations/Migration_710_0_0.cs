/*
 * Adds confirmation state to incoming delivery notes, a seat number to ticket lines and delivery
 * platform settings to User. It trims spaces from customer and delivery address fields across
 * customer and document tables. It also creates a table holding coordinates for each formatted
 * street. Up runs these steps once, in order.
 */
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Infrastructure.DB;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_710_0_0 : Migration
	{ 
		protected override bool HasBeenApplied(IDBContext db)
        {
            // Confirmed is the first column Up adds and marks the migration as applied.
            return db.ExistsColumn("IncomingDeliveryNote", "Confirmed");
        }

        protected override void Up(IDBContext db)
        {
			AddStatusToIncomingDeliveryNote(db);
			AddSeatNumberToTicketLine(db);
			AddUseDeliveryPlatformToUser(db);
			RemoveSpacesFromCustomerAddresses(db);
			AddAddressLocation(db);
        }

		/// <summary>
		/// AddressLocation has no foreign keys. The formatted street, up to 300 characters, is the
		/// key, so each distinct street string holds exactly one latitude and longitude pair.
		/// </summary>
		private void AddAddressLocation(IDBContext db)
		{
			db.ExecuteNonQuery(
@"
CREATE TABLE [AddressLocation](
	[FormattedStreet] [nvarchar](300) NOT NULL,
	[Latitude] [decimal](15, 10) NOT NULL,
	[Longitude] [decimal](15, 10) NOT NULL,
 CONSTRAINT [PK_AddressLocation] PRIMARY KEY CLUSTERED 
(
	[FormattedStreet] ASC
))");
		}

		private void RemoveSpacesFromCustomerAddresses(IDBContext db)
		{
			// Trims leading and trailing spaces from stored addresses in every table that copies
			// them; null values stay null.
			db.ExecuteNonQuery("update Customer set Street = LTRIM(RTRIM(Street)), ZipCode = LTRIM(RTRIM(ZipCode)), City = LTRIM(RTRIM(City)), Region = LTRIM(RTRIM(Region))");
			// Customer and CustomerDeliveryAddress are trimmed on every row; for example '  Main
			// St ' becomes 'Main St'.
			db.ExecuteNonQuery("update CustomerDeliveryAddress set Street = LTRIM(RTRIM(Street)), ZipCode = LTRIM(RTRIM(ZipCode)), City = LTRIM(RTRIM(City)), Region = LTRIM(RTRIM(Region))");
			// Ticket and Appointment rows are trimmed only when CustomerId is set. SalesOrder and
			// DeliveryNote update every row and also trim their delivery address columns.
			db.ExecuteNonQuery(
			@"
			update Ticket 
			set CustomerStreet = LTRIM(RTRIM(CustomerStreet)), CustomerZipCode = LTRIM(RTRIM(CustomerZipCode)), CustomerCity = LTRIM(RTRIM(CustomerCity)), CustomerRegion = LTRIM(RTRIM(CustomerRegion)) 
			where CustomerId is not null");
			db.ExecuteNonQuery(
			@"
			update SalesOrder 
			set CustomerStreet = LTRIM(RTRIM(CustomerStreet)), CustomerZipCode = LTRIM(RTRIM(CustomerZipCode)), CustomerCity = LTRIM(RTRIM(CustomerCity)), CustomerRegion = LTRIM(RTRIM(CustomerRegion)),
				DeliveryAddressStreet = LTRIM(RTRIM(DeliveryAddressStreet)), DeliveryAddressZipCode = LTRIM(RTRIM(DeliveryAddressZipCode)), DeliveryAddressCity = LTRIM(RTRIM(DeliveryAddressCity)), DeliveryAddressRegion = LTRIM(RTRIM(DeliveryAddressRegion))");
			db.ExecuteNonQuery(
			@"
			update DeliveryNote 
			set CustomerStreet = LTRIM(RTRIM(CustomerStreet)), CustomerZipCode = LTRIM(RTRIM(CustomerZipCode)), CustomerCity = LTRIM(RTRIM(CustomerCity)), CustomerRegion = LTRIM(RTRIM(CustomerRegion)),
				DeliveryAddressStreet = LTRIM(RTRIM(DeliveryAddressStreet)), DeliveryAddressZipCode = LTRIM(RTRIM(DeliveryAddressZipCode)), DeliveryAddressCity = LTRIM(RTRIM(DeliveryAddressCity)), DeliveryAddressRegion = LTRIM(RTRIM(DeliveryAddressRegion))");
			db.ExecuteNonQuery(
			@"
			update Appointment 
			set CustomerStreet = LTRIM(RTRIM(CustomerStreet)), CustomerZipCode = LTRIM(RTRIM(CustomerZipCode)), CustomerCity = LTRIM(RTRIM(CustomerCity)), CustomerRegion = LTRIM(RTRIM(CustomerRegion)) 
			where CustomerId is not null");
		}

		private void AddUseDeliveryPlatformToUser(IDBContext db)
		{
			// Existing users start with UseDeliveryPlatform false and empty assign and unassign
			// URLs.
			db.AddNotNullColumn("User", "UseDeliveryPlatform", "bit", false);
			db.AddNotNullColumn("User", "AssignOrderUrl", "nvarchar(250)", string.Empty);
			db.AddNotNullColumn("User", "UnassignOrderUrl", "nvarchar(250)", string.Empty);
		}

		private void AddSeatNumberToTicketLine(IDBContext db)
		{
			// The column is nullable, so existing ticket lines have no seat number.
			db.AddNullColumn("TicketLine", "SeatNumber", "int");
		}

		private void AddStatusToIncomingDeliveryNote(IDBContext db)
		{
			// Existing notes are treated as confirmed and start with status POSReceived.
			db.AddNotNullColumn("IncomingDeliveryNote", "Confirmed", "bit", true);
			// The enum value is stored as the int default on every existing note before the update
			// below overrides it for some rows.
			db.AddNotNullColumn("IncomingDeliveryNote", "Status", "int", IncomingDeliveryNoteStatus.Confirmed);
			// Notes already linked to a purchase invoice get Status 2 instead of the default.
			db.ExecuteNonQuery("update IncomingDeliveryNote set Status = 2 where PurchaseInvoiceId is not null");
		}
	}
}
