/*
 * Closes the training session of the sender's point of sale, passing true as the second argument,
 * and returns an empty response. The point of sale is loaded by id and asserted to exist before
 * the session service is called.
 */
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Sales.Cashdrawer
{
    public class DeleteTrainingActivityHandler : AutoCommitMessageHandler<DeleteTrainingActivityRequest>
    {
        #region Constructor

        public DeleteTrainingActivityHandler(IPosRepository posRepository, ITrainingSessionService trainingSessionService)
        {
            this.posRepository = posRepository;
            this.trainingSessionService = trainingSessionService;
        }

        #endregion

        private readonly ITrainingSessionService trainingSessionService;
        private readonly IPosRepository posRepository;

        #region Overrides

        protected override AbstractMessage Process(DeleteTrainingActivityRequest request)
        {
            var pos = posRepository.FindById(request.Sender.PosId!.Value);

            // Guards against FindById returning null before pos reaches the session service. The
            // message includes the requested id.
            Check.Assert(pos != null, "El punto de venta con id {0} no existe".F(request.Sender.PosId!.Value));

            trainingSessionService.CloseSession(pos, true);

            return new IsThereTrainingActivityResponse();
        }

        #endregion
    }
}
