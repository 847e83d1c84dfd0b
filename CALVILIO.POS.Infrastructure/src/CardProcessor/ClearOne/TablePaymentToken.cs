/*
 * Wraps a table payment frame. The payment counts as successful only when field 0 trims to "0". In
 * that case the transaction data comes from FromTablePayment. Otherwise it is an empty
 * ClearOneTransactionData, so TransacionData is never null.
 */
using System;

namespace CALVILIO.POS.Infrastructure.CardProcessor.ClearOne
{
    public class TablePaymentToken
    {
        private readonly bool success;
        private readonly ClearOneTransactionData transacionData;

        public TablePaymentToken(string[] fields)
        {
            this.success = fields[0].Trim() == "0";

            this.transacionData = success ? ClearOneTransactionData.FromTablePayment(fields) 
                                          : new ClearOneTransactionData();
        }

        public bool Success
        {
            get
            {
                return success;
            }
        }

        public ClearOneTransactionData TransacionData
        {
            get
            {
                return transacionData;
            }
        }
    }
}
