/*
 * Backs up and restores the SQL Server database named by a connection string's initial catalog,
 * sending T-SQL through short-lived connections and quoting names by doubling closing brackets and
 * single quotes. A restore makes sure the target database exists, reads the backup's logical file
 * names and the target's physical file paths, and then restores over those paths from master. If
 * the restore fails, it tries to put the database back online. The version helpers build a
 * "product name_version" identifier and reject a backup whose recorded server major.minor is newer
 * than the current server's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.DB;
using Microsoft.Data.SqlClient;
using log4net;
using CALVILIO.POS.Infrastructure.DB.Impl;

namespace CALVILIO.POS.Infrastructure.Backup.Impl
{
    public class DBBackup : IDBBackup
    {
        private ILog log;

        public DBBackup(ILog log)
        {
            this.log = log;
        }

		public void Create(string connectionString, string backupFileName)
		{
			var agoraBuilder = new SqlConnectionStringBuilder(connectionString);
			// This runs inside the database being backed up, since sys.database_files and
			// SHRINKFILE act on the connection's current database. Simple recovery lets the log
			// shrink to 2 MB before the full backup, and INIT overwrites any backup sets already
			// in the file.
			Execute(
				connectionString,
				$@"
DECLARE @LOG_FILE VARCHAR(500);

SELECT @LOG_FILE = [NAME]
FROM SYS.DATABASE_FILES WHERE TYPE_DESC = 'LOG';

ALTER DATABASE [{EscapeIdentifier(agoraBuilder.InitialCatalog)}] SET RECOVERY SIMPLE;

DBCC SHRINKFILE(@LOG_FILE, 2);

BACKUP DATABASE [{EscapeIdentifier(agoraBuilder.InitialCatalog)}] 
	TO DISK = N'{EscapeLiteral(backupFileName)}'
	WITH NOFORMAT, INIT, NAME = N'{EscapeLiteral(agoraBuilder.InitialCatalog)} - FULL DATABASE BACKUP', SKIP");
        }

        /// <summary>
        /// Reads the compatibility level of the catalog's database and treats a level below 100 as
        /// SQL Server 2005.
        /// </summary>
        private bool IsSQLServer2005(SqlConnectionStringBuilder builder)
        {
            var db = new StandardDBGateway(builder.ConnectionString);
            bool isSql2005 = false;
            db.Execute(db =>
            {
                var dbCompatibility = Convert.ToInt32(db.ExecuteScalar("SELECT compatibility_level FROM sys.databases WHERE name = '{0}'".F(EscapeLiteral(builder.InitialCatalog))));
                isSql2005 = dbCompatibility < 100;
            });
            return isSql2005;
        }

        /// <remarks>
        /// The backup may not have the same logical names for the database and log. We get the correct ones 
        /// from the backup file before restore the DB so that the restore goes flawlessly.
        /// </remarks>
        public void Restore(string connectionString, string backupFileName)
        {
            var agoraBuilder = new SqlConnectionStringBuilder(connectionString);
            var db = new StandardDBGateway(agoraBuilder.ConnectionString);

            // Creating the database when it is absent gives it physical data and log files, and
            // the restore then moves the backup's files onto those same paths.
            CreateDbIfNeeded(connectionString, agoraBuilder.InitialCatalog);

            DBFile logicalFiles = null;
            DBFile physicalNames = null;
            db.Execute(ctx =>
            {
                logicalFiles = GetLogicalFileNamesInBackup(ctx, backupFileName);
                physicalNames = GetPhysicalFileNamesInDB(ctx, agoraBuilder.InitialCatalog);
            });

			try
			{
				// Runs from master because the target is taken offline first. ROLLBACK IMMEDIATE
				// ends other connections' open transactions so the offline step and the REPLACE
				// restore can proceed.
				Execute(new SqlConnectionStringBuilder(connectionString) { InitialCatalog = "master" }.ConnectionString, $@"
ALTER DATABASE [{EscapeIdentifier(agoraBuilder.InitialCatalog)}] SET OFFLINE WITH ROLLBACK IMMEDIATE;
RESTORE DATABASE [{EscapeIdentifier(agoraBuilder.InitialCatalog)}] 
FROM DISK = N'{EscapeLiteral(backupFileName)}' 
WITH FILE = 1, 
MOVE '{EscapeLiteral(logicalFiles.Log)}' TO '{EscapeLiteral(physicalNames.Log)}',
MOVE '{EscapeLiteral(logicalFiles.Data)}' TO '{EscapeLiteral(physicalNames.Data)}',
REPLACE");
				// A restored database whose compatibility level is below 100 keeps its level; any
				// other is set to level 120.
				if (IsSQLServer2005(agoraBuilder))
				{
					return;
				}

				Execute(agoraBuilder.ConnectionString, $"ALTER DATABASE [{EscapeIdentifier(agoraBuilder.InitialCatalog)}] SET COMPATIBILITY_LEVEL = 120;");
			}
			catch (SqlException e)
			{
				// A failed step can leave the database offline, so it is brought back online
				// before the original exception is rethrown.
				this.log.Error("No se ha podido restaurar el backup", e);
				TrySetDatabaseOnline(agoraBuilder);
				throw;
			}
		}

		private void Execute(string connectionString, string query)
		{
			using (var cn = new SqlConnection(connectionString))
			{
				cn.Open();
				// 1800 seconds is 30 minutes, so long backups and restores are not cut off by the
				// default 30-second command timeout.
				using (var cmd = new SqlCommand(query, cn) { CommandTimeout = 1800 })
				{
					cmd.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Doubling ] lets the name sit inside [ ], and a null name stays null.
		/// </summary>
		private static string EscapeIdentifier(string value)
		{
			return value?.Replace("]", "]]");
		}

		/// <summary>
		/// Doubling ' lets the value sit inside a quoted T-SQL literal.
		/// </summary>
		private static string EscapeLiteral(string value)
		{
			return value?.Replace("'", "''");
		}

        /// <summary>
        /// Errors here are logged and swallowed so they don't replace the exception that triggered
        /// this recovery.
        /// </summary>
        private void TrySetDatabaseOnline(SqlConnectionStringBuilder agoraBuilder)
        {
            try
            {
                Execute(new SqlConnectionStringBuilder(agoraBuilder.ConnectionString) { InitialCatalog = "master" }.ConnectionString, $"alter database [{EscapeIdentifier(agoraBuilder.InitialCatalog)}] set online");
            }
            catch (Exception ex)
            {
                this.log.Error($"No se ha podido poner online la base de datos", ex);
            }
        }

		private void CreateDbIfNeeded(string connectionString, string dbName)
		{
			var setMaster = new SqlConnectionStringBuilder(connectionString) { InitialCatalog = "master" };
			Execute(
				setMaster.ConnectionString,
				"IF NOT EXISTS(select * from sys.databases where name=N'{0}') create database [{1}]".F(EscapeLiteral(dbName), EscapeIdentifier(dbName)));
		}

        /// <summary>
        /// Holds a data file name and a log file name, either logical or physical depending on
        /// which reader filled it.
        /// </summary>
        private class DBFile
        {
            public string Data;
            public string Log;
        }

        private class File
        {
            public string Name;
            public string Type;
        }
        /// <summary>
        /// In sys.master_files, type 0 is data and 1 is log. Single throws unless the database has
        /// exactly one file of each type.
        /// </summary>
        private DBFile GetPhysicalFileNamesInDB(IDBContext ctx, string dbName)
        {
            string query = $"SELECT physical_name, * FROM sys.master_files WHERE database_id = DB_ID(N'{EscapeLiteral(dbName)}')";
            List<File> files = new List<File>();
            ctx.ExecuteReader(query, reader => files.Add(new File { Name = Convert.ToString(reader["physical_name"]), Type = Convert.ToString(reader["type"]) }));
            return new DBFile { Data = files.Single(x => x.Type == "0").Name, Log = files.Single(x => x.Type == "1").Name };
        }
        /// <summary>
        /// RESTORE FILELISTONLY lists the first backup set's files, with Type D for data and L for
        /// log. Exactly one of each is required here too.
        /// </summary>
        private DBFile GetLogicalFileNamesInBackup(IDBContext ctx, string backupFile)
        {
            string query = string.Format("restore filelistonly from Disk = '{0}' with file = 1", EscapeLiteral(backupFile));
            List<File> files = new List<File>();
            ctx.ExecuteReader(query, reader => files.Add(new File { Name = Convert.ToString(reader["LogicalName"]), Type = Convert.ToString(reader["Type"]) }));
            return new DBFile { Data = files.Single(x => x.Type == "D").Name, Log = files.Single(x => x.Type == "L").Name };
        }

		/// <summary>
		/// ProductVersion is a dotted string such as "12.0.2000.8", parsed into a Version. A string
		/// that Version can't parse throws.
		/// </summary>
		public Version GetSQLServerProductVersion(string connectionString)
		{
			var builder = new SqlConnectionStringBuilder(connectionString);
			var db = new StandardDBGateway(builder.ConnectionString);
			var version = "";
			db.Execute(ctx =>
			{
				version = Convert.ToString(ctx.ExecuteScalar("select SERVERPROPERTY('ProductVersion')"));
			});
			return new Version(version);
		}

		/// <summary>
		/// Gives, for example, "SQL Server 2014_12.0.2000.8". None of the product names contain an
		/// underscore, so splitting on '_' recovers the version at index 1.
		/// </summary>
		public string GetDBServerIdentifier(string connectionString)
		{
			// Generate an identifier for the database, could be used in comparison later
			return string.Format("{0}_{1}", GetSqlServerProductName(connectionString), GetSQLServerProductVersion(connectionString));
		}

		private string GetSqlServerProductName(string connectionString)
		{
			var version = GetSQLServerProductVersion(connectionString);
			return GetSqlServerProductName(version);
		}

		/// <summary>
		/// Only major and minor are compared. An identifier with 12.0 on an 11.0 server throws an
		/// ArgumentException naming the required product, while 12.0 on a 12.0 or 13.0 server
		/// passes.
		/// </summary>
		public void AssertDBServerIsCompatible(string connectionString, string dbServerIdentifier)
		{
			var currentServerVersion = GetSQLServerProductVersion(connectionString);
			var requiredVersion = GetVersionFromDBServerIdentifier(dbServerIdentifier);
			if (new Version(requiredVersion.Major, requiredVersion.Minor) > new Version(currentServerVersion.Major, currentServerVersion.Minor))
			{
				throw new ArgumentException(Localize.Text(Res.Msg.MSG_INVALID_SQL_VERSION_BACKUP, GetSqlServerProductName(requiredVersion)));
			}
		}

		private Version GetVersionFromDBServerIdentifier(string dbServerIdentifier)
		{
			return new Version(dbServerIdentifier.Split('_')[1]);
		}

		/// <summary>
		/// A major.minor below 9.0 throws. Exact matches map to the listed names, and every other
		/// value, including unlisted minors, falls through to the last label.
		/// </summary>
		private string GetSqlServerProductName(Version version)
		{
			var shortVersion = new Version(version.Major, version.Minor);
			if (shortVersion < new Version(9, 0))
			{
				throw new ApplicationException("Ágora no soporta una base de datos anterior a SQL Server 2005.");
			}
			if (shortVersion == new Version(9, 0))
				return "SQL Server 2005";
			if (shortVersion == new Version(10, 0))
				return "SQL Server 2008";
			if (shortVersion == new Version(10, 5))
				return "SQL Server 2008 R2";
			if (shortVersion == new Version(11, 0))
				return "SQL Server 2012";
            if (shortVersion == new Version(12, 0))
                return "SQL Server 2014";
            return "SQL Server 2016 o posterior";
		}

        /// <summary>
        /// The extension for backup files, without the leading dot.
        /// </summary>
        public string FileExtension { get { return "bak"; } }
    }
}
