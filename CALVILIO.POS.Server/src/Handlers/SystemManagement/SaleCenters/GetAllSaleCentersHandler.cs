/*
 * Lists every sale center, each mapped to SaleCenterInListDTO instead of the edition DTO used by
 * the edit and save handlers.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SaleCenters
{
    public class GetAllSaleCentersHandler : AutoCommitMessageHandler<GetAllSaleCentersRequest>
    {
        readonly IMapper<SaleCenter, Bus.SystemManagement.DTOs.SaleCenterInListDTO> mapper;
        readonly ISaleCenterRepository repository;
        
        public GetAllSaleCentersHandler(ISaleCenterRepository repository, IMapper<SaleCenter, Bus.SystemManagement.DTOs.SaleCenterInListDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(GetAllSaleCentersRequest request)
        {
            // ToArray runs the query and the mapping here, inside Process, so the response carries
            // materialized DTOs rather than a deferred query over the repository.
            return new GetAllSaleCentersResponse
            {
                All = repository.FindAll().Select(x => mapper.Map(x)).ToArray()
            };
        }
    }
}
