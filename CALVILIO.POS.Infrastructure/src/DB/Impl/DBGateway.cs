/*
 * Runs a batch of commands on its own connection and transaction. Execute opens the connection
 * from the stored string, begins a transaction, builds a context through the subclass hooks, runs
 * the commands and commits; if the commands throw, Commit is skipped and both are disposed
 * uncommitted.
 */
using System.Data;

namespace CALVILIO.POS.Infrastructure.DB.Impl;

public abstract class DBGateway : IDBGateway
{
	private readonly string connectionString;

	protected abstract IDbTransaction BeginTransaction(IDbConnection connection);
	protected abstract IDBContext CreateDBContext(IDbConnection connection, IDbTransaction tx);

	protected abstract IDbConnection CreateConnection(string connectionString);
	
	protected DBGateway(string connectionString)
	{
		this.connectionString = connectionString;
	}
	
	public void Execute(Action<IDBContext> commands)
	{
		using var conn = CreateConnection(connectionString);
		conn.Open();
		using var tx = BeginTransaction(conn);
		var ctx = CreateDBContext(conn, tx);
		commands(ctx);
		tx.Commit();
	}

}
