/*
 * Returns print previews for a ticket global id, with the pos passed as a Maybe.
 */
namespace CALVILIO.POS.Server.Services
{
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Domain.Printing;
    using CALVILIO.POS.Domain.Restaurant;
    using System;

    public interface IDocumentPreviewProvider
    {
        PrintPreview[] GetPreviews(Guid ticketGlobalId, Maybe<PosBase> pos);
    }
}
