/*
 * Adds a product line, with its add-ins, to a ticket being edited at a POS and returns the mapped
 * ticket plus any low-stock warnings. Before the ticket changes, Process checks the licence
 * restriction and, for lines inside a menu, the requested quantity. AddLine then inserts and
 * audits the line, a separate entry records preparation notes, and the unit of work is flushed
 * before the response is built. Warnings are computed only when the workplace asks for them.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class AddTicketLineHandler : AutoCommitMessageHandler<AddTicketLineRequest>
    {
        private readonly CALVILIO.POS.Domain.Repositories.ITicketRepository ticketRepository;
        private readonly IAuditEventDAO auditory;
        private readonly IPosRepository posRepository;
        private readonly IMapper<Ticket, Bus.Sales.Tickets.DTOs.TicketDTO> mapper;
        private readonly IMapper<SoldProductDTO, SoldProduct> soldProductMapper;
        private readonly IStockService stockService;
        private readonly IMenuQuantityValidator quantityValidator;
        private readonly IPreparationOrderRepository preparationOrderRepository;
        private readonly IWarehouseRepository warehouseRepository;
        /// <summary>
        /// Consulted only to reject sized products under a Lite licence.
        /// </summary>
        private readonly LicenseContainer licenseContainer;
        
        public AddTicketLineHandler(CALVILIO.POS.Domain.Repositories.ITicketRepository ticketRepository, IAuditEventDAO auditory,
            IMapper<Ticket, Bus.Sales.Tickets.DTOs.TicketDTO> mapper, IStockService stockService, IWorkplaceRepository workplaceRepository,
            IMenuQuantityValidator quantityValidator, IPreparationTypeRepository preparationTypeRepository, IPreparationOrderRepository preparationOrderRepository,
            IWarehouseRepository warehouseRepository, IPosRepository posRepository, IMapper<SoldProductDTO, SoldProduct> soldProductMapper,
            LicenseContainer licenseContainer)
        {
            this.ticketRepository = ticketRepository;
            this.preparationOrderRepository = preparationOrderRepository;
            this.warehouseRepository = warehouseRepository;
            this.posRepository = posRepository;
            this.soldProductMapper = soldProductMapper;
            this.licenseContainer = licenseContainer;
            this.quantityValidator = quantityValidator;
            this.stockService = stockService;
            this.mapper = mapper;
            this.auditory = auditory;
        }

        /// <summary>
        /// The main product is mapped and checked before the add-ins are mapped, so a Lite
        /// rejection stops the request before any ticket change.
        /// </summary>
        protected override AbstractMessage Process(AddTicketLineRequest request)
        {
            var ticket = ticketRepository.GetForModification(request.TicketId, request.Sender.PosId);
            var workplace = posRepository.FindById(request.Sender.PosId.Value).Workplace;

            var product = soldProductMapper.Map(request.Product);
            EnsureLiteRestrictions(product);
            var addins = request.Addins.Select(soldProductMapper.Map).ToArray();

            // Runs before AddLine, so the validator sees the ticket as it was before the new line.
            ValidateQuantity(request, ticket, product);
            var line = AddLine(request, ticket, product, addins, workplace.CompactLinesOnSale, request.SeatNumber);
            AuditPreparationNoteIfRequired(request, ticket, line);
            // Flushes the pending changes of the current unit of work before the ticket is mapped
            // and stock warnings are computed.
            UnitOfWork.Current.Flush();

            return new AddTicketLineResponse
            {
                Ticket = mapper.Map(ticket),
                LowStockWarnings = GetLowStockWarnings(line, workplace.WarnOnLowStock).ToArray()                
            };
        }

        /// <summary>
        /// A size id above zero means the product has a size chosen. Under a Lite licence this
        /// throws a DomainException with a localized message. For example, Size.Id 3 on Lite is
        /// rejected, while Size.Id 0 passes on any licence.
        /// </summary>
        private void EnsureLiteRestrictions(SoldProduct product)
        {
            if (product.Size.Id > 0 && licenseContainer.LicenseType == LicenseType.Lite)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_SIZE_AND_COLOR_NOT_ALLOWED_IN_LITE));
            }
        }

        /// <summary>
        /// When OwnerId is set, the new line is attached under that existing line; otherwise it is
        /// top-level. The warehouse is the one matching the sending POS and the ticket's sale
        /// center. Removed ingredients are converted to RemovedIngredient values before the ticket
        /// adds the line.
        /// </summary>
        private TicketLine AddLine(AddTicketLineRequest message, Ticket ticket, Domain.Ordering.SoldProduct product,
            System.Collections.Generic.IEnumerable<SoldProduct> addins, bool compactLines, int? seatNumber)
        {
            var ownerLine = message.OwnerId.HasValue ? ticket.GetLineById(message.OwnerId.Value) : null;
            int warehouseId = warehouseRepository.FindByPosAndSaleCenter(message.Sender.PosId.Value, ticket.SaleCenterId).Id;
            var line = ticket.AddLine(message.Sender.UserId.Value, warehouseId, product, addins.ToArray(), message.Quantity, ownerLine, message.PreparationNotes, 
                compactLines, message.CouponCode, message.RemovedIngredients.Select(x => new RemovedIngredient(x.ProductId, x.SaleFormatId, x.SaleFormatName)).ToArray(), seatNumber);

            Bus.Security.DTOs.AuditEventType type = product.SaleFormatId != 0 ? Bus.Security.DTOs.AuditEventType.Ticket_AddLine : Bus.Security.DTOs.AuditEventType.Ticket_AddLine;
            // A negative quantity is audited as a quantity change instead of an added line, so -1
            // logs Ticket_SetLineQuantity.
            if (message.Quantity < 0)
                type = Bus.Security.DTOs.AuditEventType.Ticket_SetLineQuantity;

            AuditLineAdded(message, type, ticket);

            return line;
        }

        /// <summary>
        /// Applies only to lines added inside a menu. The owner line and the product's group name
        /// are passed so the validator can check the requested quantity against that menu; lines
        /// without an owner skip the check.
        /// </summary>
        private void ValidateQuantity(AddTicketLineRequest message, Ticket ticket, SoldProduct product)
        {
            if (message.OwnerId.HasValue)
            {
                TicketLine ownerLine = ticket.GetLineById(message.OwnerId.Value);
                quantityValidator.AssertMenuItemQuantityIsValid(ticket, ownerLine, product.GroupName, 0, message.Quantity);
            }
       }

        private void AuditPreparationNoteIfRequired(AddTicketLineRequest message, Ticket ticket, TicketLine line)
        {
            // Any note text other than the empty string gets its own audit entry naming the ticket
            // and the newly added line.
            if (message.PreparationNotes != string.Empty)
            {
                auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.Ticket_AddNote, message, ticket.GlobalId).Text(Res.Msg.MSG_TICKET_LINE_NOTE_ADDED, Audit.String(ticket), message.PreparationNotes, Audit.String(line, false)));
            }
        }

        /// <summary>
        /// Returns nothing when the workplace has low-stock warnings turned off or when AddLine
        /// returned no line. Otherwise the stock service calculates warnings for that line.
        /// </summary>
        private System.Collections.Generic.IEnumerable<Bus.Warehouse.DTOs.LowStockWarningDTO> GetLowStockWarnings(TicketLine line, bool warnOnMinStock)
        {
            if (!warnOnMinStock)
            {
                return Enumerable.Empty<Bus.Warehouse.DTOs.LowStockWarningDTO>();
            }

            if (line == null)
            {
                return Enumerable.Empty<Bus.Warehouse.DTOs.LowStockWarningDTO>();
            }
            else
            {
                return (stockService.CalculateLowStockWarnings(line));
            }
        }

        /// <summary>
        /// The preparation order is looked up from the product's PreparationOrderId and shown in
        /// parentheses when found. The seat number becomes localized text only when given. Either
        /// part is an empty string otherwise, so the message still receives all its arguments.
        /// </summary>
        private void AuditLineAdded(AddTicketLineRequest message, Bus.Security.DTOs.AuditEventType type, Ticket ticket)
        {
            PreparationOrder preparation = preparationOrderRepository.FindById(message.Product.PreparationOrderId);
            string preparationStr = preparation != null ? string.Format("({0})", Audit.String(preparation)) : string.Empty;
            string seatNumber = message.SeatNumber != null ? Localize.Text(Res.Msg.MSG_SEAT_NUMBER, message.SeatNumber) : string.Empty;
            auditory.Register(Audit.Event(type, message, ticket.GlobalId).Text(Res.Msg.MSG_LINE_ADDED, Audit.String(ticket), message.Quantity, Audit.String(message.Product, message.Addins, message.CouponCode), preparationStr, seatNumber));
        }
    }
}
