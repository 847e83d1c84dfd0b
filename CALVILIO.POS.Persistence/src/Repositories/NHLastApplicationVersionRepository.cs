/*
 * Keeps one recorded application version in the LastApplicationVersion table through raw SQL on
 * the current unit-of-work session, and reads fall back to the running environment's version.
 */
namespace CALVILIO.POS.Persistence.Repositories
{
	using CALVILIO.POS.Infrastructure.System;
	using CALVILIO.Stack.Persistence;

	using INHibernateQuery = NHibernate.IQuery;

	public class NHLastApplicationVersionRepository : Domain.Repositories.ILastApplicationVersionRepository
	{
		private readonly ISystemEnvironment environment;

		public NHLastApplicationVersionRepository(ISystemEnvironment environment)
		{
			this.environment = environment;
		}

		public void SaveLastVersion(string lastVersion)
		{
			// Updates first and inserts only when no row changed, so one row is kept; null is
			// saved as an empty string.
			var sqlQuery = @"
				update LastApplicationVersion set LastVersion = :lastVersion
				if @@ROWCOUNT = 0
					insert into LastApplicationVersion values (:lastVersion)";

			((INHibernateQuery)UnitOfWork.CurrentSession.CreateSQLQuery(sqlQuery)).SetString("lastVersion", lastVersion ?? string.Empty).ExecuteUpdate();
		}

		public string GetLastVersion()
		{
			var sqlQuery = "select LastVersion from LastApplicationVersion";
			// With no row the result is null, so the environment version is returned; a saved
			// empty string is returned as is.
			return ((INHibernateQuery)UnitOfWork.CurrentSession.CreateSQLQuery(sqlQuery)).UniqueResult<string>() ?? environment.ApplicationVersion;
		}
	}
}
