/*
 * Builds in-memory sample documents with fixed ids and localized texts. The documents are a
 * ticket, plus an invoice or a sales order made from that ticket. CreateTicket opens the ticket on
 * a stub point of sale whose day is always open. CreateInvoice and CreateSalesOrder each call
 * CreateTicket first, then create their document from it with two collect amounts. Every build
 * runs inside CreateDocumentWithoutDomainEvents, so DomainEvents stays muted while entities are
 * created. Ids come from ChangeId, which writes the private id field by reflection instead of
 * letting a repository assign one.
 */
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using System;
using System.Reflection;

namespace CALVILIO.POS.Domain.Documents;

public static class SampleDocuments
{
    /// <summary>
    /// Each call returns a new User named with localized sample text and no id set here;
    /// CreateTicket gives its opener user id 1 through ChangeId.
    /// </summary>
    private static User CreateUser()
    {
        return new User(Localize.Text(Const.SAMPLE_TICKET_USER1));
    }

    /// <summary>
    /// Each call returns a new FakePos named "TPV"; CreateInvoice and CreateSalesOrder get their
    /// own instance, not the one the ticket was opened on, and never change its id.
    /// </summary>
    private static PosBase CreatePos()
    {
        return new FakePos("TPV");
    }

    /// <summary>
    /// Stub Pos whose day is always open, so a ticket can be created without going through a real
    /// day opening; OpenDay does nothing.
    /// </summary>
    private sealed class FakePos : Restaurant.Pos
    {
        public FakePos(string name) : base(name) 
        {
            // Workplace with placeholder TicketBAI settings and smart menu payment settings in
            // which only scan-and-pay is configured.
            var workplace = new Workplace
            {
                TicketBAISettings = new TicketBAISettings("00000000A", "EJEMPLO SISTEMAS", "cert.p12", "", [], TicketBAIFiscalRegion.Guipuzcoa, TicketBAICertType.LegalPerson, string.Empty, TicketBAITaxRegime.General, null, false, false),
                SmartMenuPaymentSettings = new SmartMenuPaymentSettings(platformSettings: null, new ScanAndPaySettings(), tableOrderSettings: null, deliverySettings: null, takeAwaySettings: null, downloadInvoiceTemplateId: 1)
            };
            // Fixed tip settings use an exempt VAT built in place with a zero rate, on
            // VAT-included tickets.
            workplace.SetFixedTipSettings(new FixedTipSettings(0.1m, new Vat(1, "Exento", 0, 0, true, VatType.IVA), TicketType.VatIncluded, true));
            // The workplace is attached to the POS only by wrapping it in this group; it is set in
            // the constructor, so it exists before any ticket uses the POS.
            Group = new PosGroup("Todos los TPVs", workplace);
        }

        /// <summary>
        /// Always true; CreateTicket asserts this before creating the ticket.
        /// </summary>
        public override bool IsDayOpened => true;
        /// <summary>
        /// The business day is SystemTime.Today(), so the sample ticket date follows whatever
        /// SystemTime reports.
        /// </summary>
        public override DateTime GetBusinessDay() => SystemTime.Today();
        public override void OpenDay(User user, DateTime businessDay, decimal initialAmount) { }
    }

    /// <summary>
    /// Runs func inside the DomainEvents.Mute() scope; the using block disposes that scope when
    /// func returns or throws, so muting never outlives the build.
    /// </summary>
    private static T CreateDocumentWithoutDomainEvents<T>(Func<T> func)
    {
        using (DomainEvents.Mute())
        {
            return func();
        }
    }

