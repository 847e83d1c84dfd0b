/*
 * Adds a not-null bit column IncludeCompanyDataInInvoices to CustomTemplate with true as the
 * supplied value, and treats that column's existence as proof the migration already ran.
 */
using System;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_0_9_1 : Migration
	{
		protected override Boolean HasBeenApplied(IDBContext db)
		{
			return db.ExistsColumn("CustomTemplate", "IncludeCompanyDataInInvoices");
		}

		protected override void Up(IDBContext db)
		{
			AddTemplateParametersToCustomTemplateTable(db);
		}

		static void AddTemplateParametersToCustomTemplateTable(IDBContext db)
		{
			db.AddNotNullColumn("CustomTemplate", "IncludeCompanyDataInInvoices", "bit", true);
		}
	}
}
