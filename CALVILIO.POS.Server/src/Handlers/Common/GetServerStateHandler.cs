/*
 * Works as a health probe. Inside one transaction it counts users, companies and sale centres,
 * lists every POS id and stamps the current UTC time. Any exception is logged as a warning and
 * turned into IsAlive false plus the exception message instead of propagating, so the caller
 * always gets a GetServerStateResponse.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Mappers;
using log4net;
using CALVILIO.Stack.Persistence;
using CALVILIO.Common.System;
using CALVILIO.Common.Extensions;


namespace CALVILIO.POS.Server.Handlers.Common
{
    public class GetServerStateHandler : AbstractMessageHandler<GetServerStateRequest>
    {
        private readonly IUserRepository userRepository;
        private readonly IPosRepository posRepository;
        private readonly ICompanyRepository companyRepository;
        private readonly ISaleCenterRepository saleCenterRepository;
        private readonly ILog logger;

        public GetServerStateHandler(IUserRepository userRepository, IPosRepository posRepository, ICompanyRepository companyRepository, ISaleCenterRepository saleCenterRepository, ILog logger)
        {
            this.userRepository = userRepository;
            this.logger = logger;
            this.saleCenterRepository = saleCenterRepository;
            this.companyRepository = companyRepository;
            this.posRepository = posRepository;
        }

        public override AbstractMessage Handle(GetServerStateRequest message)
        {
            var state = new ServerStateDTO();

            try
            {
                // The reads run in a transaction on UnitOfWork.Current; disposing it after a
                // failure happens before the catch block runs.
                using (var tx = UnitOfWork.Current.BeginTransaction())
                {

                    state.UserCount = userRepository.FindAll().Count;
                    state.CompanyCount = companyRepository.FindAll().Count;
                    state.SaleCenterCount = saleCenterRepository.FindAll().Count;
                    state.PosIds = posRepository.FindAll().Select(p => p.Id).ToArray();
                    // SystemTime.Now is converted to UTC so the client compares it without a
                    // time-zone offset.
                    state.UTCTime = SystemTime.Now().ToUniversalTime();
                    tx.Commit();
                    // Set only after the commit succeeds, so a failed commit also reports the
                    // server as not alive.
                    state.IsAlive = true;
                }
            }
            catch (Exception ex)
            {
                // Fields assigned before the failure stay in the DTO. A response with IsAlive
                // false may still carry some counts, so clients should check IsAlive first.
                logger.Warn("No se ha podido atender una solicitud de estado", ex);
                state.IsAlive = false;
                state.ErrorMessage = ex.Message;
            }

            return new GetServerStateResponse { State = state };
        }
    }
}
