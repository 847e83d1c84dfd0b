/*
 * Returns every stored email account as a list DTO by mapping the repository's full set one by one
 * into the response's All array. There is no paging or filtering, so the response grows with the
 * number of accounts.
 */
using System.Linq;
using CALVILIO.POS.Bus.Mailing.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.Mailing
{
    /// <summary>
    /// Handler for <see cref="EmailAccount"/> entities.
    /// </summary>
    public class GetAllEmailAccountHandler : AutoCommitMessageHandler<GetAllEmailAccountsRequest>
    {
        private readonly IEmailAccountRepository repository = null;
        /// <summary>
        /// Shapes one account for list display; which fields the DTO carries is decided by the
        /// mapper.
        /// </summary>
        private readonly IMapper<EmailAccount, Bus.Mailing.DTOs.EmailAccountInListDTO> mapper = null;

        /// <summary>
        /// Base constructor for GetAllEmailAccount handlers.
        /// </summary>
        /// <param name="repository">Email account repository.</param>
        /// <param name="mapper">Mapper.</param>
        public GetAllEmailAccountHandler(IEmailAccountRepository repository, IMapper<EmailAccount, Bus.Mailing.DTOs.EmailAccountInListDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        /// <summary>
        /// Proccess the request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>The response.</returns>
        protected override AbstractMessage Process(GetAllEmailAccountsRequest request)
        {

            // Select is lazy, so ToArray is what runs the mapper for each account, here and in
            // repository order; with no accounts stored, All is an empty array.
            GetAllEmailAccountsResponse response = new GetAllEmailAccountsResponse() { All = this.repository.FindAll().Select(x => this.mapper.Map(x)).ToArray() };
            
            return response;
        }
    }
}
