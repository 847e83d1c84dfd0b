/*
 * Marker attribute for classes, not inherited by subclasses, carrying no data.
 */
using System;

namespace CALVILIO.POS.Infrastructure.Security
{
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public class NotInLiteAttribute : Attribute
	{
	}
}
