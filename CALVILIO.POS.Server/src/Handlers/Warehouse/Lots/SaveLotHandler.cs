/*
 * Creates or updates a lot from its edit DTO, then records an audit event. GetLot loads the lot,
 * or creates it when the DTO id is zero. It copies the fields and reconciles movements against the
 * DTO.
 */
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using Audit = CALVILIO.POS.Server.Services.Audit;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Lots
{
    public class SaveLotHandler : AutoCommitMessageHandler<SaveLotRequest>
    {
        private readonly ILotRepository repository;
        private readonly IProductRepository productRepository;
        private readonly IAuditEventDAO audit;

        public SaveLotHandler(ILotRepository repository, IAuditEventDAO audit, IProductRepository productRepository)
        {
            this.repository = repository;
            this.productRepository = productRepository;
            this.audit = audit;
        }

        protected override AbstractMessage Process(SaveLotRequest request)
        {
            var lot = GetLot(request.Data);
            // Only a new lot, identified by id zero, is added to the repository. An existing one
            // was loaded from it.
            if (lot.Id == 0)
            {
                repository.Add(lot);
            }

            audit.Register(Audit.Event(AuditEventType.Lot_Save, request)
                .Text(Res.Msg.MSG_LOT_SAVED, Audit.String(lot))
                .Details(Audit.Details(lot)));

            return new SaveLotResponse();
        }

        private Lot GetLot(LotForEditionDTO data)
        {
            var lot = data.Id == 0 ? new Lot() : repository.FindById(data.Id);
            lot.Number = data.Number;
            lot.Notes = data.Notes;
            // Each date is kept only when its control flag is set, otherwise it is cleared to
            // null.
            lot.PackingDate = data.ControlPackingDate ? data.PackingDate : null;
            lot.ExpirationDate = data.ControlExpirationDate ? data.ExpirationDate : null;

            var product = productRepository.FindProductById(data.Product.Id);
            // A lot is tied to the product's StockProduct when one exists, and to the product
            // itself otherwise.
            lot.Product = product.StockProduct ?? product;

            // Existing movements whose id is absent from the DTO are removed. Movements present in
            // both are left as they are, and their DTO values are not copied.
            lot.GetMovements().Each(m =>
            {
                if (!data.Movements.Any(x => x.Id == m.Id))
                {
                    lot.RemoveMovement(m);
                }
            });

            // Each DTO movement with id zero becomes a new movement with a sale source, using its
            // warehouse, date and quantity in sale units.
            data.Movements.Where(m => m.Id == 0)
                .Each(m =>
                {
                    lot.AddMovement(new LotMovement(m.WarehouseId, MovementSource.Sale(), m.Date, m.QuantityInSaleUnit));
                });

            return lot;
        }
    }
}
