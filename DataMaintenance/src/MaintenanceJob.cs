/*
 * Runs a fixed SQL Server maintenance sequence against the database named in the loaded Hibernate
 * settings, or in dry-run mode prints that sequence as a script instead. Execute asks for
 * confirmation unless in dry run, then reads the table-to-index map through ExecuteReader on a
 * connection of its own. The Build methods turn that map and the settings into batches of
 * statements. ExecuteNonQuery sends each batch on one shared connection in a fixed order, and the
 * first failure stops the remaining steps and is logged. Table, index and database names pass
 * through the Escape helpers before they are formatted into SQL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using log4net;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;

namespace DataMaintenance
{
    public class MaintenanceJob
    {

        /// <summary>
        /// A CommandTimeout of zero lets SqlCommand wait without a limit, so long rebuilds or
        /// shrinks are not cut off.
        /// </summary>
        private const int COMMAND_TIMEOUT = 0;

        private readonly ILog logger;
        private readonly HibernateSettings settings;
        private readonly bool dryRun;

        public MaintenanceJob(ILog logger, bool dryRun)
        {
            this.logger = logger;
            this.dryRun = dryRun;
            // Settings are loaded once here, and every later use of ConnectionString and DBName
            // reads this instance.
            this.settings = new HibernateSettingsStore().Load();
        }
        
        public void Execute()
        {
            if (!dryRun)
            {
                LogInfo("Atención: Está a punto de ejecutar un plan de mantenimiento sobre la base de datos de Ágora.");
                LogInfo("¿Realmente desea continuar (s/N)?");
                string response = Console.ReadLine();
                // Only "s" or "S" proceeds; an empty line, end of input (null) or any other text
                // cancels.
                if (string.IsNullOrEmpty(response) || response.ToUpper() != "S")
                {
                    LogInfo("Operación cancelada");
                    return;
                }
            }


            try
            {
                LogInfo("Ejecutando plan de mantenimiento...");
                var timeStart = DateTime.Now;

                // The index list is read before the main connection opens. ExecuteReader has no
                // dry-run branch, so this query runs even in dry run, and a dry run still needs a
                // reachable database.
                var tablesWithIndexes = GetTablesWithIndexes();
                using (SqlConnection conn = new SqlConnection(this.settings.ConnectionString))
                {
                    conn.Open();

                    LogInfo("Comprobando integridad de la base de datos...");
                    // Steps run in sequence on the same open connection. If one throws, the catch
                    // logs it and the later steps are skipped, while the earlier ones stay
                    // applied.
                    ExecuteNonQuery(BuildCheckIntegrityCommand(), conn);


                    LogInfo("Reorganizando índices...");
                    ExecuteNonQuery(BuildReorganizeIndexesCommand(tablesWithIndexes), conn);

                    LogInfo("Reconstruyendo índices...");
                    ExecuteNonQuery(BuildRebuildIndexesCommand(tablesWithIndexes), conn);

                    LogInfo("Actualizando estadísticas...");
                    ExecuteNonQuery(BuildUpdateStatisticsCommand(tablesWithIndexes), conn);

                    LogInfo("Compactando base de datos...");
                    ExecuteNonQuery(BuildShrinkDbCommand(), conn);

                    LogInfo("Truncando log de transacciones...");
                    ExecuteNonQuery(BuildShrinkLogFileCommand(), conn);

                    LogInfo("Eliminando caché de planes de ejecución...");
                    ExecuteNonQuery("DBCC FREEPROCCACHE", conn);

                    var timeEnd = DateTime.Now;
                    var timeSpent = timeEnd.Subtract(timeStart);
                    LogInfo($"Plan finalizado con éxito en {timeSpent.TotalMinutes:F3} minutos");
                }
            }
            catch (Exception ex)
            {
                LogError($"No se pudo ejecutar el plan de mantenimiento.\r\n\r\nError:{ex.Message}", ex);
            }
        }

        /// <summary>
        /// Groups index names by table in query order: rows (Items, PK), (Orders, IX_A), (Orders,
        /// IX_B) give {Items:[PK], Orders:[IX_A, IX_B]}.
        /// </summary>
        public Dictionary<string, List<string>> GetTablesWithIndexes()
        {
            const string query = @"
select 
	T.name as TableName, 
	I.name as IndexName
from sys.tables as T inner join sys.indexes as I on T.[object_id] = I.[object_id] 
   inner join sys.index_columns as IC on IC.[object_id] = I.[object_id] and IC.[index_id] = I.[index_id] 
   inner join sys.all_columns as AC on IC.[object_id] = AC.[object_id] and IC.[column_id] = AC.[column_id] 
order by T.name, I.name";

            var tablesWithIndexes = new Dictionary<string, List<string>>();

            ExecuteReader(query, (reader) =>
            {
                var tableName = reader[0] as string;
                var indexName = reader[1] as string;

                if (!tablesWithIndexes.ContainsKey(tableName!))
                {
                    tablesWithIndexes.Add(tableName!, new List<string>());
                }

                tablesWithIndexes[tableName!].Add(indexName!);
            });

            return tablesWithIndexes;
        }

        private static string BuildReorganizeIndexesCommand(Dictionary<string, List<string>> tablesWithIndexes)
        {
            var pattern = "ALTER INDEX [{0}] ON [{1}] REORGANIZE WITH ( LOB_COMPACTION = ON )";
            return BuildCommandWithIndexes(pattern, tablesWithIndexes);
        }

        private static string BuildRebuildIndexesCommand(Dictionary<string, List<string>> tableWithIndexes)
        {
            var pattern = "ALTER INDEX [{0}] ON [{1}] REBUILD WITH ( PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON, SORT_IN_TEMPDB = OFF, ONLINE = OFF )"; ;
            return BuildCommandWithIndexes(pattern, tableWithIndexes);
        }

        private static string BuildUpdateStatisticsCommand(Dictionary<string, List<string>> tablesWithIndexes)
        {
            var command = new StringBuilder();
            foreach (var tableName in tablesWithIndexes.Keys)
            {
                // One statement per table, so a table with several indexes still gets a single
                // FULLSCAN update.
                command.AppendLine(string.Format("UPDATE STATISTICS [{0}] WITH FULLSCAN", EscapeIdentifier(tableName)));
            }
            return command.ToString();
        }

        private static string BuildCheckIntegrityCommand()
        {
            return "DBCC CHECKDB WITH NO_INFOMSGS";
        }

        private string BuildShrinkDbCommand()
        {
            // The name is escaped as a literal inside N'...', so a name a'b becomes N'a''b'.
            return string.Format("DBCC SHRINKDATABASE(N'{0}', 10, TRUNCATEONLY)", EscapeLiteral(settings.DBName));
        }

        private string BuildShrinkLogFileCommand()
        {
            var command = new StringBuilder();
            // The log file name is derived as DBName plus "_log": DBName "Shop" gives DBCC
            // SHRINKFILE([Shop_log], 1).
            var logFilePattern = string.Format("{0}_log", settings.DBName);
            command.AppendLine(string.Format("DBCC SHRINKFILE([{0}], 1)", EscapeIdentifier(logFilePattern)));
            return command.ToString();
        }

        private void ExecuteNonQuery(string sql, SqlConnection conn)
        {
            if (dryRun)
            {
                // In dry run the statement is printed with a following GO instead of being sent.
                // Together with the "--" prefixed log lines, the console output reads as a SQL
                // script.
                Console.Out.WriteLine("{0}\r\nGO\r\n", sql);
                return;
            }


            using (var cmd = new SqlCommand(sql, conn) { CommandTimeout = COMMAND_TIMEOUT })
            {
                cmd.ExecuteNonQuery();
            }
        }

        public void ExecuteReader(string sql, Action<IDataReader> action)
        {
            // Opens a connection separate from the one Execute holds and calls action once per row
            // while the reader is on that row. Action must copy out any values it needs, because
            // the reader is disposed when the loop ends.
            using (var conn = new SqlConnection(this.settings.ConnectionString))
            {
                conn.Open();

                using (var cmd = new SqlCommand(sql, conn))
                {
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            action(reader);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The pattern's {0} gets the index and {1} the table, one line per pair, so all statements
        /// of a step go out as one batch. An empty map yields an empty string.
        /// </summary>
        private static string BuildCommandWithIndexes(string pattern, Dictionary<string, List<string>> tableWithIndexes)
        {
            var command = new StringBuilder();
            foreach (var tableName in tableWithIndexes.Keys)
            {
                foreach (var index in tableWithIndexes[tableName])
                {
                    command.AppendLine(string.Format(pattern, EscapeIdentifier(index), EscapeIdentifier(tableName)));
                }
            }

            return command.ToString();
        }

        private static string EscapeIdentifier(string name)
        {
            // Doubles closing brackets so a name stays inside [...]: "a]b" becomes [a]]b]. Null
            // input returns null.
            return name?.Replace("]", "]]");
        }

        private static string EscapeLiteral(string value)
        {
            // Doubles single quotes so the value stays inside a string literal. Null input returns
            // null.
            return value?.Replace("'", "''");
        }

        private void LogInfo(string message)
        {
            logger.Warn(message);
            // In dry run, messages get a "--" prefix so they become SQL comments in the printed
            // script.
            Console.WriteLine("{0} {1}", dryRun ? "--" : "", message);
        }

        private void LogError(string message, Exception ex)
        {
            logger.Error(message, ex);
            Console.WriteLine("{0} {1}", dryRun ? "--" : "", message);
        }
    }
}
