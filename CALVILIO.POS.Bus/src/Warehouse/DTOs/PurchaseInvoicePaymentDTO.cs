/*
 * Holds one purchase-invoice payment: date, method and amount, with Method starting as a new
 * object rather than null.
 */
using System;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class PurchaseInvoicePaymentDTO
{
    public PurchaseInvoicePaymentDTO()
    {
        this.Id = 0;
        this.Date = DateTime.MinValue;
        this.Method = new PaymentMethodInListDTO();
        this.Amount = decimal.Zero;
    }

    public int Id { get; set; }
    public DateTime Date { get; set; }
    public PaymentMethodInListDTO Method { get; set; }
    public decimal Amount { get; set; }
}
