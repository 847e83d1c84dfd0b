/*
 * A request that carries the delivery note rows and their summary itself rather than an id. Both
 * are non-null after construction.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class PrintDeliveryNotesReportRequest : AbstractMessage
    {
        public PrintDeliveryNotesReportRequest()
        {
            this.DeliveryNotes = new DeliveryNoteInListDTO[0];
            this.Summary = new DeliveryNotesSummaryDTO();
        }

        public DeliveryNoteInListDTO[] DeliveryNotes { get; set; }
        public DeliveryNotesSummaryDTO Summary { get; set; }
    }

}
