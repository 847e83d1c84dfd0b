/*
 * Deletes the ReservationPayment table, dropping its two foreign keys, to PaymentMethod and
 * Reservation, before the table itself.
 */
using CALVILIO.POS.Infrastructure.NHUtils;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini
{
	partial class MiniMigration_16_0_0
	{
		class ReservationPaymentTableCleaner
		{
			public void RemoveUnusedTablesAndField(IDBContext db)
			{
				db.DropConstraint("ReservationPayment", "FK_ReservationPayment_MethodId_PaymentMethod".ToFirebirdForeignKey());
				db.DropConstraint("ReservationPayment", "FK_ReservationPayment_ReservationId_Reservation".ToFirebirdForeignKey());
				db.DeleteTable("ReservationPayment");
			}
		}
	}
}
