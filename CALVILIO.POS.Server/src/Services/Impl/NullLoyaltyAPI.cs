/*
 * Loyalty API with no program behind it: member lookups throw a DomainException saying loyalty is
 * disabled, and invoice submission returns a result with empty printer text.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class NullLoyaltyAPI : ILoyaltyAPI
    {
        public LoyaltyProgramMemberDTO GetMember(string memberId)
        {
            throw new DomainException("El programa de fidelización está desactivado");
        }

        public LoyaltyInvoiceSubmitResult Submit(Invoice invoice)
        {
            return new LoyaltyInvoiceSubmitResult { PrinterText = string.Empty };
        }
    }
}
