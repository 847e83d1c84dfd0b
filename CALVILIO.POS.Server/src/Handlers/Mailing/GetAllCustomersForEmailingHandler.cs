/*
 * Lists the customers that the repository selects for emailing, turns each one into a mailing DTO
 * through the injected mapper, and returns them as one array in the response. The request carries
 * no filter; which customers qualify is decided inside the repository query.
 */
using System.Linq;
using CALVILIO.POS.Bus.Mailing.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.Mailing
{
    /// <summary>
    /// Handler for <see cref="GetAllCustomersForEmailingResponse"/> entities.
    /// </summary>
    public class GetAllCustomersForEmailingHandler : AutoCommitMessageHandler<GetAllCustomersForEmailingRequest>
    {
        private readonly ICustomerRepository repository = null;
        /// <summary>
        /// Converts one domain customer into the emailing DTO; it is called once for each customer
        /// the query returns.
        /// </summary>
        private readonly IMapper<Customer, Bus.Mailing.DTOs.CustomerForEmailingDTO> mapper = null;

        /// <summary>
        /// Base constructor for GetAllCustomersForEmailing handlers.
        /// </summary>
        /// <param name="repository">Customer repository.</param>
        /// <param name="mapper">Mapper.</param>
        public GetAllCustomersForEmailingHandler(ICustomerRepository repository, IMapper<Customer, Bus.Mailing.DTOs.CustomerForEmailingDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        /// <summary>
        /// Proccess the request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>The response.</returns>
        protected override AbstractMessage Process(GetAllCustomersForEmailingRequest request)
        {

            // ToArray forces every mapper call to run inside Process, in repository order; an
            // empty query result yields an empty array rather than null.
            Bus.Mailing.DTOs.CustomerForEmailingDTO[] customers = this.repository.FindAllForEmailing()
                .Select(x => this.mapper.Map(x)).ToArray();
            
            // Customers is the only response field set here.
            var response = new GetAllCustomersForEmailingResponse()
                               {
                                   Customers = customers
                               };
            return response;
        }
    }
}
