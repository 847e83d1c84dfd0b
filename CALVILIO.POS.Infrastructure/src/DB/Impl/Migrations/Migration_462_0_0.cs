/*
 * Gives each appointment a unique GlobalId: the column is added, every row gets its own NEWID(),
 * and only then is the unique constraint created, so existing rows do not collide.
 */
using System;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_462_0_0 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsColumn("Appointment", "GlobalId");
		}

		protected override void Up(IDBContext db)
		{
			db.AddNotNullColumn("Appointment", "GlobalId", "uniqueidentifier", Guid.Empty);
			db.ExecuteNonQuery("update Appointment set GlobalId = NEWID()");
			db.ExecuteNonQuery("alter table Appointment add constraint UQ_Appointment_GlobalId UNIQUE(GlobalId)");
		}
	}
}
