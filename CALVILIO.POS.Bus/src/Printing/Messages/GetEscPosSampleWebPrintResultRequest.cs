/*
 * Request message that carries one ESC/POS template DTO, the same type the ESC/POS preview request
 * uses.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessageAttribute]
    public class GetEscPosSampleWebPrintResultRequest : AbstractMessage
    {
        public GetEscPosSampleWebPrintResultRequest()
        {
            // Starts as an empty template object, not null, so handlers can read it without a null
            // check unless it is reassigned.
            Template = new EscPosTemplateForEditionDTO();
        }
        public EscPosTemplateForEditionDTO Template { get; set; }
    }
}
