/*
 * Declares the print template delete response, typed on PrintTemplateInListDTO, with no members of
 * its own.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class DeletePrintTemplateResponse : DeleteResponse<PrintTemplateInListDTO>
{
}
