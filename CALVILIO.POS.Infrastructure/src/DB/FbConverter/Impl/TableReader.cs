/*
 * Wraps an open data reader for one table, pairing it with a caller-supplied table name and record
 * count and with a column list built once from the reader's schema. Read and the indexer go
 * straight to the wrapped reader, and disposing this object disposes that reader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.FbConverter.Impl
{
	public class TableReader : ITableReader
	{
		private readonly int recordCount;
		private readonly IDataReader actualReader;
		private readonly IEnumerable<DataColumn> columns;
		private readonly string tableName;

		public TableReader(string tableName, int recordCount, IDataReader actualReader)
		{
			this.recordCount = recordCount;
			this.actualReader = actualReader;
			this.tableName = tableName;

			// Each schema row becomes a detached DataColumn, in schema order. Only string columns
			// get a MaxLength, which is taken from ColumnSize. ToArray builds the list
			// immediately.
			this.columns = actualReader.GetSchemaTable().Rows.Cast<DataRow>().Select(x => 
			{
				DataColumn column = new DataColumn((string)x["ColumnName"], (Type)x["DataType"]);

				if(column.DataType == typeof(string))
				{
					column.MaxLength = (int)x["ColumnSize"];
				}

				return column;
			}).ToArray();
		}

		public IEnumerable<DataColumn> Columns
		{
			get { return columns; }
		}

		public int RecordCount
		{
			get { return recordCount; }
		}

		public string TableName
		{
			get { return tableName; }
		}

		public void Dispose()
		{
			actualReader.Dispose();
		}

		public object this[string columnName]
		{
			get { return actualReader[columnName]; }
		}

		public bool Read()
		{
			return actualReader.Read();
		}
	}
}
