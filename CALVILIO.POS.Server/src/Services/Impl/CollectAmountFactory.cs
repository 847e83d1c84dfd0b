/*
 * Turns incoming payment DTOs into CollectAmount entries for one point of sale by matching each
 * DTO's method id to the stored payment methods. If no DTO is flagged as cash, a zero-amount entry
 * for the one stored cash method is added at the end.
 */
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Services.Impl;

public class CollectAmountFactory: ICollectAmountFactory
{
 private readonly IPaymentMethodRepository repository;

 public CollectAmountFactory(IPaymentMethodRepository repository)
 {
  this.repository = repository;
 }
 
 public CollectAmount[] Create(PosBase pos, IEnumerable<PaymentDTO> payments)
 {
  var methods = repository.FindAll();
  // Single throws unless exactly one stored method is cash, even when no cash entry is added.
  var defaultPaymentMethod = methods.Single(x => x.IsCash);

  // This is an inner join, so a DTO whose MethodId matches no stored method is dropped. A card
  // transaction is attached only when its TransactionId is non-empty.
  var result = payments.Join(
   methods, dto => dto.MethodId, m => m.Id,
   (dto, m) => new CollectAmount(pos, m, dto.Amount, dto.TipAmount, dto.ExtraInformation,
    string.IsNullOrEmpty(dto.CardTransaction.TransactionId)
     ? null
     : new CardTransaction(dto.CardTransaction.TransactionId, dto.CardTransaction.XmlDetails,
      dto.CardTransaction.TransactionType)));
  
  // This tests the DTO's own IsCash flag, not the flag of the matched method.
  if (!payments.Any(x => x.IsCash))
  {
   result = result.Concat(
    new CollectAmount(pos, defaultPaymentMethod, 0, 0, "", null).AsArray());
  }

  return result.ToArray();
 }
}
