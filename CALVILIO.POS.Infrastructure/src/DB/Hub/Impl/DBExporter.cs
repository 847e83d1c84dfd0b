/*
 * Builds a DataSet from a list of per-table queries, run in the order they were registered, and
 * can optionally translate it or serialize it to XML. Add and AddWithDeletionDate register
 * queries, and WithDataOnlyFrom limits which tables receive rows. Every other table gets its
 * schema only. Registration and the filter must be set before ExportToDataSet runs, because it
 * reads both when called.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.Data.SqlClient;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.Common.Extensions;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl
{
    public class DBExporter : IDBExporter
    {
        private readonly IDBTranslator dbTranslator;
        private readonly List<LoadTableCommand> commands;
        /// <summary>
        /// When null, every registered table loads data. Each WithDataOnlyFrom call replaces the
        /// whole list.
        /// </summary>
        private string[] loadDataOnlyFromThisTables;
        /// <summary>
        /// An empty code skips translation in ExportToDataSet.
        /// </summary>
        private readonly string languageCode;

        public DBExporter(IDBTranslator dbTranslator,string languageCode ="")
        {
            this.dbTranslator = dbTranslator;
            this.languageCode = languageCode;
            commands = new List<LoadTableCommand>();
        }

        public string[] GetRegisteredTables() => commands.Select(x => x.Table).ToArray();

        public string[] GetTablesToLoad() => loadDataOnlyFromThisTables;

        /// <summary>
        /// With no query, all columns of the table are selected; a supplied query is used exactly
        /// as given. Registering the same name twice makes DataSet.Tables.Add throw during export,
        /// which surfaces as a SyncException.
        /// </summary>
        public DBExporter Add( string tableName, string query = null )
        {
            string command = query ?? "select * from " + tableName.ToSqlName();

            commands.Add( new LoadTableCommand( tableName, command ) );

            return this;
        }

        /// <summary>
        /// Only rows whose DeletionDate is null are exported.
        /// </summary>
        public DBExporter AddWithDeletionDate( string tableName )
        {
            string command = "select * from " + tableName.ToSqlName() + " where DeletionDate is null";

            commands.Add( new LoadTableCommand( tableName, command ) );

            return this;
        }

        /// <summary>
        /// Calling this with no arguments gives an empty array, so every table is exported as
        /// schema only.
        /// </summary>
        public DBExporter WithDataOnlyFrom( params string[] tables )
        {
            loadDataOnlyFromThisTables = tables;
            return this;
        }

        public string ExportToXml()
        {
            return ExportToDataSet().ToXml( true );
        }

        public DataSet ExportToDataSet()
        {
            DataSet dataSet = new DataSet();

            foreach( LoadTableCommand command in commands )
            {
                AddTable( dataSet, command );
            }

            if (languageCode != "")
            {
                dbTranslator.ToLanguage(languageCode, dataSet);
            }

            return dataSet;
        }

        private void AddTable( DataSet dataSet, LoadTableCommand command )
        {
            try
            {
                using( var sqlCommand = new SqlCommand( command.Command ) )
                using( var adapter = new SqlDataAdapter( sqlCommand ) )
                {
                    // The timeout is 180 seconds, replacing SqlCommand's default of 30.
                    sqlCommand.CommandTimeout = 180;//sql command time out

                    // The command is created without a connection, so it depends on this
                    // enlistment in the current unit-of-work session before FillSchema or Fill can
                    // execute.
                    UnitOfWork.CurrentSession.Enlist( sqlCommand );

                    // The table is named after the registration name, not the query, so a custom
                    // query still lands under that name. FillSchema then adds the columns and keys
                    // reported by the source.
                    var dataTable = dataSet.Tables.Add( command.Table );

                    // Sólo se agrega el esquema
                    adapter.FillSchema( dataTable, SchemaType.Source );

                    // Y por último se llenan los datos
                    if( ShouldLoadData( command.Table ) )
                    {
                        adapter.Fill( dataTable );
                    }
                }
            }
            catch( Exception error )
            {
                // The message carries the failing query text alongside the table name. Any error
                // from adding the table, reading the schema or filling it ends up here.
                throw new SyncException( SyncErrorCode.HubExportError,
                    "Error al exportar tabla {0}: {1}\r\n\r\nConsulta:\r\n{2}".F( command.Table, error.Message, command.Command ),
                    error );
            }
        }

        private bool ShouldLoadData( string table )
        {
            // Array Contains uses ordinal string equality, so WithDataOnlyFrom("Items") leaves a
            // table registered as "items" with schema only.
            return loadDataOnlyFromThisTables == null || loadDataOnlyFromThisTables.Contains( table );
        }

        /// <summary>
        /// Pairs a DataSet table name with the SQL that fills it.
        /// </summary>
        private class LoadTableCommand
        {
            public readonly string Command;
            public readonly string Table;

            public LoadTableCommand( string table, string command )
            {
                Table = table;
                Command = command;
            }
        }
    }
}
