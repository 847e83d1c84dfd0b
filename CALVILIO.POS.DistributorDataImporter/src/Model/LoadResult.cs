/*
 * Pairs the rows and error messages from one load; both sequences are stored as given, not copied.
 */
using System.Collections.Generic;

namespace CALVILIO.POS.DistributorDataImporter.Model
{
	public class LoadResult
	{
		public LoadResult(IEnumerable<object> data, IEnumerable<string> errors)
		{
			Data = data;
			Errors = errors;
		}

		public IEnumerable<object> Data { get; private set; }

		public IEnumerable<string> Errors { get; private set; }
	}
}
