/*
 * Finds existing customers that look like the one being edited, so a client can warn before a
 * duplicate is saved. Process fetches all customers from the DAO and passes them to the static
 * FindDuplicated, which does the matching.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Customers
{
	public class GetPossibleDuplicateCustomersHandler : AutoCommitMessageHandler<GetPossibleDuplicateCustomersRequest>
	{
        private readonly ICustomerDAO dao;

        public GetPossibleDuplicateCustomersHandler(ICustomerDAO dao)
        {
            this.dao = dao;
        }

		protected override Bus.Common.Messages.AbstractMessage Process(GetPossibleDuplicateCustomersRequest request)
        {
            var allCustomers = dao.FindAll();
            return new GetPossibleDuplicateCustomersResponse() { Customers = FindDuplicated(request.Customer, allCustomers) };
		}

        public static CustomerInListDTO[] FindDuplicated(CustomerForEditionDTO customer, IEnumerable<CustomerInListDTO> allCustomers)
        {
            var name = customer.FiscalName.ToLower().Trim();
            var cif = customer.Cif.ToLower().Trim();
            // A Cif that is empty after trimming returns no matches at all, even when the fiscal
            // names are equal.
            if (string.IsNullOrEmpty(cif))
            {
                return new CustomerInListDTO[0];
            }
            // A match needs a different Id plus equal fiscal name and Cif, compared after
            // lowercasing and trimming. For example, "  Foo " with Cif "b1" matches "foo" with "B1
            // ", but not the record with the same Id.
            return
                allCustomers
                    .Where(x => x.Id != customer.Id)
                    .Where(x => x.FiscalName.ToLower().Trim() == name)
                    .Where(x => x.Cif.ToLower().Trim() == cif).ToArray();
        }
	}
}
