/*
 * Request to run the custom query identified by QueryGuid, with optional named parameters in
 * Params.
 */
using System.Collections.Generic;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage]
public class ExecuteCustomQueryRequest : AbstractMessage
{
	public ExecuteCustomQueryRequest()
	{
		QueryGuid = string.Empty;
		// Params starts as null rather than an empty dictionary, so readers must check it for
		// null.
		Params = null;
	}

	public string QueryGuid { get; set; }
	public IDictionary<string, object> Params { get; set; }
}
