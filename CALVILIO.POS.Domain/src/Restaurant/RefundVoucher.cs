/*
 * Carries a refund voucher's description, amount and date, all set once in the constructor without
 * validation. It has no equality override, so two vouchers are equal only when they are the same
 * object.
 */
using System;

namespace CALVILIO.POS.Domain.Restaurant
{
  public class RefundVoucher
  {
    private readonly string description;
    private readonly decimal amount;
    private readonly DateTime date;

    public RefundVoucher(string description, decimal amount, DateTime date)
    {
      this.description = description;
      this.amount = amount;
      this.date = date;
    }

    public string Description
    {
      get { return description; }
    }

    public decimal Amount
    {
      get { return amount; }
    }

    public DateTime Date
    {
      get { return date; }
    }
  }
}
