/*
 * Communication status of one workplace's hub client: last check date and version, hub version,
 * download and upload status with their dates and error texts, download interval in seconds and
 * upload queue length.
 */
using CALVILIO.POS.Common.Hub;
using System;
namespace CALVILIO.POS.Bus.Hub.DTOs {
	public class HubClientCommsDTO {
		public HubClientCommsDTO() {
			WorkplaceId = 0;
			WorkplaceName = string.Empty;
			// Each DateTime member is nullable and starts null until an event date is assigned.
			CheckDate = null;
			// Both transfer statuses start as Success, unlike HubCommsDTO where they start as
			// Pending, so a default instance reads as healthy.
			DownloadStatus = HubClientCommStatus.Success;
			DownloadConfirmationDate = null;
			DownloadErrorMessage = string.Empty;
			UploadStatus = HubClientCommStatus.Success;
			UploadDate = null;
			UploadErrorMessage = string.Empty;
			CheckVersion = string.Empty;
			HubVersion = string.Empty;
			DownloadIntervalInSeconds = 0;
			UploadQueueLength = 0;
		}
		public int WorkplaceId { get; set; }
		public string WorkplaceName { get; set; }
		public DateTime? CheckDate { get; set; }
		public HubClientCommStatus DownloadStatus { get; set; }
		public DateTime? DownloadConfirmationDate { get; set; }
		public string DownloadErrorMessage { get; set; }
		public HubClientCommStatus UploadStatus { get; set; }
		public DateTime? UploadDate { get; set; }
		public string UploadErrorMessage { get; set; }
		public string CheckVersion { get; set; }
		public string HubVersion { get; set; }
		public int DownloadIntervalInSeconds { get; set; }
		public int UploadQueueLength { get; set; }
	}
}
