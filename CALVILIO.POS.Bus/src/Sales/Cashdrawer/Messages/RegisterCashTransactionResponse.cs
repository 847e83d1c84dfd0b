/*
 * Response that wraps a RegisterCashTransactionResultDTO. The constructor creates it, so Result
 * starts non-null, with its Registered and Printed flags both false.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Cashdrawer.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages
{
    [TypeScriptMessage]
    public class RegisterCashTransactionResponse : AbstractMessage
    {
        public RegisterCashTransactionResponse()
        {
            Result = new RegisterCashTransactionResultDTO();
        }

        public RegisterCashTransactionResultDTO Result { get; set; }
    }
}
