/*
 * Produces an editable copy of an existing supplier. The stored supplier is loaded by the
 * request's Id and mapped to the edition DTO, and then only the DTO is altered so that it reads as
 * a new record. The entity itself is left unchanged, and nothing is saved by this handler.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Suppliers
{
    public class DuplicateSupplierHandler : AutoCommitMessageHandler<DuplicateSupplierRequest>
       {
           private readonly ISupplierRepository repository;
           private readonly IMapper<Supplier, SupplierForEditionDTO> mapper;

           public DuplicateSupplierHandler(ISupplierRepository repository, IMapper<Supplier, SupplierForEditionDTO> mapper)
           {
               this.repository = repository;
               this.mapper = mapper;
           }

           protected override AbstractMessage Process(DuplicateSupplierRequest request)
           {
               Supplier supplier = repository.FindById(request.Id);

               var entityDTO = this.mapper.Map(supplier);
               // Id 0 detaches the DTO from the stored supplier it was mapped from.
               entityDTO.Id = 0;
               entityDTO.FiscalName = entityDTO.FiscalName.GetCopyOfText();

               return new DuplicateSupplierResponse { Data = entityDTO};
           }
       }
}
