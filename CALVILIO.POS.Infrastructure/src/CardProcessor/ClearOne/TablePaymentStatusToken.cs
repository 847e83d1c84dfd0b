/*
 * Reads the identifiers from a table payment status request frame. Customer, shop and pos are kept
 * as the raw field strings. Field 3 is split on '.', and only its integer part is parsed and
 * converted with AsTablePaymentReference. For example, "1234.56" uses 1234. int.Parse throws when
 * that part is not numeric.
 */
using CALVILIO.POS.Common.Extensions;
using System;

namespace CALVILIO.POS.Infrastructure.CardProcessor.ClearOne
{
    public class TablePaymentStatusToken
    {
        public TablePaymentStatusToken(string[] fields)
        {
            this.Customer = fields[0];
            this.Shop = fields[1];
            this.Pos = fields[2];

            var sessionTicketAndSecurityKey = int.Parse(fields[3].Split('.')[0]).AsTablePaymentReference();

            this.Ticket = sessionTicketAndSecurityKey;
        }

        public string Customer {get; private set; }

        public string Shop {get; private set;}

        public string Pos {get; private set;}

        public string Ticket {get; private set;}
    }
}
