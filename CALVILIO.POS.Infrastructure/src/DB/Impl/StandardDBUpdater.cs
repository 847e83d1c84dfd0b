/*
 * Applies the Migration types to SQL Server through a StandardDBGateway, taking each migration's
 * version from its type name.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl
{
	using global::System;
	using Migrations;

	public class StandardDBUpdater : DBUpdater
	{
		public StandardDBUpdater(string connectionString) : this(connectionString, x => { })
		{
		}

		public StandardDBUpdater(string connectionString, Action<string> report)
			: base(typeof(Migration), new StandardDBGateway(connectionString), report)
		{
		}
		
		/// <summary>
		/// Migration_1_2_3 becomes "1.2.3"; a name that doesn't parse makes the Version constructor
		/// throw.
		/// </summary>
		protected override global::System.Version GetVersionFromMigration(Type migration)
		{
			return new Version(
				migration.Name
				.Replace("Migration_", "")
				.Replace("_", ".")
			);
		}

		protected override bool CanHandleDialect(string dialect)
		{
			return dialect.Contains("MsSql2005");
		}
	}
}