    /// <summary>
    /// Eight lines get ids 1 to 8. They are: a plain line, a line with a complement, a line with a
    /// second product, a line with a lot and a note, a menu header with two menu items, and a line
    /// carrying an extra code. Ticket-level discounts, companions and a buyer customer are then
    /// applied, and finally the ticket id and preparation number are set.
    /// </summary>
    public static Ticket CreateTicket()
    {
        return CreateDocumentWithoutDomainEvents(() =>
        {
            // VAT-included price list; its Id is passed to every SoldProduct below.
            var priceList = new PriceList { Name = Localize.Text(Const.SAMPLE_TICKET_SALE_CENTER), TicketType = TicketType.VatIncluded };
            // Location that never asks for table companions or a friendly name.
            var ticketLocation = new TicketLocation(1, Localize.Text(Const.SAMPLE_TICKET_SALE_CENTER), Localize.Text(Const.SAMPLE_TICKET_LOCATION), WhenAskForTableCompanions.Never, WhenAskForFriendlyName.Never, false);
            var openerUser = CreateUser();
            ChangeId(openerUser, 1);
            var pos = CreatePos();
            ChangeId(pos, 1);
            // Guards the FakePos contract, since the ticket takes its business day from the POS.
            Check.Assert(pos.IsDayOpened, "El pos de ejemplo debería tener el día abierto");
            var ticket = new Ticket(priceList, ticketLocation, openerUser, pos, pos.GetBusinessDay());
            // First line: product 1 priced 1.75 with a 0.08 rate, added with 2 as its last
            // argument.
            var line1 = ticket.AddLine(1, 1, SoldProduct.Standard(1, Localize.Text(Const.SAMPLE_TICKET_PRODUCT1), 1, Localize.Text(Const.SAMPLE_TICKET_PRODUCT1), 1.75m, 1, 0.08m, 0, PreparationOptions.Null, priceList.Id, ProductPrintMode.IfHasPrice, SoldLot.Null, Size.Null, Color.Null), 2);
            ChangeId(line1, 1);
            var soldProduct2 = SoldProduct.Standard(2, Localize.Text(Const.SAMPLE_TICKET_PRODUCT1), 1, Localize.Text(Const.SAMPLE_TICKET_PRODUCT1), 1.75m, 1, 0.07m, 0, PreparationOptions.Null, priceList.Id, ProductPrintMode.IfHasPrice, SoldLot.Null, Size.Null, Color.Null);
            var soldProduct3 = SoldProduct.Standard(3, Localize.Text(Const.SAMPLE_TICKET_PRODUCT4), 1, Localize.Text(Const.SAMPLE_TICKET_PRODUCT4), 18.5m, 1, 0.08m, 0, PreparationOptions.Null, priceList.Id, ProductPrintMode.IfHasPrice, new SoldLot(1, "480222112"), Size.Null, Color.Null);
            var complements = new[] { soldProduct2 };
            var line2 = ticket.AddLine(1, 1, SoldProduct.Standard(2, Localize.Text(Const.SAMPLE_TICKET_PRODUCT2), 1, Localize.Text(Const.SAMPLE_TICKET_PRODUCT2), 1.75m, 2, 0.16m, 0, PreparationOptions.Null, priceList.Id, ProductPrintMode.IfHasPrice, SoldLot.Null, Size.Null, Color.Null), complements, 1);
            ChangeId(line2, 2);
            // Line-level cash discount of 1, attributed to the line's own user.
            ticket.SetCashDiscount(line2, 1, line2.UserId);
            // This AddLine overload takes a second SoldProduct directly after the first, instead
            // of an array of complements.
            var line3 = ticket.AddLine(1, 1, SoldProduct.Standard(2, Localize.Text(Const.SAMPLE_TICKET_PRODUCT2), 1, Localize.Text(Const.SAMPLE_TICKET_PRODUCT2), 1.75m, 2, 0.16m, 0, PreparationOptions.Null, priceList.Id, ProductPrintMode.IfHasPrice, SoldLot.Null, Size.Null, Color.Null), SoldProduct.Standard(3, Localize.Text(Const.SAMPLE_TICKET_PRODUCT3), 1, Localize.Text(Const.SAMPLE_TICKET_PRODUCT3), 1.75m, 1, 0.08m, 0, PreparationOptions.Null, priceList.Id, ProductPrintMode.IfHasPrice, SoldLot.Null, Size.Null, Color.Null), 2);
            ChangeId(line3, 3);
            line3.DiscountRateValue = new DiscountValue(0.1m, line3.UserId);
            line3.AppliedOffer = new AppliedOffer(1, "DSC");
            var line4 = ticket.AddLine(1, 1, soldProduct3, 1);
            ChangeId(line4, 4);
            line4.Notes = Localize.Text(Const.SAMPLE_TICKET_LINE_NOTE);
            line4.DiscountRateValue = new DiscountValue(0.01m, line4.UserId);
            // Menu header priced 10; the menu items added below are priced 0 and grouped under
            // "Bebidas" and "Plato Principal".
            var soldProduct = SoldProduct.MenuHeader(5, Localize.Text(Const.SAMPLE_TICKET_MENU_HEADER), 1, Localize.Text(Const.SAMPLE_TICKET_MENU_HEADER), 10m, 1, 0.08m, 0, PreparationOptions.Null, priceList.Id, ProductPrintMode.IfHasPrice);
            var menuHeader = ticket.AddLine(1, 1, soldProduct, 1);
            ChangeId(menuHeader, 5);
            var soldProduct4 = SoldProduct.MenuItem(6, Localize.Text(Const.SAMPLE_TICKET_PRODUCT1), 1, Localize.Text(Const.SAMPLE_TICKET_PRODUCT1), 0, 1, 0.07m, 0, PreparationOptions.Null, priceList.Id, ProductPrintMode.IfHasPrice, "Bebidas", SoldLot.Null, Size.Null, Color.Null);
            var soldProduct5 = SoldProduct.MenuItem(7, Localize.Text(Const.SAMPLE_TICKET_PRODUCT4), 1, Localize.Text(Const.SAMPLE_TICKET_PRODUCT4), 0, 1, 0.08m, 0, PreparationOptions.Null, priceList.Id, ProductPrintMode.IfHasPrice, "Plato Principal", SoldLot.Null, Size.Null, Color.Null);
            // Passing menuHeader as the last argument attaches each item to the header line; the
            // empty array means no complements.
            var menuItem1 = ticket.AddLine(1, 1, soldProduct4, [], 1, menuHeader);
            var menuItem2 = ticket.AddLine(1, 1, soldProduct5, [], 1, menuHeader);
            // Ids are changed only after both items are added, in the same order as they were
            // added.
            ChangeId(menuItem1, 6);
            ChangeId(menuItem2, 7);
            // soldProduct6 reuses product id 2 with price 0.
            var soldProduct6 = SoldProduct.Standard(2, Localize.Text(Const.SAMPLE_TICKET_PRODUCT1), 1, Localize.Text(Const.SAMPLE_TICKET_PRODUCT1), 0, 1, 0.07m, 0, PreparationOptions.Null, priceList.Id, ProductPrintMode.IfHasPrice, SoldLot.Null, Size.Null, Color.Null);
            // This overload also receives the code "HS4392BD"; the returned line gets id 8 inline,
            // since no variable keeps it.
            ChangeId(ticket.AddLine(1, 1, soldProduct6, [], 1, null, "HS4392BD", null), 8);
            // Ticket-wide 0.2 discount rate and cash discount of 2, both attributed to the opener
            // user whose id was set to 1 above.
            ticket.SetDiscountRate(0.2m, ticket.OpenerUser.Id);
            ticket.SetCashDiscount(2, ticket.OpenerUser.Id);
            // Four table companions with no companion product.
            ticket.SetTableCompanions(4, Maybe<SoldProduct>.Empty, null, null, null, 0);
            // Buyer customer with localized sample fiscal data and the default country code,
            // keeping the ticket's own price list; CreateSalesOrder later reads
            // ticket.Customer.Address.
            ticket.SetBuyerCustomer(new BuyerCustomer(1, Localize.Text(Const.SAMPLE_TICKET_CIF), Localize.Text(Const.SAMPLE_TICKET_FISCAL_NAME), Localize.Text(Const.SAMPLE_TICKET_BUSINESS_NAME), 0, false, Customer.DEFAULT_COUNTRY_CODE, new Address(Localize.Text(Const.SAMPLE_TICKET_ADDRESS), Localize.Text(Const.SAMPLE_TICKET_CITY), Localize.Text(Const.SAMPLE_TICKET_REGION), Localize.Text(Const.SAMPLE_TICKET_ZIPCODE))), Maybe<PriceList>.Empty, ticket.PriceList, true, true);
            // The ticket id is set last, after every line has been added.
            ChangeId(ticket, 1);
            // The private preparationNumber field is set to 50 by reflection. The field name is a
            // string, so if the field is renamed, GetField returns null and SetValue throws a
            // NullReferenceException.
            typeof(Ticket).GetField("preparationNumber", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField).SetValue(ticket, 50);
            return ticket;
        });
    }

