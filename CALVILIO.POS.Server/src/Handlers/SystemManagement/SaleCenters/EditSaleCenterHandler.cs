/*
 * Loads one sale center by id and returns it mapped to the edition DTO for filling an edit form.
 * No transaction is opened and nothing is changed.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SaleCenters
{
    public class EditSaleCenterHandler : AbstractMessageHandler<EditSaleCenterRequest>
    {
        readonly ISaleCenterRepository repository;
        readonly IMapper<SaleCenter, Bus.SystemManagement.DTOs.SaleCenterForEditionDTO> mapper;

        public EditSaleCenterHandler(ISaleCenterRepository repository, IMapper<SaleCenter, Bus.SystemManagement.DTOs.SaleCenterForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public override Bus.Common.Messages.AbstractMessage Handle(EditSaleCenterRequest message)
        {
            var saleCenter = repository.FindById(message.Id);

            // The response holds the edition DTO, which has the same shape the save request
            // carries back in its Data.
            return new EditSaleCenterResponse
            {
                Data = mapper.Map(saleCenter),
            };
        }
    }
}
