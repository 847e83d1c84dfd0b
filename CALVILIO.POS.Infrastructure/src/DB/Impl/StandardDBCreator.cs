/*
 * Recreates an empty SQL Server database from scratch. It connects to master, drops the named
 * database if it exists, then creates it again, logging each step. The name is spliced into the
 * DDL as a bracket-quoted identifier. The updater it hands out reports nothing.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl
{
	using global::System;
	using global::System.Data.SqlClient;
	using Configuration;
	using CALVILIO.Common.DBC;
	using log4net;

	public class StandardDBCreator : DBCreator
	{
		public StandardDBCreator(ILog logger) : base(logger) { }

		public override void CreateEmptyDB(HibernateSettings hibernateSettings)
		{
			Check.Require(hibernateSettings.IsSqlServer, "StandardDBCreator sólo puede crear bases de datos Sql Server");
			// Clearing the pools closes idle pooled connections that would otherwise keep the
			// database in use and make the drop fail.
			SqlConnection.ClearAllPools();
			string connectionString = hibernateSettings.GetMasterDBConnectionString();
			SqlConnectionStringBuilder loggedConnectionString = new SqlConnectionStringBuilder(connectionString);
			// Only the logged copy loses the password; the real connection string still carries
			// it.
			loggedConnectionString.Remove("Password");
			Logger.Info(string.Format("Creando base de datos en master usando cadena de conexión: {0}", loggedConnectionString.ConnectionString));
			string dbname = hibernateSettings.DBName;
			using (SqlConnection sqlConnection = new SqlConnection(connectionString))
			{
				sqlConnection.Open();
				using (SqlCommand command = sqlConnection.CreateCommand())
				{
					{
						Logger.Info(string.Format("Eliminando base de datos {0}", dbname));
						command.CommandText = 
							string.Format(@"
					if exists (select name from master.dbo.sysdatabases where name = @dbName)
						drop database {0}", QuoteIdentifier(dbname));
						// The existence test binds the name as a parameter, while DROP DATABASE
						// needs the quoted identifier in the text.
						command.Parameters.AddWithValue("@dbName", dbname);
						command.ExecuteNonQuery();
					}
					{
						Logger.Info(string.Format("Creando base de datos {0}", dbname));
						// The create statement has no @dbName, so the parameter left from the drop
						// is removed before the command is reused.
						command.Parameters.Clear();
						command.CommandText = string.Format("create database {0}", QuoteIdentifier(dbname));
						command.ExecuteNonQuery();
					}
					Logger.Info(string.Format("Base de datos {0} creada", dbname));
				}
			}
		}

		/// <summary>
		/// Wraps the name in brackets and doubles each closing bracket, so "a]b" becomes "[a]]b]";
		/// null yields "[]".
		/// </summary>
		private static string QuoteIdentifier(string name)
		{
			return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
		}

		protected override IDBUpdater CreateDBUpdater(string connectionString)
		{
			return new StandardDBUpdater(connectionString, x => { });
		}
	}
}
