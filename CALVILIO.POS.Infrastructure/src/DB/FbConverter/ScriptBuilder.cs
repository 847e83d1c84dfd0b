/*
 * Collects synchronisation steps through chained calls and wraps them in a Script. Steps run in
 * the order they were added.
 */
using System.Collections.Generic;
using CALVILIO.POS.Infrastructure.DB.FbConverter.Impl;

namespace CALVILIO.POS.Infrastructure.DB.FbConverter
{
	public class ScriptBuilder
	{
		private readonly IList<IStep> steps;
		private readonly IDBWriter writer;
		private readonly IDBReader reader;

		public ScriptBuilder(IDBReader reader, IDBWriter writer)
		{
			this.reader = reader;
			this.writer = writer;
			steps = new List<IStep>();
		}

		/// <summary>
		/// Each call creates a new strategy instance and returns the builder so that calls can be
		/// chained.
		/// </summary>
		public ScriptBuilder Sync<TStrategy>(string tableName, string orderBy) where TStrategy : ITableSynchronizer, new()
		{
			steps.Add(new SyncStep(reader, writer, tableName, orderBy, new TStrategy()));
			return this;
		}

		public Script Build()
		{
			// The script gets this same list, not a copy, so Sync calls made after Build also
			// change the built script.
			return new Script(steps);
		}
	}
}
