/*
 * Validates a sale center being edited and collects every problem as a localized notification tied
 * to a property name, instead of stopping at the first one. Handle runs the validators in a fixed
 * order inside one transaction, and each appends to a shared message list. They read the request
 * DTO and load warehouses, price lists, POS, sale formats and other sale centers through the
 * injected repositories. An empty message array in the response means the sale center passed.
 * ValidateKitchenPrinters is public and static, so it can also be called with any POS collection
 * and message list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SaleCenters
{
    public class ValidateSaleCenterHandler : AbstractMessageHandler<ValidateSaleCenterRequest>
    {
        private readonly ISaleCenterRepository repository;
        private readonly IPriceListRepository priceListRepository;
        private readonly IWarehouseRepository warehouseRepository;
        private readonly IPosRepository posRepository;
        private readonly ISaleFormatRepository saleFormatRepository;

        public ValidateSaleCenterHandler(
            ISaleCenterRepository repository,
            IPriceListRepository priceListRepository,
            IWarehouseRepository warehouseRepository,
            IPosRepository posRepository,
            ISaleFormatRepository saleFormatRepository)
        {
            this.repository = repository;
            this.priceListRepository = priceListRepository;
            this.warehouseRepository = warehouseRepository;
            this.posRepository = posRepository;
            this.saleFormatRepository = saleFormatRepository;
        }

        /// <summary>
        /// Every validator runs even when an earlier one has already added messages. The few early
        /// returns only skip checks within the same validator.
        /// </summary>
        public override AbstractMessage Handle(ValidateSaleCenterRequest request)
        {
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var messages = new List<NotificationMessageDTO>();

                ValidateSaleCenterSettings(request.Data, messages);
                ValidateMinTableCompanionAmount(request.Data, messages);
                ValidateSaleLocations(request.Data, messages);
                ValidateWarehouseAndPosGroups(request.Data, messages);
                ValidateGuestFee(request.Data, messages);
                ValidatePriceList(request.Data, messages);
                ValidatePosGroups(request.Data, messages);

                var response =
                    new ValidateSaleCenterResponse { Notification = new NotificationDTO { Messages = messages.ToArray() } };

                // The commit happens whether or not validation produced messages. The transaction
                // only wraps the repository reads done while validating.
                tx.Commit();

                return response;
            }
        }

        private void ValidatePosGroups(SaleCenterForEditionDTO data, List<NotificationMessageDTO> messages)
        {
            // With ValidForAllPosGroups set, the groups the center would actually reach are the
            // existing ones, so those are checked in place of the selected list. Grouping by
            // WorkplaceId gives one bucket per distinct workplace.
            var workplacesWithPossibleConflicts = (
                data.ValidForAllPosGroups ? data.ExistingPosGroups : data.ValidPosGroups).GroupBy(x => x.WorkplaceId);
            // For example, groups in workplaces 1, 1 and 2 give two buckets and the message. An
            // empty group list gives zero buckets and goes on to the printer check.
            if (workplacesWithPossibleConflicts.Count() > 1)
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = data.ValidForAllPosGroups ? "ValidForAllPosGroups" : "ValidPosGroups",
                    MessageText = Localize.Text(
                        Msg.MSG_SALE_CENTER_CANNOT_BE_ASSIGNED_TO_MORE_THAN_ONE_WORKPLACE)
                });
                // The kitchen printer check is skipped here because it compares against the
                // workplaces of the selected groups, which already conflict.
                return;
            }

            var allPos = posRepository.FindAll();

            ValidateKitchenPrinters(data, allPos, messages);
        }

        public static void ValidateKitchenPrinters(SaleCenterForEditionDTO newSaleCenter, IEnumerable<PosBase> allPos,
            IList<NotificationMessageDTO> messages)
        {
            // A center valid for all POS groups reaches every workplace, so no kitchen printer
            // assignment can fall outside it.
            if (newSaleCenter.ValidForAllPosGroups)
            {
                return;
            }

            // Only POS that have at least one kitchen printer listing this sale center's Id are
            // examined. Each such POS whose group's workplace is not among the center's selected
            // workplaces gets its own message naming that POS.
            allPos
                .Where(p => p.KitchenPrinters.Any(kp => IsAssignedToSaleCenter(kp, newSaleCenter)))
                .Each(pos =>
                {
                    // GetWorkplaceIds is evaluated again for each POS. With no selected groups it
                    // yields nothing, so every POS found above is reported.
                    if (!GetWorkplaceIds(newSaleCenter).Contains(pos.Group.Workplace.Id))
                    {
                        messages.Add(new NotificationMessageDTO
                        {
                            PropertyName = "ValidPosGroups",
                            MessageText = Localize.Text(
                                Msg.MSG_SALE_CENTER_IS_BEEN_USED_FOR_SOME_POS_KITCHEN_PRINTER, pos.Name)
                        });
                    }
                });
        }

        private static bool IsAssignedToSaleCenter(CALVILIO.POS.Domain.Kitchen.Printers.KitchenPrinter printer,
            SaleCenterForEditionDTO saleCenter)
        {
            return printer.ValidSaleCenters.Any(sc => sc.Id == saleCenter.Id);
        }

        private static IEnumerable<int> GetWorkplaceIds(SaleCenterForEditionDTO saleCenter)
        {
            return saleCenter.ValidPosGroups.Select(pg => pg.WorkplaceId);
        }

        private void ValidatePriceList(SaleCenterForEditionDTO data, List<NotificationMessageDTO> messages)
        {
            // An Id of 0 is treated the same as no price list chosen.
            if (data.DefaultPriceList == null || data.DefaultPriceList.Id == 0)
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "DefaultPriceList",
                    MessageText = Localize.Text(Msg.MSG_PRICE_LISTS_MUST_BE_SELECTED)
                });
            }
        }

        private static void ValidateSaleLocations(SaleCenterForEditionDTO data, List<NotificationMessageDTO> messages)
        {
            // Returning here leaves at most one Locations message, so the duplicate check never
            // runs on an empty array.
            if (data.Locations.Length == 0)
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Locations",
                    MessageText = Localize.Text(Msg.MSG_LOCATIONS_SHOULD_HAVE_AT_LEAST_ONE)
                });

                return;
            }

            if (data.Locations.HasDuplicates())
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Locations",
                    MessageText = Localize.Text(Msg.MSG_LOCATIONS_SHOULD_BE_UNIQUE)
                });
            }
        }

        private void ValidateSaleCenterSettings(SaleCenterForEditionDTO data, List<NotificationMessageDTO> messages)
        {
            // Trim makes a whitespace-only default text count as empty.
            if (string.IsNullOrEmpty(data.Style.Text.DefaultValue.Trim()))
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Style.Text",
                    MessageText = Localize.Text(Msg.MSG_SALE_CENTER_STYLE_TEXT_SHOULD_NOT_BE_EMPTY)
                });
            }

            // Starting the ticket as a take-out order is only accepted when both the friendly-name
            // prompt and the table-companions prompt are set to Never.
            if (data.StartTakeOutOrderOnOpenTicket &&
                (data.AskForFriendlyName != WhenAskForFriendlyName.Never ||
                 data.AskForTableCompanions != WhenAskForTableCompanions.Never))
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "StartTakeOutOrderOnOpenTicket",
                    MessageText = Localize.Text(
                        Msg.MSG_SALE_CENTER_CANOT_ASK_FOR_FRIENDLY_NAME_OR_TABLE_COMPANIONS_WHEN_STARTS_WITH_TAKE_OUT_ORDER)
                });
            }

            if (string.IsNullOrEmpty(data.Name.Trim()))
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Name",
                    MessageText = Localize.Text(Msg.MSG_SALE_CENTER_NAME_SHOULD_NOT_BE_EMPTY)
                });

                // The duplicate-name check is skipped for a blank name, since it compares trimmed
                // names and every blank name would match.
                return;
            }

            ValidateDuplicatedName(data, messages);
        }

        private void ValidateMinTableCompanionAmount(SaleCenterForEditionDTO data, List<NotificationMessageDTO> messages)
        {
            // The minimum amount only matters when table companions are asked for, so it is not
            // checked otherwise.
            if (data.AskForTableCompanions == WhenAskForTableCompanions.Never)
            {
                return;
            }

            // Zero is accepted without the decimal check. The two checks are independent, so one
            // negative value with too many decimals gets both messages.
            if (data.MinTableCompanionAmount != 0 && data.MinTableCompanionAmount.DecimalPlaces() > 2)
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "MinTableCompanionAmount",
                    MessageText = Localize.Text(Msg.MSG_INVALID_NUMBER_OF_DECIMAL_PLACES, Currency.DecimalDigits)
                });
            }

            if (data.MinTableCompanionAmount < 0)
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "MinTableCompanionAmount",
                    MessageText = Localize.Text(Msg.MSG_VALUE_MUST_BE_GREATER_OR_EQUALS_THAN_ZERO)
                });
            }
        }

        private void ValidateGuestFee(SaleCenterForEditionDTO data, List<NotificationMessageDTO> messages)
        {
            if (GuestFeeMustBeValidated(data))
            {
                var tableServiceProduct = data.GuestFee;

                // Without a default price list there is no ticket type to match. That case is left
                // to ValidatePriceList.
                var notContainsPrice = data.DefaultPriceList == null ? null : priceListRepository.FindAll()
                    .Where(x => x.TicketType == data.DefaultPriceList.TicketType)
                    .FirstOrDefault(x => !x.HasPrice(tableServiceProduct.FormatId, SaleFormatRole.Main));

                // Only the first price list of the same ticket type that lacks a Main-role price
                // for the guest fee format is named, even when several lack it.
                if (notContainsPrice != null)
                {
                    messages.Add(new NotificationMessageDTO
                    {
                        PropertyName = "GuestFee",
                        MessageText = Localize.Text(Msg.MSG_TABLE_SERVICE_PRODUCT_SHOULD_HAVE_PRICE, notContainsPrice.Name)
                    });
                }

                // This check runs whether or not a price list was reported above.
                var saleFormat = saleFormatRepository.FindById(tableServiceProduct.FormatId);
                if (saleFormat.Product.Is<Product>() && saleFormat.Product.As<Product>().HasLotControlOnSale)
                {
                    messages.Add(new NotificationMessageDTO
                    {
                        PropertyName = "GuestFee",
                        MessageText = Localize.Text(Msg.MSG_TABLE_SERVICE_PRODUCT_SHOULD_NOT_HAVE_LOT_ON_SALE)
                    });
                }
            }
        }

        private bool GuestFeeMustBeValidated(SaleCenterForEditionDTO data)
        {
            // A guest fee counts only when table companions can be asked for and a sale format
            // with a positive FormatId is chosen.
            return data.AskForTableCompanions != WhenAskForTableCompanions.Never && data.GuestFee != null &&
                   data.GuestFee.FormatId > 0;
        }

        private void ValidateWarehouseAndPosGroups(SaleCenterForEditionDTO data, List<NotificationMessageDTO> messages)
        {
            if (data.Warehouse == null || data.Warehouse.Id == 0)
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Warehouse",
                    MessageText = Localize.Text(Msg.MSG_SALE_CENTER_MUST_HAVE_A_WAREHOUSE)
                });

                // Without a warehouse Id there is nothing to load, so the subset check is skipped.
                return;
            }

            var warehouse = warehouseRepository.FindById(data.Warehouse.Id);

            if (!data.PosGroupsAreASubsetOf(warehouse))
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Warehouse",
                    MessageText = Localize.Text(Msg.MSG_THIS_SALE_CENTER_MUST_HAVE_POS_GROUPS_VALID_FOR_SELECTED_WAREHOUSE)
                });
            }
        }

        private void ValidateDuplicatedName(SaleCenterForEditionDTO dto, List<NotificationMessageDTO> messages)
        {
            // The candidates are other sale centers, by Id, that reach at least one POS group and
            // whose names match after lowercasing and trimming. For example, " Bar " matches
            // "bar".
            var repeatedNames = repository.FindAll()
                .Where(sc => sc.ValidForAllPosGroups || sc.ValidPosGroups.Any())
                .Where(x => x.Name.ToLower().Trim() == dto.Name.ToLower().Trim() && !(x.Id == dto.Id)).ToArray();

            if (!repeatedNames.Any())
            {
                return;
            }

            // A center with no POS groups that is not valid for all cannot clash with anything,
            // whatever its name.
            if (!dto.ValidForAllPosGroups && !dto.ValidPosGroups.Any())
            {
                return;
            }

            // Two centers valid for all POS groups cannot share a name. This returns so the same
            // name gets only one message.
            if (dto.ValidForAllPosGroups && repeatedNames.Any(sc => sc.ValidForAllPosGroups))
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Name",
                    MessageText = Localize.Text(Msg.MSG_SALE_CENTER_NAME_SHOULD_BE_UNIQUE)
                });
                return;
            }

            // For restricted centers, uniqueness is only checked within a workplace, judged by the
            // first POS group of each side. For example, an edited "Bar" whose first group is in
            // workplace 3 clashes with an existing "bar" whose first group is in workplace 3, but
            // not with one in workplace 4.
            if (dto.ValidPosGroups.Any()
                && repeatedNames.Where(sc => !sc.ValidForAllPosGroups).Any(sc =>
                    sc.ValidPosGroups.First().Workplace.Id == dto.ValidPosGroups.First().WorkplaceId))
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Name",
                    MessageText = Localize.Text(Msg.MSG_SALE_CENTER_NAME_SHOULD_BE_UNIQUE_IN_WORKPLACE, dto.ValidPosGroups.First().Workplace)
                });
            }
        }
    }
}
