/*
 * Backs up and restores a Firebird database through the Firebird services API, writing each line
 * of service output to the log. Both operations first rewrite a relative database path as a path
 * under the application base directory. Restore clears all connection pools before it creates or
 * replaces the target database from the backup file.
 */
namespace CALVILIO.POS.Infrastructure.Backup.Impl {
	using FirebirdSql.Data.FirebirdClient;
	using FirebirdSql.Data.Services;
	using log4net;
	using global::System.IO;
	using System;

	public class MiniDBBackup : IDBBackup {
		private readonly ILog log;

		public MiniDBBackup() : this(LogManager.GetLogger(typeof(MiniDBBackup))) {
		}

		public MiniDBBackup(ILog log) {
			this.log = log;
		}

		public void Create(string connectionString, string backupFileName) {
			var copy = new FbBackup {
				ConnectionString = GetConnectionStringWithFullPath(connectionString),
				Verbose = true,
				Options = FbBackupFlags.IgnoreLimbo
			};
			copy.ServiceOutput += (x, y) => log.DebugFormat("Creando backup: {0}", y.Message);
			// A single backup file is used, and no size is given for it.
			copy.BackupFiles.Add(new FbBackupFile(backupFileName, null));
			copy.Execute();
		}

		private string GetConnectionStringWithFullPath(string connectionString) {
			var fbConnectionStringBuilder = new FbConnectionStringBuilder(connectionString);

			// For example, "Database=pos.fdb" becomes the base directory combined with "pos.fdb".
			// A rooted path is left as it is.
			if(!Path.IsPathRooted(fbConnectionStringBuilder.Database)) {
				fbConnectionStringBuilder.Database = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fbConnectionStringBuilder.Database);
			}

			return fbConnectionStringBuilder.ConnectionString;
		}

		public void Restore(string connectionString, string backupFileName) {
			// Pooled connections can keep the database file open, and an open file would block the
			// Replace below.
			FbConnection.ClearAllPools();
			var recovery = new FbRestore {
				ConnectionString = GetConnectionStringWithFullPath(connectionString),
				Verbose = true,
				Options = FbRestoreFlags.Create | FbRestoreFlags.Replace
			};
			recovery.ServiceOutput += (x, y) => log.InfoFormat("Recuperando backup: {0}", y.Message);
			recovery.BackupFiles.Add(new FbBackupFile(backupFileName, null));
			recovery.Execute();
		}

		/// <summary>
		/// The extension has no leading dot.
		/// </summary>
		public string FileExtension { get { return "gbk"; } }
	}
}
