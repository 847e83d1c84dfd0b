/*
 * NHibernate session helpers for bulk save, delete and replicate, criteria listing, lock modes and
 * timeouts that respect the configured command timeout. They also cover SQL Server specifics such
 * as enlisting raw commands and bulk copying rows inside the session's transaction. Enlist,
 * GetUnderlyingTransaction and BulkCopy need an open NHibernate transaction on the session.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Xml;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using Microsoft.Data.SqlClient;
using NHibernate;
using NHibernate.Criterion;

namespace CALVILIO.POS.Infrastructure.NHUtils;

public static class NHExtensions
{
    public static void DeleteAll(this ISession session, params object[] entities)
    {
        foreach (object entity in entities)
        {
            session.Delete(entity);
        }
    }

    public static void DeleteAll(this ISession session, params string[] entities)
    {
        foreach (string entity in entities)
        {
            // Passes an HQL "from X" query, so every persisted instance of the named entity is
            // deleted.
            session.Delete("from " + entity);
        }
    }

    public static void ReplicateAll(this ISession session, params object[] entities)
    {
        foreach (object entity in entities)
        {
            // ReplicationMode.Exception makes replication throw when a row with the same
            // identifier already exists.
            session.Replicate(entity, ReplicationMode.Exception);
        }
    }

    public static void SaveAll(this ISession session, params object[] entities)
    {
        foreach (object entity in entities)
        {
            session.Save(entity);
        }
    }

    public static IList<T> List<T>(this ISession session) => session.CreateCriteria(typeof(T)).List<T>();

    public static void DeleteAllExcept<T>(this ISession session, IEnumerable<T> entitiesToKeep)
    {
        // Except compares with Equals and GetHashCode; ToList materializes the set before any
        // Delete runs.
        foreach (T item in session.List<T>().Except(entitiesToKeep).ToList())
        {
            session.Delete(item);
        }
    }

    public static void Enlist(this ISession session, SqlCommand command)
    {
        command.Connection = (SqlConnection)session.Connection;
        session.GetCurrentTransaction()!.Enlist(command);
    }

    public static IQueryOver<T, T> SetLockMode<T>(this IQueryOver<T, T> queryOver, LockMode mode)
    {
        queryOver.UnderlyingCriteria.SetLockMode(mode);
        return queryOver;
    }

    /// <summary>
    /// Read once, on first use, from the NHibernate configuration file; without a command_timeout
    /// property the value is 30.
    /// </summary>
    private static readonly Lazy<int> CONFIGURED_TIMEOUT = new Lazy<int>(() =>
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(HibernateSettingsStore.DefaultNHibernateConfigurationFile);

        XmlNamespaceManager nsManager = new XmlNamespaceManager(doc.NameTable);
        nsManager.AddNamespace("nh", "urn:nhibernate-configuration-2.2");

        XmlNode? timeoutNode = doc.SelectSingleNode(@"/nh:hibernate-configuration/nh:session-factory/nh:property[@name='command_timeout']", nsManager);
        return timeoutNode == null ? 30 : int.Parse(timeoutNode.InnerText);
    });

    /// <summary>
    /// The configured timeout is a floor: configured 30 with minTimeout 120 gives 120, while
    /// configured 300 with minTimeout 120 keeps 300.
    /// </summary>
    public static IQuery SetMinTimeout(this IQuery query, int minTimeout) => query.SetTimeout(Math.Max(CONFIGURED_TIMEOUT.Value, minTimeout));

    public static ICriteria SetMinTimeout(this ICriteria criteria, int minTimeout) => criteria.SetTimeout(Math.Max(CONFIGURED_TIMEOUT.Value, minTimeout));

    /// <summary>
    /// Only the rewritten string is carried over; parameters, timeouts and other settings must be
    /// applied to the returned SQL query.
    /// </summary>
    public static IQuery RewriteQuery(this IQuery query, ISession session, Func<string, string> queryStringRewriter) => session.CreateSQLQuery(queryStringRewriter(query.QueryString));

    public static IDbTransaction? GetUnderlyingTransaction(this ISession session)
    {
        // A throwaway command is enlisted only to read the ADO.NET transaction that NHibernate is
        // using.
        using (DbCommand dbCommand = session.Connection.CreateCommand())
        {
            session.GetCurrentTransaction()!.Enlist(dbCommand);
            return dbCommand.Transaction;
        }
    }

    public static void BulkCopy(this ISession session, DataRow[] rows, string targetTableName, string[]? columnsToCopy = null, int timeout = 5 * 60)
    {
        // An empty array does nothing, so rows[0] below is reached only when at least one row
        // exists.
        if (rows.Length == 0)
        {
            return;
        }

        SqlConnection connection = (SqlConnection)session.Connection;
        SqlTransaction? transaction = (SqlTransaction?)session.GetUnderlyingTransaction();
        using (SqlBulkCopy bulkCopy = new SqlBulkCopy(connection, SqlBulkCopyOptions.Default, transaction))
        {
            bulkCopy.BulkCopyTimeout = timeout;
            bulkCopy.DestinationTableName = targetTableName;
            bulkCopy.ColumnMappings.Clear();

            // Without an explicit list, every column of the first row's table is copied, each
            // mapped to a target column of the same name.
            columnsToCopy ??= rows[0].Table.Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToArray();
            foreach (string colName in columnsToCopy)
            {
                bulkCopy.ColumnMappings.Add(colName, colName);
            }

            bulkCopy.WriteToServer(rows);
        }
    }
}
