/*
 * Builds a TicketLineDTO from a TicketLine. It maps the product and each add-in through the
 * injected SoldProduct mapper and flattens the preparation order, applied offer and named discount
 * into plain fields. It also looks up the line's user by UserId to add a display name, so each
 * call makes one repository lookup.
 */
using System.Linq;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class TicketLineToTicketLineDTOMapper : IMapper<TicketLine, TicketLineDTO>
    {
        private readonly IMapper<SoldProduct, SoldProductDTO> mapper;
        private readonly IUserRepository userRepository;

        public TicketLineToTicketLineDTOMapper(IMapper<SoldProduct, SoldProductDTO> mapper, IUserRepository userRepository)
        {
            this.mapper = mapper;
            this.userRepository = userRepository;
        }

        /// <summary>
        /// Notes are split on CR and LF as separate characters, with empty entries removed, so
        /// "a\r\nb" and "a\n\nb" both give ["a","b"]. OwnerId is null when the line has no owner.
        /// </summary>
        public TicketLineDTO Map(TicketLine source)
        {
            // If no user matches UserId, UserName becomes an empty string through the
            // null-conditional below.
            var user = userRepository.FindById(source.UserId);

            // AppliedDiscountMode is null only when the named discount is the
            // AppliedNamedDiscount.Null instance, which lets clients tell "no discount" from a
            // real mode. HasDiscountPercentage is filled from HasDiscountRate.
            return new TicketLineDTO
            {
                Id = source.Id,
                Product = mapper.Map(source.Product),
                Addins = source.Addins.Select(p => mapper.Map(p)).ToArray(),
                Quantity = source.Quantity,
                UnitPrice = source.UnitPrice,
                TotalAmount = source.TotalAmount,
                HasNotes = source.HasNotes,
                Notes = source.Notes.Split("\r\n".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries),
                CashDiscount = source.CashDiscount,
                CashDiscountRate = source.CashDiscountRate,
                HasCashDiscount = source.HasCashDiscount,
                DiscountPercentage = source.DiscountPercentage,
                DiscountRate = source.DiscountRate,
                DiscountPercentageInCash = source.DiscountPercentageInCash,
                HasDiscountPercentage = source.HasDiscountRate,
                PreparationOrderId = source.PreparationOrder.Id,
                PreparationOrderName = source.PreparationOrder.Name,
                PreparationOrderCanBeRequested = source.PreparationOrder.CanBeRequested,
                RemovedIngredients = source.RemovedIngredients.Select(r => new RemovedIngredientDTO { SaleFormatName = r.SaleFormatName, SaleFormatId = r.SaleFormatId, ProductId = r.ProductId }).ToArray(),
                AppliedOfferCode = source.AppliedOffer.Code,
                AppliedDiscountCode = source.AppliedNamedDiscount.Code,
                AppliedDiscountMode = source.AppliedNamedDiscount == Domain.Offers.AppliedNamedDiscount.Null ? (DiscountMode?) null : source.AppliedNamedDiscount.Mode,
                AppliedDiscountId = source.AppliedNamedDiscount.Id,
                Status = source.Status,
                HasBeenPrinted = source.HasBeenPrinted,
                OwnerId = source.Owner == null ? (int?) null : source.Owner.Id,
                Type = source.Type,
                UserId = source.UserId,
                UserName = user?.Name ?? string.Empty,
                ConsumedCouponCode = source.ConsumedCouponCode,
                SeatNumber = source.SeatNumber,
                HasBeenRequested = source.HasBeenRequested
            };
        }
    }
}
