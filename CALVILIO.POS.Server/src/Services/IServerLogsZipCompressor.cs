/*
 * Zips the logs for a product name into a byte array and reports progress text through the
 * callback.
 */
using System;

namespace CALVILIO.POS.Server.Services
{
	public interface IServerLogsZipCompressor
	{
		byte[] ZipLogsFor(string productName, Action<string> reportProcess);
	}
}
