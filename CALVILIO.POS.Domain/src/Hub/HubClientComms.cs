/*
 * Records the state of one workplace's exchanges with a hub: when the connection was last checked
 * and which hub version answered, the outcome of the latest download together with the XML it
 * returned, and the outcome of the latest upload. Each outcome method stamps the current time,
 * truncated to whole seconds. It then overwrites the status and error text of its own side only,
 * so download and upload results are tracked independently.
 */
using System;
using CALVILIO.Common;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Hub;
using CALVILIO.POS.Domain.Restaurant;
using DBC = CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Hub
{
	public class HubClientComms : Entity<HubClientComms>
	{
		/// <summary>
		/// Reachable only from this class and derived types; it sets the empty defaults, and both
		/// statuses start at the enum's default value.
		/// </summary>
		protected HubClientComms()
		{
			CheckDate = null;
			HubVersion = string.Empty;
			DownloadStatus = default(HubClientCommStatus);
			DownloadErrorMessage = string.Empty;
			DownloadConfirmationDate = null;
			UploadDate = null;
			UploadStatus = default(HubClientCommStatus);
			UploadErrorMessage = null;
			XmlCachedData = string.Empty;
		}

		/// <summary>
		/// Chains to the default constructor for the empty state, then requires a workplace, so a
		/// record created this way always belongs to one.
		/// </summary>
		public HubClientComms(Workplace workplace)
			: this()
		{
			DBC.Check.Require(workplace != null, "El local no puede ser nulo");

			this.Workplace = workplace;
		}

		public virtual DateTime? CheckDate { get; protected set; }

		public virtual string HubVersion { get; protected set; }

		public virtual HubClientCommStatus DownloadStatus { get; protected set; }

		public virtual DateTime? DownloadConfirmationDate { get; protected set; }

		public virtual string DownloadErrorMessage { get; protected set; }

		public virtual HubClientCommStatus UploadStatus { get; protected set; }

		public virtual DateTime? UploadDate { get; protected set; }

		public virtual string UploadErrorMessage { get; protected set; }

		public virtual Workplace Workplace { get; protected set; }

		public virtual string XmlCachedData { get; protected set; }

		public virtual void ClearCache()
		{
			XmlCachedData = string.Empty;
		}

		public virtual void ConnectionChecked(string hubVersion)
		{
			CheckDate = SystemTime.NowTruncToSeconds();
			HubVersion = hubVersion;
		}

		public virtual void DownloadSuccess(string xmlData)
		{
			XmlCachedData = xmlData;
			DownloadConfirmationDate = SystemTime.NowTruncToSeconds();
			DownloadStatus = HubClientCommStatus.Success;
			DownloadErrorMessage = string.Empty;
		}

		public virtual void DownloadFailure(string errorMessage)
		{
			// Leaves XmlCachedData as it was, so the XML of the last successful download stays
			// available until ClearCache empties it.
			DownloadConfirmationDate = SystemTime.NowTruncToSeconds();
			DownloadStatus = HubClientCommStatus.Error;
			DownloadErrorMessage = errorMessage;
		}

		public virtual void UploadSuccess()
		{
			UploadDate = SystemTime.NowTruncToSeconds();
			UploadStatus = HubClientCommStatus.Success;
			UploadErrorMessage = string.Empty;
		}

		public virtual void UploadFailure(string errorMessage)
		{
			UploadDate = SystemTime.NowTruncToSeconds();
			UploadStatus = HubClientCommStatus.Error;
			UploadErrorMessage = errorMessage;
		}

		public override string ToString()
		{
			return "Comunicaciones Cliente/{0}".F(Id);
		}
	}
}
