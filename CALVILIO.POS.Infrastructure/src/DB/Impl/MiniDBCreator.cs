/*
 * Creates an empty Firebird database from the Hibernate settings' connection string and supplies a
 * MiniDBUpdater for later schema updates. It rejects settings that are not Firebird and logs the
 * connection string with the password masked. It then clears pooled Firebird connections and
 * creates the database, overwriting any existing one.
 */
using System;
using FirebirdSql.Data.FirebirdClient;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Configuration;
using log4net;

namespace CALVILIO.POS.Infrastructure.DB.Impl
{
	public class MiniDBCreator : DBCreator
	{
		public MiniDBCreator(ILog logger) :base(logger)
		{
		}

		public override void CreateEmptyDB(HibernateSettings hibernateSettings)
		{
			Check.Require(hibernateSettings.IsFirebird, "DBCreatorMini sólo puede crear bases de datos Firebird");
			
			var loggableConnectionString = new FbConnectionStringBuilder(hibernateSettings.ConnectionString);
			if (!String.IsNullOrEmpty(loggableConnectionString.Password))
				loggableConnectionString.Password = "***";
			Logger.InfoFormat("Creando base de datos firebird a partir de cadena de conexión: {0}", loggableConnectionString.ToString());
			
			// Pools are cleared first so that no pooled connection holds the database that is
			// about to be replaced.
			FbConnection.ClearAllPools();
			FbConnection.CreateDatabase(hibernateSettings.ConnectionString, true);
			Logger.InfoFormat("Base de datos creada");
		}

		protected override IDBUpdater CreateDBUpdater(String connectionString)
		{
			return new MiniDBUpdater(connectionString);
		}
	}
}
