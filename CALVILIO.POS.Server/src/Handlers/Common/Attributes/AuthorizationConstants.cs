namespace CALVILIO.POS.Server.Handlers.Common.Attributes
{
	/// <summary>
	/// Permission areas named by AssertPermissionAttribute on the warehouse handlers.
	/// </summary>
	public static class AuthorizationConstants
	{
		public const string PURCHASE_ORDER = "PURCHASE_ORDER";
		public const string INCOMING_DELIVERY_NOTE = "INCOMING_DELIVERY_NOTE";
		public const string STOCKCHANGE_LAUD = "STOCKCHANGE_LAUD";
	}
}
