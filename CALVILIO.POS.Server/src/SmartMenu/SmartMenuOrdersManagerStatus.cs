/*
 * Tracks the state of the SmartMenu orders link: whether it is connected, when the last activity
 * happened, why a connection was rejected, and which payment settings were last sent. Connected
 * clears the rejection and the remembered settings and stamps the activity time. Disconnected
 * clears only the flag and the settings, so a reject reason survives until the next Connected.
 */
using CALVILIO.POS.Server.SmartMenu.Operations;
using Newtonsoft.Json;
using System;

namespace CALVILIO.POS.Server.SmartMenu
{
	public class SmartMenuOrdersManagerStatus
	{
		public static class RejectReasons
		{
			public const int NOT_REJECTED = 0;
			public const int INVALID_MACHINE_ID = 1;
			public const int INVALID_LICENSE = 1000;
		}

		public bool IsConnected { get; private set; }

		public DateTime LastActivity { get; private set; }

		/// <summary>
		/// Any nonzero reason code counts as rejected.
		/// </summary>
		public bool IsConnectionRejected { get { return RejectReason != RejectReasons.NOT_REJECTED; } }

		public int RejectReason { get; private set; }

		public GetSettingsOperation.ResponsePayload LastSentPaymentSettings { get; private set; }

		public SmartMenuOrdersManagerStatus()
		{
			IsConnected = false;
			LastActivity = DateTime.MinValue;
			RejectReason = RejectReasons.NOT_REJECTED;
			LastSentPaymentSettings = null;
		}

		public void Connected()
		{
			IsConnected = true;
			RejectReason = RejectReasons.NOT_REJECTED;
			LastSentPaymentSettings = null;
			LastActivity = CALVILIO.Common.System.SystemTime.Now();
		}

		public void SettingsSent(GetSettingsOperation.ResponsePayload lastSentPaymentSettings)
		{
			LastSentPaymentSettings = lastSentPaymentSettings;
		}

		public void ConnectionRejected(int reason)
		{
			RejectReason = reason;
		}

		public void Disconnected()
		{
			IsConnected = false;
			LastSentPaymentSettings = null;
		}

		public void RequestReceived()
		{
			LastActivity = CALVILIO.Common.System.SystemTime.Now();
		}

		public bool SettingsHasChanged(GetSettingsOperation.ResponsePayload newPaymentSettings)
		{
			// Compares the JSON text of both objects, so it reports false until SettingsSent has
			// recorded settings after the latest Connected or Disconnected.
			return LastSentPaymentSettings != null && ! JsonConvert.SerializeObject(newPaymentSettings).Equals(JsonConvert.SerializeObject(LastSentPaymentSettings));
		}
	}
}
