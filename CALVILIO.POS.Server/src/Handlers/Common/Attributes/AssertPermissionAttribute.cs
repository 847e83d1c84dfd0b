using System;

namespace CALVILIO.POS.Server.Handlers.Common.Attributes
{
	/// <summary>
	/// Names the permission area (one of AuthorizationConstants) that a handler's request belongs
	/// to.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = true)]
	public class AssertPermissionAttribute : Attribute
	{
		public AssertPermissionAttribute(string permission)
		{
			this.Permission = permission;
		}

		public string Permission { get; private set; }
	}
}
