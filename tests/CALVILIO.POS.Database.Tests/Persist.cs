using System;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Database.Tests
{
    /// <summary>Runs work in a unit of work of its own, committed, as the server's handlers do.</summary>
    internal static class Persist
    {
        public static T InUnitOfWork<T>(Func<T> work)
        {
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var result = work();
                tx.Commit();
                return result;
            }
        }
    }
}
