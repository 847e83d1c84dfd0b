/*
 * Builds a SQL Server database from nothing. CreateEmptyDB connects to master, drops any database
 * with the configured name and creates a fresh one. GenerateSchemaInExistingDB then exports the
 * NHibernate-mapped schema of the persistence assembly into that database and stamps its version.
 * CreateFrom runs these two steps in that order. NHibernate configurations are cached per
 * connection string for the life of the instance, and connection strings are logged only after
 * their password is masked.
 */
using System;
using System.Collections.Generic;
using log4net;
using Microsoft.Data.SqlClient;
using NHibernate.Tool.hbm2ddl;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Logging;

namespace CALVILIO.POS.Infrastructure.DB.Impl
{
	public class DBCreator : IDBCreator
	{
		#region implementation
		
		private readonly ILog logger = NullLog.Instance;
		/// <summary>
		/// Keyed by connection string, so repeated schema generation against the same database
		/// reuses one configuration instead of rebuilding its mappings.
		/// </summary>
		private readonly Dictionary<string, NHibernate.Cfg.Configuration> configurationCache = new Dictionary<string, NHibernate.Cfg.Configuration>();
		
		public DBCreator(ILog logger)
		{
			this.logger = logger;
		}
		
		public void CreateFrom(HibernateSettings hibernateSettings)
		{
			CreateEmptyDB(hibernateSettings);
			GenerateSchemaInExistingDB(hibernateSettings);
		}
		
		public void CreateEmptyDB(HibernateSettings hibernateSettings)
		{
			// Discards this process's pooled connections, including any that are still open to the
			// database about to be dropped.
			SqlConnection.ClearAllPools();
			string connString = hibernateSettings.GetMasterDBConnectionString();
			logger.Info("Creando base de datos en master usando cadena de conexión: {0}".F(HidePassword(connString)));
			string dbName = hibernateSettings.DBName;
			// DDL cannot take the database name as a parameter, so the name is bracket-quoted with
			// each ] doubled. For example, a]b becomes [a]b]], and null becomes [].
			string quotedDbName = "[" + (dbName ?? string.Empty).Replace("]", "]]") + "]";
			using (var conn = new SqlConnection(connString))
			{
				conn.Open();
				using (SqlCommand update = conn.CreateCommand())
				{
					logger.Info("Eliminando base de datos {0}".F(dbName));
					// The existence check uses a parameter. Setting single_user with rollback
					// immediate disconnects other sessions and rolls back their work, so the drop
					// is not blocked.
					update.CommandText = @"
					IF exists (select name from master.dbo.sysdatabases where name = @dbName) 
					BEGIN
						alter database {0} set single_user with rollback immediate;
						drop database {0};
					END".F(quotedDbName);
					update.Parameters.AddWithValue("@dbName", (object)dbName ?? DBNull.Value);
					update.ExecuteNonQuery();
					// The statements that follow embed the quoted name and take no parameters.
					update.Parameters.Clear();
					logger.Info("Creando base de datos {0}".F(dbName));
					update.CommandText = "create database {0}".F(quotedDbName);
					update.ExecuteNonQuery();
					update.CommandText = "alter database {0} set compatibility_level = 120".F(quotedDbName);
					update.ExecuteNonQuery();
					// Lets other sessions connect to the new database.
					update.CommandText = "alter database {0} set multi_user".F(quotedDbName);
					update.ExecuteNonQuery();
					logger.Info("Base de datos {0} creada".F(dbName));
				}
			}
		}
		
		public void GenerateSchemaInExistingDB(HibernateSettings hibernateSettings)
		{		
			string dbName = hibernateSettings.DBName;

			logger.Info("Cargando esquema en base de datos {0}...".F(dbName));
			logger.Info("Usando cadena de conexión {0}".F(HidePassword(hibernateSettings.ConnectionString)));

			if (!configurationCache.ContainsKey(hibernateSettings.ConnectionString))
			{
				configurationCache[hibernateSettings.ConnectionString] = new NHibernate.Cfg.Configuration()
					.SetProperty("connection.driver_class", hibernateSettings.DriverClass)
					.SetProperty("dialect", hibernateSettings.Dialect)
					.SetProperty("connection.connection_string", hibernateSettings.ConnectionString)
					.SetProperty("connection.provider", hibernateSettings.ConnectionProvider)
					.AddAssembly("CALVILIO.POS.Persistence");
			}

			var schema = new SchemaExport(configurationCache[hibernateSettings.ConnectionString]);
			// Create(false, true) executes the generated DDL against the database without echoing
			// the script to standard output.
			schema.SetDelimiter(Environment.NewLine + "GO" + Environment.NewLine);
			schema.Create(false, true);

			// Records the current schema version in the newly created schema. The progress
			// callback is ignored.
			new DBUpdater(new StandardDBGateway(hibernateSettings.ConnectionString), x => { }).SetVersionToEmptyDB();
			logger.Info("Esquema cargado en " + dbName);
		}

		/// <summary>
		/// Returns null or empty input unchanged and replaces a non-empty password with asterisks.
		/// Text that SqlConnectionStringBuilder cannot parse is replaced by a fixed message, so the
		/// raw string never reaches the log.
		/// </summary>
		private static string HidePassword(string connectionString)
		{
			if (string.IsNullOrEmpty(connectionString))
				return connectionString;

			try
			{
				var builder = new SqlConnectionStringBuilder(connectionString);
				if (!string.IsNullOrEmpty(builder.Password))
					builder.Password = "*****";
				return builder.ToString();
			}
			catch (Exception)
			{
				return "(cadena de conexión no válida)";
			}
		}
		
		#endregion
	}
}
