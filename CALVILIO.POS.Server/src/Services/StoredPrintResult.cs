/*
 * Immutable record of stored print output: an identifier, the raw bytes and a date, all set only
 * by the constructor.
 */
using System;

namespace CALVILIO.POS.Server.Services
{
	public class StoredPrintResult
	{
		public Guid Id { get; private set; }
		public byte[] Data { get; private set; }
		public DateTime Date { get; private set; }

		public StoredPrintResult(Guid id, byte[] data, DateTime date)
		{
			Id = id;
			Data = data;
			Date = date;
		}
	}
}
