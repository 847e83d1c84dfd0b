/*
 * Controls whether a product is printed only when it has a price, or always.
 */
namespace CALVILIO.POS.Common.Restaurant;

public enum ProductPrintMode
{
    IfHasPrice,

    Always
}
