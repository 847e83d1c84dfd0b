/*
 * Bundles an order, its print preview, two permission flags and the amount to pay into one value.
 * The value is checked at construction and cannot be changed from outside afterwards, because
 * every setter is private.
 */
using System;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Sales.SmartMenu.DTOs;
using CALVILIO.POS.Common.Delivery;
using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Server.SmartMenu
{
  public class ShoppingCart
  {
    public ShoppingCart(SmartMenuOrderDTO order, PrintPreviewDTO preview, bool canRegisterTip, bool canSplitPayments, decimal amountToPay)
    {
      Check.Require(order != null, "El pedido no puede ser nulo.");
      Check.Require(preview != null, "La vista previa no puede ser nula.");
      // An amount of 0 passes this check, while -0.01 fails it.
      Check.Require(amountToPay >= 0, "El importe a pagar debe ser mayor o igual que 0.");
      // Only Delivery orders must carry a DeliveryAreaId; orders of any other type pass with or
      // without one.
      Check.Require(order.Type != SmartMenuOrderType.Delivery || order.DeliveryAreaId.HasValue, "Un pedido de Delivery tiene que tener un area de reparto");

      Order = order;
      CanRegisterTip = canRegisterTip;
      CanSplitPayments = canSplitPayments;
      AmountToPay = amountToPay;
      Preview = preview;
    }

    public SmartMenuOrderDTO Order { get; private set; }
    public bool CanRegisterTip { get; private set; }
    public bool CanSplitPayments { get; private set; }
    public decimal AmountToPay { get; private set; }
    public PrintPreviewDTO Preview { get; private set; }
  }
}
