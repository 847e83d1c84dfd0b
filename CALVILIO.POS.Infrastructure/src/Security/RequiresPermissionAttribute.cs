/*
 * Marks a class with the single Permission it requires; it can be applied only once per class, and
 * subclasses don't inherit it.
 */
namespace CALVILIO.POS.Infrastructure.Security
{
	using global::System;
	using Common.Security;

	[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
	public class RequiresPermissionAttribute : Attribute
	{
		private readonly Permission permission;
		public RequiresPermissionAttribute(Permission permission)
		{
			this.permission = permission;
		}

		public Permission Permission
		{
			get { return this.permission; }
		}
	}
}
