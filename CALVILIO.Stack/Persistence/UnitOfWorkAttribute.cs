using System;

namespace CALVILIO.Stack.Persistence
{
    /// <summary>
    /// Marks a method that works on UnitOfWork.CurrentSession, so it must be called inside a unit
    /// of work.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class UnitOfWorkAttribute : Attribute
    {
    }
}
