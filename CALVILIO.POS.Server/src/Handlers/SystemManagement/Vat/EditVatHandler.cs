/*
 * Loads every stored VAT entry, maps each one to a DTO, and returns them packed into the ten fixed
 * slots of a VatCollectionDTO for a client to edit. The read runs inside a unit-of-work
 * transaction, which is committed before the response is returned.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Accounting;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Vat
{
    public class EditVatHandler : AbstractMessageHandler<EditVatRequest>
    {
        private readonly IVatRepository repository;
        private readonly IMapper<global::CALVILIO.POS.Domain.Accounting.Vat, CALVILIO.POS.Bus.SystemManagement.DTOs.VatDTO> mapper;


        public EditVatHandler(IVatRepository repository, IMapper<global::CALVILIO.POS.Domain.Accounting.Vat, CALVILIO.POS.Bus.SystemManagement.DTOs.VatDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(EditVatRequest message)
        {
            using (var transaction = UnitOfWork.Current.BeginTransaction())
            {
                // Slots follow the order that FindAll returns, so Vat1 is the first stored VAT. At
                // least ten entries are needed or the indexing throws IndexOutOfRangeException,
                // and any entries past the tenth are left out of the response.
                var vatCollectionDTOs = repository.FindAll().Select(vat => mapper.Map(vat)).ToArray();
                var vatCollectionDTO = new VatCollectionDTO
                {
                    Vat1 = vatCollectionDTOs[0],
                    Vat2 = vatCollectionDTOs[1],
                    Vat3 = vatCollectionDTOs[2],
                    Vat4 = vatCollectionDTOs[3],
                    Vat5 = vatCollectionDTOs[4],
					Vat6 = vatCollectionDTOs[5],
                    Vat7 = vatCollectionDTOs[6],
                    Vat8 = vatCollectionDTOs[7],
					Vat9 = vatCollectionDTOs[8],
					Vat10 = vatCollectionDTOs[9]
                };
				transaction.Commit();				
				
				return new EditVatResponse { Data = vatCollectionDTO };
            }
        }
    }
}
