/*
 * Creates a RefundVoucherPrintTemplate for a given PosBase.
 */
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Services;

public interface IRefundVoucherTemplateFactory
{
    RefundVoucherPrintTemplate Create(PosBase pos);
}
