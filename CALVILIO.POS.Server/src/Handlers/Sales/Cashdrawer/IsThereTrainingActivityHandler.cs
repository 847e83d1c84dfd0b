/*
 * Tells whether any training activity has taken place at the sender's point of sale during its
 * current business day. After asserting that the POS exists and has an open date, the handler asks
 * the training-session DAO about the interval from that open date to the present moment.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Cashdrawer
{
    using CALVILIO.Common.DBC;
    using CALVILIO.Common.Extensions;
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Domain.Services;
    using CALVILIO.POS.Server.Handlers.Common;

    public class IsThereTrainingActivityHandler
        : AutoCommitMessageHandler<IsThereTrainingActivityRequest>
    {
        private readonly IPosRepository posRepository;
        private readonly ITrainingSessionDAO dao;

        public IsThereTrainingActivityHandler(ITrainingSessionDAO dao,
            IPosRepository posRepository)
        {
            this.dao = dao;
            this.posRepository = posRepository;
        }

        protected override AbstractMessage Process(IsThereTrainingActivityRequest request)
        {
            // The open date is a precondition because the queried window starts there, so a POS
            // without a started day fails the second assertion.
            var pos = posRepository.FindById(request.Sender.PosId.Value);
            Check.Assert(pos != null, "El punto de venta con id {0} no existe".F(request.Sender.PosId.Value));
            Check.Assert(pos.OpenDate.HasValue, "El punto de venta con id {0} no tiene la jornada iniciada".F(request.Sender.PosId.Value));

            // The window ends at the current system time truncated to whole seconds, so
            // 10:15:42.870 becomes 10:15:42.
            return new IsThereTrainingActivityResponse()
            {
                IsThereTrainingActivity = this.dao.IsThereTrainingActivity(pos, pos.OpenDate.Value, CALVILIO.Common.System.SystemTime.NowTruncToSeconds()),
            };
        }
    }
}
