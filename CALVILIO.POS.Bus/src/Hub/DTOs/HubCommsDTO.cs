/*
 * Communication and update status of one workplace: check date and versions, pending data
 * generation date, download and upload status with dates and errors, and the workplace update
 * status with its pending and send dates.
 */
using CALVILIO.POS.Common.Hub;
using System;
namespace CALVILIO.POS.Bus.Hub.DTOs {
	public class HubCommsDTO {
		public HubCommsDTO() {
			WorkplaceId = 0;
			WorkplaceName = string.Empty;
			CheckDate = null;
			CheckVersion = string.Empty;
			HubVersion = string.Empty;
			// Every DateTime member here is nullable and starts null.
			PendingDataGenerationDate = null;
			// Transfer statuses start as Pending rather than Success, so a fresh record shows
			// nothing as confirmed.
			DownloadStatus = HubCommStatus.Pending;
			DownloadConfirmationDate = null;
			DownloadErrorMessage = string.Empty;
			UploadStatus = HubCommStatus.Pending;
			UploadDate = null;
			UploadErrorMessage = string.Empty;
			// Update status starts as Ok while both update dates stay null.
			UpdateStatus = WorkplaceUpdateStatus.Ok;
			UpdatePendingDate = null;
			UpdateSendDate = null;
		}
		public int WorkplaceId { get; set; }
		public string WorkplaceName { get; set; }
		public DateTime? CheckDate { get; set; }
		public HubCommStatus DownloadStatus { get; set; }
		public DateTime? DownloadConfirmationDate { get; set; }
		public string DownloadErrorMessage { get; set; }
		public HubCommStatus UploadStatus { get; set; }
		public DateTime? UploadDate { get; set; }
		public string UploadErrorMessage { get; set; }
		public string CheckVersion { get; set; }
		public string HubVersion { get; set; }
		public DateTime? PendingDataGenerationDate { get; set; }
		public WorkplaceUpdateStatus UpdateStatus { get; set; }
		public DateTime? UpdateSendDate { get; set; }
		public DateTime? UpdatePendingDate { get; set; }
	}
}
