/*
 * Tracks a workplace's data exchange with the hub, covering downloads of generated data, uploads,
 * and which machine the workplace is linked to. A download runs StorePendingData, then
 * RetrievePendingData when a client checks in, then DownloadSuccess or DownloadFailure carrying
 * the id of the payload received. Storing new data replaces the pending payload and its id, so
 * confirmations for older payloads are ignored. Uploads are recorded separately through
 * UploadSuccess or UploadFailure.
 */
using System;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Hub;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Hub
{
	public class HubComms : Entity<HubComms>
	{
		/// <summary>
		/// Holds the payload waiting for download. It is null when nothing is pending, and a
		/// matching success or failure confirmation clears it.
		/// </summary>
		private HubData pendingData;
		private HubData uploadedData;

		public virtual DateTime? CheckDate { get; protected set; }

		public virtual string CheckVersion { get; protected set; }

		public virtual string LinkedMachineId { get; protected set; }

		public virtual DateTime? PendingDataGenerationDate { get; protected set; }

		// Descarga
		
		public virtual HubCommStatus DownloadStatus { get; protected set; }

		public virtual DateTime? DownloadConfirmationDate { get; protected set; }

		public virtual string DownloadErrorMessage { get; protected set; }

		// Subida

		public virtual HubCommStatus UploadStatus { get; protected set; }

		public virtual DateTime? UploadDate { get; protected set; }

		public virtual string UploadErrorMessage { get; protected set; }

		public virtual Workplace Workplace { get; protected set; }

		/// <summary>
		/// Setting an empty Maybe stores null in the backing field.
		/// </summary>
		public virtual Maybe<HubData> UploadedData
		{
			get { return uploadedData.ToMaybe(); }
			protected set { uploadedData = value.GetValueOr(default(HubData)); }
		}

		protected HubComms()
		{
			pendingData = null;
			CheckDate = null;
			LinkedMachineId = string.Empty;
			DownloadStatus = HubCommStatus.Success;
			CheckVersion = string.Empty;
			DownloadErrorMessage = string.Empty;
			DownloadConfirmationDate = null;
			UploadDate = null;
			UploadStatus = HubCommStatus.Success;
			UploadErrorMessage = null;
		}

		public HubComms(Workplace workplace) : this()
		{
			Check.Require(workplace != null, "El local no puede ser nulo");
			Workplace = workplace;
		}

		public virtual void StorePendingData(string serverVersion, string xmlData)
		{
			// A fresh Guid on every store means a confirmation carrying an earlier id no longer
			// passes IsCurrentId.
			pendingData = new HubData(Guid.NewGuid().ToString(), serverVersion, xmlData);
			DownloadStatus = HubCommStatus.Pending;
			DownloadErrorMessage = string.Empty;
			PendingDataGenerationDate = SystemTime.NowTruncToSeconds();
		}

		public virtual Maybe<HubData> RetrievePendingData(string clientVersion)
		{
			// Every check-in is recorded with the client's version, even when nothing is pending
			// or the version is refused.
			CheckDate = SystemTime.NowTruncToSeconds();
			CheckVersion = clientVersion;

			if (pendingData == null)
			{
				return Maybe<HubData>.Empty;
			}

			// A version mismatch is allowed only if the workplace permits downloads from other
			// versions. Otherwise the error is recorded but the pending data is kept, so a client
			// with the matching version can still fetch it.
			if (pendingData.Version != clientVersion && !Workplace.AllowDownloadFromOtherVersion)
			{
				DownloadAbortedByServer(Localize.Text(Res.Msg.MSG_CANNOT_DOWNLOAD_DATA_FROM_INVALID_VERSION, clientVersion, pendingData.Version));
				return Maybe<HubData>.Empty;
			}

			DownloadStatus = HubCommStatus.Downloading;
			DownloadErrorMessage = string.Empty;

			return pendingData.ToMaybe();
		}

		public virtual void DownloadSuccess(string workplaceDataId)
		{
			if (!IsCurrentId(workplaceDataId))
			{
				return;
			}

			DownloadStatus = HubCommStatus.Success;
			DownloadConfirmationDate = SystemTime.NowTruncToSeconds();
			DownloadErrorMessage = string.Empty;
			pendingData = null;
		}

		public virtual void DownloadFailure(string workplaceDataId, string errorMessage)
		{
			if (!IsCurrentId(workplaceDataId))
			{
				return;
			}

			SetDownloadError(errorMessage);
			pendingData = null;
		}

		/// <summary>
		/// Unlike DownloadFailure, this leaves any pending data in place.
		/// </summary>
		public virtual void DownloadAbortedByServer(string errorMessage)
		{
			SetDownloadError(errorMessage);
		}

		private void SetDownloadError(string errorMessage)
		{
			DownloadStatus = HubCommStatus.Error;
			// Prefixes the message with the current day/month/year and hour:minute in square
			// brackets.
			DownloadErrorMessage = string.Format("[{0:dd/MM/yyyy HH:mm}] {1}", SystemTime.NowTruncToSeconds(), errorMessage);
		}

		public virtual void UploadSuccess(HubData data)
		{
			UploadDate = SystemTime.NowTruncToSeconds();
			UploadStatus = HubCommStatus.Success;
			UploadErrorMessage = string.Empty;
			UploadedData = data;
		}

		public virtual void UploadFailure(HubData data, string errorMessage)
		{
			UploadDate = SystemTime.NowTruncToSeconds();
			UploadStatus = HubCommStatus.Error;
			UploadErrorMessage = errorMessage;
			UploadedData = data;
		}

		public virtual bool TryLinkTo(string machineId)
		{
			// Links only when no machine is linked yet or the same machine asks again. A different
			// machine leaves the link unchanged and gets false until Unlink clears it.
			if (string.IsNullOrEmpty(LinkedMachineId) || LinkedMachineId == machineId)
			{
				LinkedMachineId = machineId;
			}
			return LinkedMachineId == machineId;
		}

		public virtual void Unlink()
		{
			LinkedMachineId = string.Empty;
		}

		private bool IsCurrentId(string workplaceDataId)
		{
			return pendingData != null && pendingData.Id == workplaceDataId;
		}

		public override string ToString()
		{
			return "Comunicaciones/{0}".F(Id);
		}
	}
}
