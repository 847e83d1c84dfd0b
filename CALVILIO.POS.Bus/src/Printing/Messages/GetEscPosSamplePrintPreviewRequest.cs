/*
 * Request message that carries one ESC/POS template DTO from the SystemManagement DTO namespace.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessageAttribute]
    public class GetEscPosSamplePrintPreviewRequest : AbstractMessage
    {
        public GetEscPosSamplePrintPreviewRequest()
        {
            // Starts as an empty template object, not null, so handlers can read it without a null
            // check unless it is reassigned.
            Template = new EscPosTemplateForEditionDTO();
        }
        public EscPosTemplateForEditionDTO Template { get; set; }
    }
}
