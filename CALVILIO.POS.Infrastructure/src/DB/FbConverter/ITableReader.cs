/*
 * Gives row-by-row access to a table: Read moves to the next row, and the indexer returns values
 * by column name. It also exposes the row count, table name and columns, and must be disposed.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace CALVILIO.POS.Infrastructure.DB.FbConverter
{
    public interface ITableReader : IDisposable
    {
        bool Read();
        int RecordCount { get; }
        string TableName { get; }
        IEnumerable<DataColumn> Columns { get; }
        object this[string column] { get; }
    }
}
