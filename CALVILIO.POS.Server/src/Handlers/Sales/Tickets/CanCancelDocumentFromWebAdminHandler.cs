/*
 * Decides whether a web-admin user may cancel a delivery note or sales order that spans several
 * POS terminals, without changing anything. Process runs four checks in a fixed order and returns
 * at the first failure: the user is not a trainee, every requested POS exists, every POS workplace
 * allows web-admin documents, and all those workplaces share one series for the requested document
 * type. Each refusal carries a localized message naming the offending item. HasDifferentSeries
 * does the series comparison and accepts only the two supported document types.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using System;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class CanCancelDocumentFromWebAdminHandler : AutoCommitMessageHandler<CanCancelDocumentFromWebAdminRequest>
{
    private readonly IPosRepository posRepository;
    private readonly IUserRepository userRepository;

    public CanCancelDocumentFromWebAdminHandler(
        IPosRepository posRepository,
        IUserRepository userRepository)
    {
        this.posRepository = posRepository;
        this.userRepository = userRepository;
    }

    protected override Bus.Common.Messages.AbstractMessage Process(CanCancelDocumentFromWebAdminRequest request)
    {
        // Trainee users are refused before any POS is looked up, reusing the message about not
        // creating training documents.
        if (this.userRepository.FindById(request.Sender.UserId!.Value).IsTrainee)
        {
            return new CanCancelDocumentFromWebAdminResponse
            {
                CanCancel = false,
                Message = Localize.Text(Msg.MSG_WEBADMIN_CANNOT_CREATE_TRAINING_DOCUMENTS)
            };
        }

        // Results are kept in request order so a missing POS can be traced back to its id by
        // position.
        var poses = request.PosIds
            .Select(id => this.posRepository.FindById(id))
            .ToArray();

        if (poses.Any(x => x == null))
        {
            return new CanCancelDocumentFromWebAdminResponse
            {
                CanCancel = false,
                Message = Localize.Text(Msg.MSG_POS_BY_ID_NOT_FOUND, request.PosIds[Array.IndexOf(poses, null!)])
            };
        }

        var workplaces = poses.Select(x => x.Workplace).ToArray();

        // The first workplace without the web-admin flag is the one named in the message.
        if (workplaces.Any(x => !x.CanCreateDocumentsInWebAdmin))
        {
            return new CanCancelDocumentFromWebAdminResponse
            {
                CanCancel = false,
                Message = Localize.Text(Msg.MSG_WORKPLACE_CANNOT_CANCEL_DOCUMENT_FROM_WEB_ADMIN, workplaces.First(x => !x.CanCreateDocumentsInWebAdmin).Name)
            };
        }

        // With an empty PosIds list, every earlier check passes and the series comparison sees
        // zero values, so the result is CanCancel true, but only for the two supported types.
        if (HasDifferentSeries(request.DocumentType, workplaces))
        {
            return new CanCancelDocumentFromWebAdminResponse
            {
                CanCancel = false,
                Message = Localize.Text(Msg.MSG_CANNOT_CANCEL_DOCUMENT_FROM_WEB_ADMIN_WITH_DIFFERENT_SERIES, request.DocumentType.GetDescription())
            };
        }

        return new CanCancelDocumentFromWebAdminResponse
        {
            CanCancel = true,
            Message = ""
        };
    }

    private bool HasDifferentSeries(DocumentType documentType, System.Collections.Generic.IEnumerable<Domain.Restaurant.Workplace> workplaces)
    {
        // A mismatch means more than one distinct series value. Series A, A, B give 2 distinct
        // values, which is more than 1, so the answer is true. Any other document type throws
        // ArgumentException instead of returning.
        return documentType switch
        {
            DocumentType.DeliveryNote =>
                workplaces.Select(x => x.DeliveryNoteSerie).Distinct().Count() > 1,
            DocumentType.SalesOrder =>
                workplaces.Select(x => x.SalesOrderSerie).Distinct().Count() > 1,
            _ => throw new ArgumentException($"No se pueden cancelar documentos de tipo '{documentType}' desde la administración web"),
        };
    }
}
