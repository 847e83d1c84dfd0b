/*
 * Supplies the defaults a POS needs before opening a day. These are the business day of the
 * current system close-out of the POS's workplace, or null when there is none, and the POS's next
 * initial cash amount.
 */
using CALVILIO.POS.Bus.Sales.BusinessDay.DTOs;
using CALVILIO.POS.Bus.Sales.BusinessDay.Messages;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.Common.Messages;
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Licensing;
using CALVILIO.Common.System;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Security.DTOs;


namespace CALVILIO.POS.Server.Handlers.Sales.BusinessDay
{
    public class GetOpenDayParamsHandler : AutoCommitMessageHandler<GetOpenDayParamsRequest>
    {
        private readonly ISystemCloseOutRepository systemCloseOutRepository;
        private readonly IPosRepository posRepository;

        public GetOpenDayParamsHandler(ISystemCloseOutRepository systemCloseOutRepository, IPosRepository posRepository)
        {
            this.systemCloseOutRepository = systemCloseOutRepository;
            this.posRepository = posRepository;

        }

        protected override AbstractMessage Process(GetOpenDayParamsRequest request)
        {
            PosBase pos = posRepository.FindById(request.Sender.PosId.Value);
            // OpenBusinessDayHandler works out its actual system day the same way, from
            // GetCurrentBy and BusinessDay. A client can therefore send this value back as its
            // expected system business day.
            SystemCloseOut lastSystemCloseOut = systemCloseOutRepository.GetCurrentBy(pos.Workplace);

            Check.Ensure(pos != null, "No se puede intentar iniciar día con un Pos que está eliminado");

            return new GetOpenDayParamsResponse()
            {
                Params = new OpenDayParamsDTO()
                {
                    SystemBusinessDay = lastSystemCloseOut == null ? (DateTime?)null : lastSystemCloseOut.BusinessDay,
                    DefaultInitialAmount = pos.NextInitialAmount
                }
            };
        }

    }
}