    /// <summary>
    /// The invoice always carries Verifactu data, but carries TicketBAI data only when
    /// enableTicketBAI is true; otherwise it gets TicketBAIData.Null.
    /// </summary>
    public static Invoice CreateInvoice(bool enableTicketBAI = false)
    {
        // Built outside the lambda because CreateTicket opens its own muted scope; the invoice is
        // then created in a second one.
        var ticket = CreateTicket();

        return CreateDocumentWithoutDomainEvents(() =>
        {
            // Serie "T" for basic invoices; its serial number is drawn through the delegate passed
            // below, only when Invoice.Create calls it.
            var serie = new Serie(DocumentType.BasicInvoice, "T");
            // Cash allows overpayment, gives change and registers tips; the cheque method only
            // allows overpayment.
            var cash = new PaymentMethod("Efectivo") { AllowOverPaid = true, GiveChange = true, RegisterTip = true };
            ChangeId(cash, 1);
            var check = new PaymentMethod("Cheque Restaurante") { AllowOverPaid = true };
            ChangeId(check, 2);
            var pos = CreatePos();
            // Cash pays the ticket net minus 3 and the cheque pays 5, so the total exceeds the net
            // by 2. For a net of 30 that is 27 + 5 = 32. Both methods allow overpayment.
            var amounts = new[] { new CollectAmount(pos, cash, ticket.Amount.Net - 3, 1), new CollectAmount(pos, check, 5) };

            // The TicketBAI and Verifactu factories ignore their argument and return fixed sample
            // data.
            return Invoice.Create(new CreateInvoiceParams(serie.DocumentType, () => serie.GenerateSerialNumber(), pos.GetBusinessDay(), pos, CreateUser(), amounts)
                .CreateTicketBAIDataUsing(x => enableTicketBAI ? CreateTicketBAIData() : TicketBAIData.Null)
                .CreateVerifactuDataUsing(x => CreateVerifactuData()),
                ticket);
        });
    }

