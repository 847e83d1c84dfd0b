namespace CALVILIO.POS.Bus.Common.Messages {
	/// <summary>
	/// Marks a message that a hub client sends to the hub: the hub authorizes it without a user
	/// cookie and skips the client version check for it.
	/// </summary>
	public interface IHubClientToHubMessage {
	}
}
