/*
 * Tracks a three-state server lifecycle (stopped, starting, started) through setters and queries,
 * and also holds a status message.
 */
namespace CALVILIO.POS.Server.Services
{
	public interface IServerState
    {
		void Stopped();
		void Starting();
		void Started();

		bool IsStopped();
		bool IsStarting();
		bool IsStarted();

		string GetMessage();
		void SetMessage(string message);
	}
}
