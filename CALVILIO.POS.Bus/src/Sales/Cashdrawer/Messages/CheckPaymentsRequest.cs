/*
 * Bundles an amount to pay, the payments offered and a refund flag into one request.
 */
using System;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

#pragma warning disable // Disable all warnings

[TypeScriptMessage]
public class CheckPaymentsRequest : AbstractMessage
{
    public decimal AmountToPay { get; set; }
    public PaymentDTO[] Payments { get; set; }
    public bool IsRefund {  get; set; }

    public CheckPaymentsRequest()
    {
        AmountToPay = 0;
        // Starts as an empty array, not null, so handlers can iterate without a null check.
        Payments = Array.Empty<PaymentDTO>();
        IsRefund = false;
    }
}
