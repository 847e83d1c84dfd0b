/*
 * Prepares a copy of an existing sale center for editing. The stored one is loaded and mapped to
 * an edition DTO, and only that DTO is altered and returned. The copy becomes a stored sale center
 * only if it is later sent through the save request.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;



namespace CALVILIO.POS.Server.Handlers.SystemManagement.SaleCenters
{
    public class DuplicateSaleCenterHandler : AbstractMessageHandler<DuplicateSaleCenterRequest>
    {
        readonly ISaleCenterRepository repository;
        readonly IMapper<SaleCenter, Bus.SystemManagement.DTOs.SaleCenterForEditionDTO> mapper;

        public DuplicateSaleCenterHandler(ISaleCenterRepository repository, 
                                             IMapper<SaleCenter, SaleCenterForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public override Bus.Common.Messages.AbstractMessage Handle(DuplicateSaleCenterRequest message)
        {
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var saleCenter = repository.FindById(message.Id);
                var duplicated = mapper.Map(saleCenter);

                // SaveSaleCenterHandler treats id 0 as a new sale center, so saving this DTO
                // creates a record instead of overwriting the source.
                duplicated.Id = 0;
                // Both the name and the style text are marked, so the copy can be told apart from
                // its source.
                duplicated.Name = duplicated.Name.GetCopyOfText();
                duplicated.Style.Text = duplicated.Style.Text.MarkAsCopy();

              tx.Commit();

                return new DuplicateSaleCenterResponse
                {
                    Data = duplicated,
                };
            }
        }
    }
}
