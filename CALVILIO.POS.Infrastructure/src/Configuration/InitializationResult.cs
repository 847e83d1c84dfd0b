/*
 * Carries the outcome of an initialization and backup attempt as settable success flags, message
 * texts and the last backup date and error.
 */
using System;

namespace CALVILIO.POS.Infrastructure.Configuration
{
    public class InitializationResult
    {
        /// <summary>
        /// Starts as a failure with empty texts and DateTime.MinValue as the backup date.
        /// </summary>
        public InitializationResult()
        {
            InitizalizationSuccess = false;
            BackupSuccess = false;
            Message = string.Empty;
            Details = string.Empty;
            LastBackupError = string.Empty;
            LastBackupDate = DateTime.MinValue;
       }

        public bool InitizalizationSuccess { get; set; }

        public string Message { get; set; }

        public string Details { get; set; }

        public DateTime LastBackupDate { get; set; }

        public string LastBackupError { get; set;  }

        public bool BackupSuccess { get; set; }
    }
}
