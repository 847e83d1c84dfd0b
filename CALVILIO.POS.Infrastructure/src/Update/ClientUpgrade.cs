/*
 * Immutable description of an available upgrade: a version string and an absolute URL to the
 * updater. The constructor rejects null, a version that isn't one to four dot-separated numbers,
 * and a URL that isn't absolute. Instances compare by value, and IsVersionNewerThan compares
 * versions with System.Version.
 */
namespace CALVILIO.POS.Infrastructure.Update
{
	using global::System;
	using global::System.Text.RegularExpressions;
	using CALVILIO.Common.DBC;
	using CALVILIO.POS.Common.Localization;

	public class ClientUpgrade : IEquatable<ClientUpgrade>
	{
		private readonly string urlToDownloadUpdater;
		private readonly string version;

		public ClientUpgrade(string version, string urlToDownloadUpdater)
		{
			Check.Require(version != null, "Versión debe ser distinto de null");
			Check.Require(urlToDownloadUpdater != null, "Url debe ser distinto de null");
			AssertVersionIsValid(version);
			
			if (!Uri.IsWellFormedUriString(urlToDownloadUpdater, UriKind.Absolute))
				throw new ArgumentException(Localize.Text(Res.Msg.MSG_INVALID_URL_FORMAT), "urlToDownloadUpdater");
			
			this.version = version;
			this.urlToDownloadUpdater = urlToDownloadUpdater;
		}

		public string Version
		{
			get { return this.version; }
		}

		public string UrlToDownloadUpdater
		{
			get { return this.urlToDownloadUpdater; }
		}

		private static void AssertVersionIsValid(string version)
		{
			if (!Regex.IsMatch(version, @"^\d+(\.\d+){0,3}$"))
				throw new ArgumentException(Localize.Text(Res.Msg.MSG_INVALID_VERSION_FORMAT), "version");
		}

		public bool IsVersionNewerThan(string currentVersion)
		{
			AssertVersionIsValid(currentVersion);
			Version serverVersion = new Version(this.version);
			// Example: "2.1" is newer than "2.0.5"; a component missing on one side counts as
			// lower, so "1.2.0" is newer than "1.2".
			return serverVersion.CompareTo(new Version(currentVersion)) > 0;
		}

		#region IEquatable

		public bool Equals(ClientUpgrade clientUpgrade)
		{
			if (clientUpgrade == null)
				return false;

			return object.Equals(this.version, clientUpgrade.version)
				   && object.Equals(this.urlToDownloadUpdater, clientUpgrade.urlToDownloadUpdater);
		}

		public override bool Equals(object obj)
		{
			if (object.ReferenceEquals(this, obj))
				return true;

			return Equals(obj as ClientUpgrade);
		}

		public override int GetHashCode()
		{
			// Both fields are non-null by construction, so no null check is needed here.
			return this.version.GetHashCode() + 29 * this.urlToDownloadUpdater.GetHashCode();
		}

		#endregion
	}
}
