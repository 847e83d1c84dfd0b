/*
 * Response that holds the outcome of a custom query in Result.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage]
public class ExecuteCustomQueryResponse : AbstractMessage
{
    public ExecuteCustomQueryResponse()
    {
        // Result starts as null, so a consumer must not assume a result object exists.
        Result = null;
    }

    public CustomQueryResultDTO Result { get; set; }
}
