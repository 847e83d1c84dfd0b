/*
 * Turns a scanned scale barcode into priced, quantified products for a ticket. Process parses the
 * text and takes one of two paths. A product barcode resolves to at most one product. A ticket
 * barcode pulls every sale line the scale recorded under that ticket, marks them read and reports
 * whether some had been read before. Both paths price each product through GetProduct and
 * GetPrice, which prefer a customer special price over the barcode or catalogue price. A module
 * license is requested only after at least one product was found.
 */
using CALVILIO.Common;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.ScaleSystem;
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Server.Services;
using DBC = CALVILIO.Common.DBC;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.Server.ScaleSystem.Impl
{
    public class ScaleSystemBarcodeProcessor : IScaleSystemBarcodeProcessor
    {
        private readonly IProductRepository productRepository;
        private readonly ILicenseManager licenseManager;
        private readonly IScaleSaleItemRepository scaleSaleItemRepository;
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly IMachineIdGenerator machineIdGenerator;
        private readonly ICustomerSpecialPriceRepository specialPriceRepository;
        private readonly ITicketRepository ticketRepository;

        public ScaleSystemBarcodeProcessor(IProductRepository productRepository,
            ILicenseManager licenseManager,
            IScaleSaleItemRepository scaleSaleItemRepository,
            IWorkplaceRepository workplaceRepository,
            IMachineIdGenerator machineIdGenerator,
            ICustomerSpecialPriceRepository specialPriceRepository,
            ITicketRepository ticketRepository)
        {
            this.productRepository = productRepository;
            this.licenseManager = licenseManager;
            this.scaleSaleItemRepository = scaleSaleItemRepository;
            this.workplaceRepository = workplaceRepository;
            this.machineIdGenerator = machineIdGenerator;
            this.specialPriceRepository = specialPriceRepository;
            this.ticketRepository = ticketRepository;
        }

        public QuantifiedPricedProduct[] Process(string barcodeText, int ticketId, out bool ticketWasAlreadyRead)
        {
            ticketWasAlreadyRead = false;

            var barcode = Barcode.Parse(barcodeText);
            // Unparseable text gives an empty result with the flag left false and no license
            // request.
            if (barcode == null)
            {
                return [];
            }

            var products = barcode.IsTicket ? ProcessTicketBarcode(barcode, ticketId, out ticketWasAlreadyRead) : ProcessSingleProductBarcode(barcode, ticketId);

            // Only a non-empty result triggers the license request. If none is granted, a
            // DomainException is thrown and the products are not returned.
            if (products.Length != 0)
            {
                this.GrantLicense(this.machineIdGenerator.Generate());
            }

            return products;
        }

        private QuantifiedPricedProduct[] ProcessSingleProductBarcode(Barcode barcode, int ticketId)
        {
            DBC.Check.Require(!barcode.IsTicket, "Esto es para procesar códigos de barras de productos");

            var workplace = this.workplaceRepository.Get();
            var product = this.GetProduct(barcode, ticketId, workplace.UseScalePrice);

            return product != null ? [product] : [];
        }

        public QuantifiedPricedProduct[] ProcessTicketBarcode(Barcode barcode, int ticketId, out bool ticketWasAlreadyRead)
        {
            DBC.Check.Require(barcode.IsTicket, "Esto es para procesar códigos de barras de tickets");

            ticketWasAlreadyRead = false;

            var scaleSaleItems = this.scaleSaleItemRepository.GetByScaleAndTicket(barcode.Scale, barcode.Ticket).ToArray();

            // The flag reports a repeat scan, but the already-read items are still returned as
            // products below; e.g. three items with one read before set the flag, mark two and
            // return up to three products.
            if (scaleSaleItems.Any(x => x.HasBeenRead))
            {
                ticketWasAlreadyRead = true;
            }

            scaleSaleItems.Where(x => !x.HasBeenRead).Each(x => x.MarkAsRead());

            // The event carries all found items, read before or not, and is skipped when the scale
            // recorded nothing under that ticket.
            if (scaleSaleItems.Any())
            {
                DomainEvents.Raise(new ScaleSaleItemsUpdatedEvent(scaleSaleItems));
            }

            var workplace = this.workplaceRepository.Get();
            return scaleSaleItems.Select(x => this.GetProduct(x, ticketId, workplace.UseScalePrice)).Where(x => x != null).ToArray();
        }

        private void GrantLicense(string machineId)
        {
            if (!this.licenseManager.RequestLicense("ScaleSystem", machineId))
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_THERE_ARENT_LICENSES_AVAILABLE_FOR_MODULE, ModuleNames.GetDescription("ScaleSystem")));
            }
        }

        public QuantifiedPricedProduct? GetProduct(IProductLookUpInfo lookUpInfo, int ticketId, bool useScalePrice)
        {
            // The look-up source is either the parsed barcode or a stored scale sale item. An
            // unknown product gives null, which both callers drop.
            var product = lookUpInfo.GetProduct(this.productRepository, ticketId);

            if (product == null)
            {
                return null;
            }

            var ticket = this.ticketRepository.GetForReadOnly(ticketId);

            decimal? price = this.GetPrice(lookUpInfo, product, ticket, useScalePrice);
            // Weighed products take the encoded weight as quantity, others the unit count.
            decimal quantity = product.IsSoldByWeight ? lookUpInfo.GetWeight() : lookUpInfo.GetUnits();

            // Copies the looked-up product's fields into a new PricedProduct, with the computed
            // price in place of its own.
            return new QuantifiedPricedProduct(new PricedProduct(product.Id, product.Name, product.Family, product.SaleFormatId, product.SaleFormatPriority, product.SaleFormatName, product.SaleFormatRatio, product.HasMoreFormats, product.Style, product.Vat, price, product.PriceAsAddin, product.PriceAsMenuItem, product.SaleableAsMain, product.SaleableAsAddin, product.HasAddins, product.PreparationTypeId, product.PreparationOrderId, product.PriceListId, false, product.PrintMode, product.AskForPreparationNotes, product.IsMenu, product.RequiresCouponCode, product.IsAvailable, product.AskForAddins, product.Barcode, product.HasLotControlOnSale, product.AdjustIngredientsOnSale, product.IsSoldBySizeAndColor, product.Origin, product.PriceLookUpCode), quantity);
        }

        private decimal? GetPrice(IProductLookUpInfo lookUpInfo, PricedProduct product, Ticket ticket, bool useScalePrice)
        {
            CustomerSpecialPrice? customerPrice = null;
            // Special prices are considered only for a ticket with a customer, and only when the
            // workplace does not use the scale's price.
            if (ticket.Customer != null && !useScalePrice)
            {
                // SingleOrDefault throws if the customer has more than one special price for this
                // sale format.
                customerPrice = this.specialPriceRepository.FindByCustomerId(ticket.Customer.Id).SingleOrDefault(x => x.SaleFormatId == product.SaleFormatId);
            }

            // Without a matching special price, the look-up info uses the same flag to choose
            // between its own price and the product's main price.
            return customerPrice != null ? customerPrice.Main : lookUpInfo.GetUnitPrice(product.PriceAsMain, useScalePrice);
        }
    }
}
