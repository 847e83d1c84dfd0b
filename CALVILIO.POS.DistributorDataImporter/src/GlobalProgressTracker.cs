/*
 * Holds only the latest progress description: each call formats the message with its arguments and
 * overwrites the previous one, and the value is null until the first call.
 */
using JetBrains.Annotations;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.DistributorDataImporter
{
	public class GlobalProgressTracker
	{
		string progressInfo;

		public string GetLastProgressInfo() => progressInfo;

		[StringFormatMethod("message")]
		public void DescribeCurrentItemInProgress(string message, params object[] args)
		{
			progressInfo = message.F(args);
		}
	}
}
