/*
 * Builds a BackupInfo for an existing backup file. The name, full path and size come from the file
 * system, and the date is read from the file name. The name must start with "auto_" and carry a
 * yyMMdd date after the first underscore, otherwise an ArgumentException is thrown.
 */
namespace CALVILIO.POS.Infrastructure.Backup {
	using global::System.IO;
	using CALVILIO.POS.Common.Localization;
	using System;
	using global::System.Globalization;

	public class BackupInfoParser {
		public BackupInfo Parse(string file) {
			if(!File.Exists(file))
				throw new ArgumentException(Localize.Text(Res.Msg.MSG_BACKUP_FILE_DOESNT_EXIST, file));

			var fileInfo = new FileInfo(file);

			return new BackupInfo(
				Path.GetFileNameWithoutExtension(fileInfo.Name),
				fileInfo.FullName,
				fileInfo.Length,
				GetDate(fileInfo.Name));
		}

		private static DateTime GetDate(string fileName) {
			try {
				if(!fileName.StartsWith("auto_"))
					throw new ArgumentException(Localize.Text(Res.Msg.MSG_EXPECTED_BACKUP_FILE_FORMAT));

				// The extension is stripped before splitting, so the date segment holds no ".gbk".
				// The "auto_" check guarantees that index 1 exists. A name such as "auto_.gbk"
				// yields an empty segment, which ParseExact rejects with a FormatException.
				var dateString = Path.GetFileNameWithoutExtension(fileName).Split('_')[1];
				return DateTime.ParseExact(dateString, "yyMMdd", CultureInfo.InvariantCulture);
			}
			catch(FormatException ex) {
				throw new ArgumentException(Localize.Text(Res.Msg.MSG_EXPECTED_BACKUP_FILE_FORMAT), ex);
			}
			catch(ArgumentNullException ex) {
				throw new ArgumentException(Localize.Text(Res.Msg.MSG_EXPECTED_BACKUP_FILE_FORMAT), ex);
			}
		}
	}
}
