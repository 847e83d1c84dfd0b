/*
 * Response to ClearDefaultReportViewRequest. It adds no fields of its own.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage]
public class ClearDefaultReportViewResponse : AbstractMessage
{
}
