/*
 * Turns an edited incoming delivery note DTO into an IncomingDeliveryNote domain object, either a
 * new one or the stored one loaded by Id. The warehouse is loaded by Id, the supplier is converted
 * by the injected supplier mapper, and all sizes and colors are read once per call so each line
 * can resolve them in memory. After the header fields are copied, the existing lines are cleared
 * and rebuilt from the DTO lines, then the tax adjustments are set. The caller receives the
 * updated note and is left to persist it.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class IncomingDeliveryNoteForEditionDTOToIncomingDeliveryNoteMapper : IMapper
        <IncomingDeliveryNoteForEditionDTO, IncomingDeliveryNote>
    {
        private readonly IIncomingDeliveryNoteRepository repository;
        private readonly IWarehouseRepository warehouseRepository;
        private readonly IMapper<SupplierDetailsDTO, SupplierDetails> mapper;
        private readonly ISystemOfMeasurementRepository somRepository;
        private readonly ISizeRepository sizeRepository;
        private readonly IColorRepository colorRepository;

        public IncomingDeliveryNoteForEditionDTOToIncomingDeliveryNoteMapper(IIncomingDeliveryNoteRepository repository, IWarehouseRepository warehouseRepository, IMapper<SupplierDetailsDTO,
            SupplierDetails> mapper, ISystemOfMeasurementRepository somRepository, ISizeRepository sizeRepository, IColorRepository colorRepository)
        {
            this.repository = repository;
            this.warehouseRepository = warehouseRepository;
            this.mapper = mapper;
            this.somRepository = somRepository;
            this.sizeRepository = sizeRepository;
            this.colorRepository = colorRepository;
        }

        /// <summary>
        /// Reads every size and color once here so that the per-line lookups below search lists in
        /// memory and do not query the repositories again for each line.
        /// </summary>
        public IncomingDeliveryNote Map(IncomingDeliveryNoteForEditionDTO dto)
        {
            IList<Size> sizes = sizeRepository.FindAll();
            IList<Color> colors = colorRepository.FindAll();

            Warehouse warehouse = warehouseRepository.FindById(dto.Warehouse.Id);
            SupplierDetails supplier = mapper.Map(dto.Supplier);

            // An Id of 0 marks a new note, which takes the next serial number from the warehouse's
            // incoming delivery note series. Any other Id loads the stored note through
            // GetForReadOnly. The assignments that follow run in both cases, so a new note gets
            // the same values twice.
            IncomingDeliveryNote incomingDeliveryNote = dto.Id == 0
                ? new IncomingDeliveryNote(warehouse.IncomingDeliveryNoteSerie.GenerateSerialNumber(), dto.Date, supplier, warehouse, dto.SupplierDocumentNumber.Trim())
                : repository.GetForReadOnly(dto.Id);

            incomingDeliveryNote.CashDiscount = dto.CashDiscount;
            // The DTO carries a percentage and the note stores a rate, so a discount of 15 becomes
            // 0.15.
            incomingDeliveryNote.DiscountRate = dto.DiscountPercentage / 100;
            incomingDeliveryNote.Date = dto.Date;
            incomingDeliveryNote.SupplierDocumentNumber = dto.SupplierDocumentNumber.Trim();
            incomingDeliveryNote.Supplier = supplier;
            incomingDeliveryNote.Notes = dto.Notes;
            incomingDeliveryNote.Warehouse = warehouse;

            // The lines are replaced as a whole rather than matched one by one, so any line
            // missing from the DTO is gone from the note once this method returns.
            incomingDeliveryNote.ClearLines();
            dto.Lines.Each(x =>
            {
                // SingleOrDefault throws if two loaded colors share the Id. An Id with no match
                // falls back to Color.Null instead of null, and the size lookup below does the
                // same with Size.Null.
                Color color = colors.SingleOrDefault(c => c.Id == x.Product.Color.Id) ?? Color.Null;
                Size size = sizes.SingleOrDefault(s => s.Id == x.Product.Size.Id) ?? Size.Null;
                // Finds the system of measurement that owns the line's unit, then GetUnit takes
                // that unit from it. This lookup still hits the repository once for each line.
                var som = somRepository.GetSystemByUnit(x.Product.Unit.Id);

                incomingDeliveryNote.AddLine(new PurchasedProduct(x.Product.Id, x.Product.Name, x.Product.VatId, 
                        x.Product.VatRate, x.Product.SurchargeRate, som.GetUnit(x.Product.Unit.Id),
                        x.Product.SupplierReference, size, color),
                        x.QuantityInPurchaseUnit, x.PricePerPurchaseUnit, x.CashDiscount, x.DiscountPercentage / 100,
                        x.HasPurchaseConditionApplied, x.PurchaseOrderLineId, x.Notes, new PurchasedLot(x.Lot.Id, x.Lot.Number));
            });

            // Each tax delta DTO is copied field by field into a Common.Accounting.TaxDelta, and
            // the array is handed to the note after all lines have been added.
            incomingDeliveryNote.SetTaxAdjustment(
                dto.TaxDeltas.Select(x => new Common.Accounting.TaxDelta(x.VatId, x.VatRate, x.SurchargeRate, x.Gross, x.Tax, x.Surcharge)).ToArray());

            return incomingDeliveryNote;
        }
    }
}
