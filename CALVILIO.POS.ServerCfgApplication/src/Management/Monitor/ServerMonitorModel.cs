/*
 * Holds one server status snapshot, which the monitor presenter binds to its view on each refresh.
 */
namespace CALVILIO.POS.ServerCfgApplication.Management.Monitor
{
	public class ServerMonitorModel
	{
		/// <summary>
		/// A change from the previous snapshot triggers a logged running/stopped transition.
		/// </summary>
		public bool ServerIsRunning { get; set; }

		public string ServerState { get; set; }

		public string BackupState { get; set; }

		public string ApplicationVersion { get; set; }
	}
}