    /// <summary>
    /// Same payment setup as CreateInvoice, but with a delivery note serie "P", a delivery date of
    /// now and a final Delivered status.
    /// </summary>
    public static SalesOrder CreateSalesOrder(SalesOrderType type)
    {
        var ticket = CreateTicket();

        return CreateDocumentWithoutDomainEvents(() =>
        {
            var serie = new Serie(DocumentType.DeliveryNote, "P");
            // Unlike the invoice's cash method, this one does not register tips.
            var cash = new PaymentMethod("Efectivo") { AllowOverPaid = true, GiveChange = true };
            ChangeId(cash, 1);
            var check = new PaymentMethod("Cheque Restaurante") { AllowOverPaid = true };
            ChangeId(check, 2);
            var pos = CreatePos();
            // Same amounts as the invoice (net minus 3 in cash, 5 by cheque), without the extra
            // argument on the cash amount.
            var amounts = new[] { new CollectAmount(pos, cash, ticket.Amount.Net - 3), new CollectAmount(pos, check, 5) };
            // The delivery address is taken from the customer set on the sample ticket, and the
            // caller's order type is passed through.
            var args = new CreateSalesOrderParams(() => serie.GenerateSerialNumber(), pos.GetBusinessDay(), pos, CreateUser(), amounts, 0, ticket.Customer.Address, type);
            args.SetDeliveryDate(System.DateTime.Now);
            var invoice = SalesOrder.Create(args, ticket);
            // The order is marked Delivered before it is returned.
            invoice.SetStatus(DeliveryStatus.Delivered);
            return invoice;
        });
    }

    /// <summary>
    /// Verifactu data built from placeholder SIF settings, an empty string, a fixed hex string and
    /// a fixed QR text; none of them are derived from the invoice being built.
    /// </summary>
    private static VerifactuData CreateVerifactuData()
    {
        // The settings use a placeholder tax id and certificate file name, and take DateTime.Now
        // rather than SystemTime.
        var settings = new SifSettings("99999910G", "PRUEBA", "Certificado.fake", [], "123", System.DateTime.Now);

        return new VerifactuData(settings, "", null,
            "F6A076343E5272588C3FEC2D3D481B1115F1FC9C8DFB842EBA87E240B66438BB",
            $"prewww2.aeat.es/wlpl/TIKE-CONT/ValidarQR?nif=A00000000&numserie=T-19&fecha=26-02-2025&importe=11.88");
    }

