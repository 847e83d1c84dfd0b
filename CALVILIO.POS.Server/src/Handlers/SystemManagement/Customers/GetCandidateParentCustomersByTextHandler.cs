/*
 * Passes the request's text straight to the repository and maps each customer it returns to a list
 * item, keeping the repository's order.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Customers
{
    /// <summary>
    /// Searches for customers that may be picked as a parent, by free text. The matching rules live
    /// in the repository.
    /// </summary>
    public class GetCandidateParentCustomersByTextHandler : AutoCommitMessageHandler<GetCandidateParentCustomersByTextRequest>
    {
        private readonly ICustomerRepository customerRepository;
        /// <summary>
        /// Maps a domain customer to the list DTO and is applied once to each customer found.
        /// </summary>
        private readonly IMapper<Domain.Restaurant.Customer, CustomerInListDTO> customerMapper;

        public GetCandidateParentCustomersByTextHandler(ICustomerRepository customerRepository,
            IMapper<Domain.Restaurant.Customer, CustomerInListDTO> customerMapper)
        {
            this.customerRepository = customerRepository;
            this.customerMapper = customerMapper;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(GetCandidateParentCustomersByTextRequest request)
        {
            // The text is passed as given, with no trimming or empty check here. When nothing
            // matches, the response holds an empty array.
            return new GetCandidateParentCustomersByTextResponse()
            {
                Customers = customerRepository.FindCandidateParentsByText(request.Text).Select(customerMapper.Map).ToArray()
            };
        }
    }
}
