/*
 * Reports how much tip money the sender's point of sale still has pending extraction, read
 * directly from the POS entity's TipsPendingToExtract.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Cashdrawer
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;

    public class GetPendingTipToExtractHandler :
        AbstractMessageHandler<GetPendingTipToExtractRequest>
    {
        private readonly IPosRepository posRepository;

        public GetPendingTipToExtractHandler(IPosRepository posRepository)
        {
            this.posRepository = posRepository;
        }

        public override AbstractMessage Handle(GetPendingTipToExtractRequest message)
        {
            // Requires the sender to carry a PosId, since Nullable.Value throws otherwise; this
            // handler opens no transaction of its own.
            var pos = posRepository.FindById(message.Sender.PosId.Value);
            return new GetPendingTipToExtractResponse() {PendingTipToExtract = pos.TipsPendingToExtract};
        }
    }
}
