/*
 * Reads a named table in a given order and hands an ITableReader to a callback.
 */
using System;

namespace CALVILIO.POS.Infrastructure.DB.FbConverter
{
    public interface IDBReader
    {
        void ReadTable(string name, string orderBy, Action<ITableReader> action);
    }
}
