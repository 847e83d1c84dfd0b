/*
 * Moves stored licenses out of the database into the local license store, then drops the License
 * table. Every row is read and added before DeleteTable runs, so the table is removed only after
 * the read finishes. The migration counts as applied once the table no longer exists.
 */
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Licensing.Impl;
using CALVILIO.Common.System;
using CALVILIO.Common.System.Impl;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.System.Impl;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	internal class Migration_1_9_3 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return !db.ExistsTable("License");
		}

		protected override void Up(IDBContext db)
		{
			// The nested LicensingEnvironment and a new FileSystem are the store's dependencies.
			var licenseStore = new LocalLicenseStore(new LicensingEnvironment(), new FileSystem());

			db.ExecuteReader("select * from License", reader =>
			{
				// The as cast yields null when Details holds something other than a string,
				// including a database NULL.
				var details = reader["Details"] as string;
				licenseStore.Add(LicenseContent.CreateFromXml(details));
			});

			db.DeleteTable("License");
		}

		/// <summary>
		/// Answers SkipVersionCheck with true and passes ProductName, ApplicationVersion and
		/// ApplicationLocation through to a SystemEnvironment instance.
		/// </summary>
		private class LicensingEnvironment : ILicensingEnvironment
		{
			readonly ISystemEnvironment environment = new SystemEnvironment();
			public bool SkipVersionCheck
			{
				get { return true; }
			}

			public string ProductName
			{
				get { return environment.ProductName; }
			}

			public string ApplicationVersion
			{
				get { return environment.ApplicationVersion; }
			}

			public string ApplicationLocation
			{
				get { return environment.ApplicationLocation; }
			}
		}
	}
}
