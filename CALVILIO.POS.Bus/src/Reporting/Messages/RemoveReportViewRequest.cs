/*
 * A request naming a report by ReportId and Name. Its only constructor requires both values and
 * stores them unchanged, nulls included.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class RemoveReportViewRequest : AbstractMessage
    {
        public RemoveReportViewRequest(string reportId, string name)
        {
            this.ReportId = reportId;
            this.Name = name;
        }

        public string ReportId { get; set; }
        public string Name { get; set; }
    }
}
