/*
 * Describes a reward by string id, name, description, code, type and optional value. Type defaults
 * to CashDiscount, Value to null, and the strings start empty.
 */
using System;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

public class RewardDTO
{
    public RewardDTO()
    {
        RewardId = string.Empty;
        Name = string.Empty;
        Description = string.Empty;
        Type = CALVILIO.POS.Common.Loyalty.RewardType.CashDiscount;
        Value = null;
        Code = string.Empty;
    }

    public string RewardId { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public CALVILIO.POS.Common.Loyalty.RewardType Type { get; set; }
    public decimal? Value { get; set; }
    public string Code { get; set; }
}
