/*
 * A request naming a report by ReportId and Name, both empty strings by default. Unlike
 * RemoveReportViewRequest, it has a parameterless constructor.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class MarkAsDefaultReportViewRequest : AbstractMessage
    {
        public MarkAsDefaultReportViewRequest()
        {
            this.ReportId = string.Empty;
            this.Name = string.Empty;
        }

        public string ReportId { get; set; }
        public string Name { get; set; }
    }
}
