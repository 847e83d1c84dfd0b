/*
 * Supplies the SQL Server pieces that DBGateway needs: a SqlConnection, a Serializable transaction
 * and a StandardDBContext over them.
 */
using Microsoft.Data.SqlClient;
using System.Data;

namespace CALVILIO.POS.Infrastructure.DB.Impl;

public class StandardDBGateway : DBGateway
{
	public StandardDBGateway(string connectionString) : base(connectionString) { }

	protected override IDbConnection CreateConnection(string connectionString)
	{		
		return new SqlConnection(connectionString);
	}

	protected override IDbTransaction BeginTransaction(IDbConnection connection)
	{		
		// Serializable keeps read range locks until commit, so rows a migration or version check
		// reads cannot change or appear before it commits.
		return connection.BeginTransaction(IsolationLevel.Serializable);
	}

	protected override IDBContext CreateDBContext(IDbConnection connection, IDbTransaction tx)
	{
		return new StandardDBContext((SqlConnection)connection, (SqlTransaction)tx);
	}
}
