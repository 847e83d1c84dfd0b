using System;

namespace CALVILIO.POS.Infrastructure.Extensions
{
    /// <summary>
    /// Marks a member or type as not available, so that IsAvailable() is false for it.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public class NotAvailableAttribute : Attribute
    {
    }
}
