/*
 * Changes the print mode of the POS that sent the request. It loads that POS, asks its basic
 * invoice options to change the mode, records an audit event naming the POS and the resulting
 * mode, and returns that mode.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Printing;

public class ChangePrintModeHandler(IPosRepository repository, IAuditEventDAO auditory)
    : AutoCommitMessageHandler<ChangePrintModeRequest>
{
    private readonly IPosRepository repository = repository;
    private readonly IAuditEventDAO auditory = auditory;

    /// <summary>
    /// The request's sender must carry a POS id; a null id makes .Value throw before anything
    /// changes. The audit text and the response both read WhenPrint after ChangePrintMode runs, so
    /// both report the new mode rather than the old one.
    /// </summary>
    protected override AbstractMessage Process(ChangePrintModeRequest request)
    {
        // cargo la tpv
        var pos = repository.FindById(request.Sender.PosId!.Value);

        // cambio el modo de impresión
        pos.BasicInvoiceOptions.ChangePrintMode();

        // registro auditoría del evento
        auditory.Register(Audit.Event(CALVILIO.POS.Bus.Security.DTOs.AuditEventType.Pos_ChangePrintMode, request)
            .Text(CALVILIO.POS.Common.Localization.Res.Msg.MSG_PRINT_MODE_CHANGED, Audit.String(pos),
                pos.BasicInvoiceOptions.WhenPrint.GetDescription()));

        return new ChangePrintModeResponse
        {
            WhenPrint = pos.BasicInvoiceOptions.WhenPrint
        };
    }
}
