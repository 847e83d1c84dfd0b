/*
 * Returns every VAT rate that is marked enabled, mapped to DTOs, inside a transaction it opens and
 * commits itself. Disabled rates are left out of the response.
 */
using System.Linq;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Handlers;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages; using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
    public class GetVatsHandler : AbstractMessageHandler<GetVatsRequest>
    {
        private readonly IVatRepository vatRepository;
        private readonly IMapper<Vat, VatDTO> mapper;

        public GetVatsHandler(IVatRepository vatRepository, IMapper<Vat, VatDTO> mapper) 
        {
            this.vatRepository = vatRepository;
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(GetVatsRequest message)
        {
            using (var t = UnitOfWork.Current.BeginTransaction())
            {
                // The Where and Select calls are deferred, so no mapping happens on this line.
                var vats = vatRepository.FindAll().Where(v => v.Enabled).Select(v => mapper.Map(v));

                var response = new GetVatsResponse();

                // ToArray runs the filter and the mapping here, while the transaction is still
                // open and before Commit and disposal. Without it, enumeration would happen after
                // the using block ends.
                response.Vats = vats.ToArray();

                t.Commit();
                return response;
            }
        }
    }
}
