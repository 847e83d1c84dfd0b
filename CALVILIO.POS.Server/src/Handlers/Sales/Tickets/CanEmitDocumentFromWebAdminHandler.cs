/*
 * Decides whether documents of one type may be issued from the web admin across a set of points of
 * sale. Process returns at the first failing check, in this order: a trainee sender, an unknown
 * POS id, a workplace not allowed to create web admin documents, differing web series for the
 * document type, and differing SIF settings. HasDifferentSeries picks the series property that
 * matches the requested type and reports whether the workplaces disagree on it. CanEmit is true,
 * with an empty message, only when every check passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class CanEmitDocumentFromWebAdminHandler
        : AutoCommitMessageHandler<CanEmitDocumentFromWebAdminRequest>
    {
        private readonly IPosRepository posRepository;
        private readonly IUserRepository userRepository;

        public CanEmitDocumentFromWebAdminHandler(IPosRepository posRepository, IUserRepository userRepository)
        {
            this.posRepository = posRepository;
            this.userRepository = userRepository;
        }

        protected override AbstractMessage Process(CanEmitDocumentFromWebAdminRequest request)
        {
            if (this.userRepository.FindById(request.Sender.UserId.Value).IsTrainee)
            {
                return new CanEmitDocumentFromWebAdminResponse
                {
                    CanEmit = false,
                    Message = Localize.Text(Res.Msg.MSG_WEBADMIN_CANNOT_CREATE_TRAINING_DOCUMENTS)
                };
            }

            // The lookups keep the order of PosIds, so each index into poss matches the same index
            // in PosIds. Array.IndexOf therefore finds the first id whose lookup returned null,
            // and that id goes into the message.
            var poss = request.PosIds.Select(id => this.posRepository.FindById(id)).ToArray();
            if (poss.Any(x => x == null))
                return new CanEmitDocumentFromWebAdminResponse
                {
                    CanEmit = false,
                    Message = Localize.Text(Res.Msg.MSG_POS_BY_ID_NOT_FOUND,
                        request.PosIds[Array.IndexOf(poss, (PosBase) null)])
                };

            var workplaces = poss.Select(x => x.Workplace).ToArray();

            // The message names the first disallowed workplace, following the order of the POS
            // ids.
            if (workplaces.Any(x => !x.CanCreateDocumentsInWebAdmin))
                return new CanEmitDocumentFromWebAdminResponse
                {
                    CanEmit = false,
                    Message =
                        Localize.Text(Res.Msg.MSG_WORKPLACE_CANNOT_EMIT_DOCUMENT_FROM_WEB_ADMIN,
                            workplaces.First(x => !x.CanCreateDocumentsInWebAdmin).Name)
                };

            if (this.HasDifferentSeries(request.DocumentType, workplaces))
                return new CanEmitDocumentFromWebAdminResponse
                {
                    CanEmit = false,
                    Message = Localize.Text(Res.Msg.MSG_CANNOT_EMIT_DOCUMENT_FROM_WEB_ADMIN_WITH_DIFFERENT_SERIES,
                        request.DocumentType.GetDescription())
                };

            // The first POS sets the reference id, and a workplace without SIF settings counts as
            // id 0. POSes that all lack settings therefore agree. One with settings id 5 and one
            // without compare 5 against 0, and the request is refused.
            var sifSettingsId = poss.FirstOrDefault().Workplace.SifSettings.ToMaybe().Convert(s => s.Id).GetValueOr(0);

            if (poss.Any(p =>
                p.Workplace.SifSettings.ToMaybe().Convert(s => s.Id).GetValueOr(0) != sifSettingsId))
                return new CanEmitDocumentFromWebAdminResponse
                {
                    CanEmit = false,
                    Message = Localize.Text(Res.Msg.MSG_CANNOT_EMIT_DOCUMENT_FROM_WEB_ADMIN_WITH_DIFFERENT_SIF_SETTINGS)
                };

            return new CanEmitDocumentFromWebAdminResponse
            {
                CanEmit = true,
                Message = ""
            };
        }

        /// <summary>
        /// Compares the workplaces' web series for the given document type using default equality.
        /// More than one distinct value means the workplaces differ; a single workplace or
        /// identical series gives false. Any type other than the six handled throws
        /// ArgumentException with the type formatted into its text. Process does not catch it, so
        /// the exception reaches the caller.
        /// </summary>
        private bool HasDifferentSeries(DocumentType documentType, IEnumerable<Workplace> workplaces)
        {
            switch (documentType)
            {
                case DocumentType.DeliveryNote:
                    return workplaces.Select(x => x.WebDeliveryNoteSerie).Distinct().Count() > 1;
                case DocumentType.SalesOrder:
                    return workplaces.Select(x => x.WebSalesOrderSerie).Distinct().Count() > 1;
                case DocumentType.BasicInvoice:
                    return workplaces.Select(x => x.WebBasicInvoiceSerie).Distinct().Count() > 1;
                case DocumentType.BasicRefund:
                    return workplaces.Select(x => x.WebBasicRefundSerie).Distinct().Count() > 1;
                case DocumentType.StandardInvoice:
                    return workplaces.Select(x => x.WebStandardInvoiceSerie).Distinct().Count() > 1;
                case DocumentType.StandardRefund:
                    return workplaces.Select(x => x.WebStandardRefundSerie).Distinct().Count() > 1;
                default:
                    throw new ArgumentException("No se pueden generar documentos de tipo '{0}' desde la administración web"
                        .F(documentType));
            }
        }
    }
}
