using System;

namespace CALVILIO.Stack.Persistence
{
    /// <summary>
    /// A transaction of the current unit of work. Disposing it without Commit rolls it back.
    /// </summary>
    public interface IGenericTransaction : IDisposable
    {
        void Commit();

        void Rollback();
    }
}
