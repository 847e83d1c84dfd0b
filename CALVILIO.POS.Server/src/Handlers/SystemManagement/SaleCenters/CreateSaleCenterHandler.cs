/*
 * Gives the client a starting form for a new sale center. A blank one is built in memory with an
 * empty name, a new price list and a new inactivity configuration, then mapped to the edition DTO.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SaleCenters
{
    public class CreateSaleCenterHandler : AbstractMessageHandler<CreateSaleCenterRequest>
    {
        readonly IMapper<SaleCenter, Bus.SystemManagement.DTOs.SaleCenterForEditionDTO> mapper;

        public CreateSaleCenterHandler(IMapper<SaleCenter, Bus.SystemManagement.DTOs.SaleCenterForEditionDTO> mapper)
        {
            this.mapper = mapper;
        }

        public override Bus.Common.Messages.AbstractMessage Handle(CreateSaleCenterRequest message)
        {
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                // Nothing here passes this instance to a repository; only its mapped values reach
                // the response.
                var saleCenter = new SaleCenter("", new PriceList(), new InactivityConfiguration());

                var res = mapper.Map(saleCenter);

                tx.Commit();

                return new CreateSaleCenterResponse
                {
                    Data = res
                };
            }
        }
    }
}
