/*
 * Collects the email accounts configured on a set of warehouses and maps them to list DTOs for the
 * response. Warehouses are loaded by id, and each one's account is taken.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Warehouse
{
    public class GetEmailAccountsByWarehousesHandler : AutoCommitMessageHandler<GetEmailAccountsByWarehousesRequest>
    {
        private readonly IWarehouseRepository repository;
        private readonly IMapper<EmailAccount, Bus.Mailing.DTOs.EmailAccountInListDTO> mapper;

        public GetEmailAccountsByWarehousesHandler(IWarehouseRepository repository, IMapper<EmailAccount, Bus.Mailing.DTOs.EmailAccountInListDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetEmailAccountsByWarehousesRequest request)
        {
            // EmailAccount.Null stands for a warehouse with no account and is filtered out.
            // Distinct then collapses equal accounts shared by several warehouses, so each account
            // is mapped and returned once.
            var accounts = repository.FindByIds(request.WarehouseIds)
                .Select(x => x.EmailAccount)
                .Where(x => !Equals(x, EmailAccount.Null))
                .Distinct()
                .Select(mapper.Map)
                .ToArray();

            return new GetEmailAccountsByWarehousesResponse { EmailAccounts = accounts };
        }
    }
}
