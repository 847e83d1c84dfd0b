namespace CALVILIO.POS.NativeBridge.Handlers.CardProcessor
{
	/// <summary>
	/// What the bridge answers as the type of a card operation that made no transaction; a
	/// completed one is answered with its CardTransactionType.
	/// </summary>
	public enum PinpadTransactionType
	{
		Unknown = -1
	}
}