    /// <summary>
    /// TicketBAI data whose year comes from SystemTime truncated to seconds, while the signed XML
    /// is a constant literal that does not depend on the sample ticket.
    /// </summary>
    private static TicketBAIData CreateTicketBAIData()
    {
        return new TicketBAIData(
            SystemTime.NowTruncToSeconds().Year,
            """
            <T:TicketBai xmlns:T="http://ticketbai.eus" xmlns:ds="http://www.w3.org/2000/09/xmldsig#" xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance">
              <Cabecera>
                <IDVersionTBAI>V 1.0</IDVersionTBAI>
              </Cabecera>
              <Sujetos>
                <Emisor>
                  <NIF>B00000000</NIF>
                  <ApellidosNombreRazonSocial>Ejemplo Sistemas S.L</ApellidosNombreRazonSocial>
                </Emisor>
                <EmitidaPorTercerosODestinatario>N</EmitidaPorTercerosODestinatario>
              </Sujetos>
              <Factura>
                <CabeceraFactura>
                  <SerieFactura>T</SerieFactura>
                  <NumFactura>6</NumFactura>
                  <FechaExpedicionFactura>07-10-2020</FechaExpedicionFactura>
                  <HoraExpedicionFactura>18:32:25</HoraExpedicionFactura>
                </CabeceraFactura>
                <DatosFactura>
                  <DescripcionFactura>Fra. Simp.</DescripcionFactura>
                  <DetallesFactura>
                    <IDDetalleFactura>
                      <DescripcionDetalle>Café Sólo</DescripcionDetalle>
                      <Cantidad>1.00</Cantidad>
                      <ImporteUnitario>1.09</ImporteUnitario>
                      <Descuento>1.09</Descuento>
                      <ImporteTotal>0.00</ImporteTotal>
                    </IDDetalleFactura>
                    <IDDetalleFactura>
                      <DescripcionDetalle>Café con Leche</DescripcionDetalle>
                      <Cantidad>1.00</Cantidad>
                      <ImporteUnitario>1.18</ImporteUnitario>
                      <Descuento>0.00</Descuento>
                      <ImporteTotal>1.18</ImporteTotal>
                    </IDDetalleFactura>
                  </DetallesFactura>
                  <ImporteTotalFactura>1.30</ImporteTotalFactura>
                  <Claves>
                    <IDClave>
                      <ClaveRegimenIvaOpTrascendencia>01</ClaveRegimenIvaOpTrascendencia>
                    </IDClave>
                  </Claves>
                </DatosFactura>
                <TipoDesglose>
                  <DesgloseFactura>
                    <Sujeta>
                      <NoExenta>
                        <DetalleNoExenta>
                          <TipoNoExenta>S1</TipoNoExenta>
                          <DesgloseIVA>
                            <DetalleIVA>
                              <BaseImponible>1.18</BaseImponible>
                              <TipoImpositivo>10.00</TipoImpositivo>
                              <CuotaImpuesto>0.12</CuotaImpuesto>
                              <CuotaRecargoEquivalencia>0.00</CuotaRecargoEquivalencia>
                            </DetalleIVA>
                          </DesgloseIVA>
                        </DetalleNoExenta>
                      </NoExenta>
                    </Sujeta>
                  </DesgloseFactura>
                </TipoDesglose>
              </Factura>
              <HuellaTBAI>
                <EncadenamientoFacturaAnterior>
                  <SerieFacturaAnterior>T</SerieFacturaAnterior>
                  <NumFacturaAnterior>5</NumFacturaAnterior>
                  <FechaExpedicionFacturaAnterior>07-10-2020</FechaExpedicionFacturaAnterior>
                  <SignatureValueFirmaFacturaAnterior>ISEny5e8kVYEbVOmZLrenvYGgl1tFpB1BHafvQSA5t/QLSOGgglzg3Ow50V7cSzpnWNTd/qdM8Pm5/xOb4OseG7QM7umSMfL6IBA</SignatureValueFirmaFacturaAnterior>
                </EncadenamientoFacturaAnterior>
                <Software>
                  <LicenciaTBAI>Sin Licencia</LicenciaTBAI>
                  <EntidadDesarrolladora>
                    <NIF>B00000000</NIF>
                  </EntidadDesarrolladora>
                  <Nombre>Agora Restaurant</Nombre>
                  <Version>0.0.0</Version>
                </Software>
                <NumSerieDispositivo>F5280F360676BFC4B16EF470AEA437</NumSerieDispositivo>
              </HuellaTBAI>
              <ds:Signature>
                <ds:SignedInfo>
                  <ds:CanonicalizationMethod Algorithm="http://www.w3.org/TR/2001/REC-xml-c14n-20010315" />
                  <ds:SignatureMethod Algorithm="http://www.w3.org/2000/09/xmldsig#rsa-sha1" />
                  <ds:Reference URI="">
                    <ds:Transforms>
                      <ds:Transform Algorithm="http://www.w3.org/2000/09/xmldsig#enveloped-signature" />
                    </ds:Transforms>
                    <ds:DigestMethod Algorithm="http://www.w3.org/2000/09/xmldsig#sha1" />
                    <ds:DigestValue>HQCn8h1eYTZKdky7ckOuROjDBgM=</ds:DigestValue>
                  </ds:Reference>
                </ds:SignedInfo>
                <ds:SignatureValue>lZS/DWsAEnvFKz1/o+odRf/SezSRZo9WTvOYs5FMQMDOW1VJY0fpyNgY8JugmNoC6gqukJsM3lTLLqZhlz2bdw0gGn/qw2dxKJFIaS/Cl8S48CMQiUBLrmlgQvp7qQ7bPYsKx+Y5Xjm/hbcA0yh1L1Yz+5al91dThH0f1U/8bbtj4kZIcUw/LMV1qLqc/FPD6yu4OaCgDjBT8YcontpcDD+O1fovSxSNQtOu+HVp7e52A3e2EomnxXz+rHR8NJAEK9sM3RRjFDOPnMeI8wOodNLEI4TKflGrFLN7RRn97SPiLHE2IUg7OFBA8tMe+MPo74RFtnJIHn2x4m39dZzbCsT9PfJqDpoya0IvwZFnK0ULhCgEvakMySIcM2NLNa2JQg6SjEzYZTjH506d1G2hy/HGi4rzzjbzS53ZD+oCC2YmtE8+UFKUWPeUDHymTjCqwQ2U7I290LW12tRMYCjqh2tEOoXolpngoJAAC3GQcq+LZ7nBrmqv/CcsjZ16bYdW+kzz5ig35UcWQW+873pSCCAmR1xOEfQzjXyhnJf90Bk08HCEg+gMUKJo6OHgvl80UYhavx9tBuv1Y9S55vAvyzszufZAyoEPl8n60w7oItV+B7DJfGFLCdJCaW3rIuVOo/dqvLFUBEZfEmfJ9KhZm2AwDU3w+0C4adORtNA3wdM=</ds:SignatureValue>
              </ds:Signature>
            </T:TicketBai>
            """);
    }

    /// <summary>
    /// Hack para cambiar el identifiador de la entidad para cuando son entidades de prueba y no son devueltas con ese ID por el repositorio en memoria
    /// </summary>
    private static void ChangeId<T>(Entity<T> entity, int newId) where T : Entity<T>
    {
        // Fails fast on a null entity before any reflection is done.
        Check.Require(entity != null, "La entidad con ID no puede ser null.");

        // The lookup is made on typeof(Entity<T>) because a private field declared on a base class
        // is not returned when GetField is called on a derived type.
        var idFieldInfo = typeof(Entity<T>).GetField("id", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField);
        // A renamed or missing field stops here, instead of surfacing later as a
        // NullReferenceException from SetValue.
        Check.Assert(idFieldInfo != null);

        // Overwrites the id directly, without going through any constructor or setter.
        idFieldInfo.SetValue(entity, newId);
    }
}
