/*
 * Ensures PreparationCounter has a row, indexes the display preparation item and addin tables by
 * their parent ids, and drops a HubComms foreign key when present. The first new index marks the
 * migration as applied.
 */
using System;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_772_0_0 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsIndex("IDX_DisplayPreparationItem_DisplayPreparationId");
		}

		protected override void Up(IDBContext db)
		{
			AddPreparationCounterIfEmpty(db);
			AddIndicesToDisplayPreparation(db);
			RemoveHubCommsToHubForeignKey(db);
		}

		private void RemoveHubCommsToHubForeignKey(IDBContext db)
		{
			// Dropped only when present, so a database without this key is left as is.
			if (db.ExistsForeignKey("HubComms", "FK_HubComms_WorkplaceId_Workplace"))
			{
				db.DropConstraint("HubComms", "FK_HubComms_WorkplaceId_Workplace");
			}
		}

		private void AddIndicesToDisplayPreparation(IDBContext db)
		{
			db.CreateIndex("IDX_DisplayPreparationItem_DisplayPreparationId", "DisplayPreparationItem", "DisplayPreparationId");
			db.CreateIndex("IDX_DisplayPreparationItemAddin_DisplayPreparationItemId", "DisplayPreparationItemAddin", "DisplayPreparationItemId");
		}

		private void AddPreparationCounterIfEmpty(IDBContext db)
		{
			// Inserts a row only when the table is empty, so an existing counter keeps its values.
			// The inserted values follow the table's column order.
			if (!ExistsPreparationCounter(db))
			{
				db.ExecuteNonQuery("INSERT INTO PreparationCounter VALUES (1,0)");
			}
		}

		private bool ExistsPreparationCounter(IDBContext db)
		{
			// ExecuteScalar returns the count as an object, which Convert.ToInt32 turns into an
			// int for the comparison.
			return Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM PreparationCounter")) > 0;
		}
	}
}
