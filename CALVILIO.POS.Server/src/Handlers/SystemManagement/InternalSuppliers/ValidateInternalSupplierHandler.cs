/*
 * Checks an internal supplier editing DTO without changing anything and returns every problem
 * found as a notification message keyed by DTO property name, so several messages may share one
 * property. Each referenced entity is looked up by id and tested for existence and, where it has
 * one, for a POS-group restriction that must include the request's workplace; entities valid for
 * all POS groups pass that test. The supplier must also be unused by any other internal supplier.
 * An empty message array means the data passed all checks.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

using System.Collections.Generic;
using System.Linq;

using AbstractMessage = CALVILIO.POS.Bus.Common.Messages.AbstractMessage;
using Msg = CALVILIO.POS.Common.Localization.Res.Msg;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.InternalSuppliers
{
	public class ValidateInternalSupplierHandler : AbstractMessageHandler<ValidateInternalSupplierRequest>
	{
		private readonly IInternalSupplierRepository internalSupplierRepository;

		private readonly ISaleCenterRepository saleCenterRepository;

		private readonly IPosRepository posRepository;
		private readonly IPriceListRepository priceListRepository;
		private readonly ISupplierRepository supplierRepository;
		private readonly IUserRepository userRepository;

		public ValidateInternalSupplierHandler(
			IInternalSupplierRepository internalSupplierRepository,
			ISaleCenterRepository saleCenterRepository,
			IPosRepository posRepository,
			IPriceListRepository priceListRepository,
			ISupplierRepository supplierRepository,
			IUserRepository userRepository)
		{
			this.internalSupplierRepository = internalSupplierRepository;

			this.saleCenterRepository = saleCenterRepository;

			this.posRepository = posRepository;
			this.priceListRepository = priceListRepository;
			this.supplierRepository = supplierRepository;
			this.userRepository = userRepository;
		}

		public override AbstractMessage Handle(ValidateInternalSupplierRequest message)
		{
			// Excluding the request's own Id lets an edited record keep its supplier; a new record
			// has Id 0, so it is compared against all stored ones. If records 4 and 9 already use
			// the supplier, the message lists "4, 9".
			var internalSuppliers = this.internalSupplierRepository.FindAll()
				.Where(x => x.Supplier.Id == message.Data.Supplier.Id
					&& x.Id != message.Data.Id).ToArray();

			List<NotificationMessageDTO> messages = new List<NotificationMessageDTO>();

			if(internalSuppliers.Any())
			{
				messages.Add(new NotificationMessageDTO
				{
					PropertyName = nameof(InternalSupplierForEditionDTO.Supplier),
					MessageText = Localize.Text(Msg.MSG_INTERNAL_SUPPLIER_SUPPLIER_CANNOT_BE_REPEATED, string.Join(", ", internalSuppliers.Select(x => x.Id)))
				});
			}

			// Only the sale center id of the location is checked; the center and location names in
			// the DTO are not compared.
			var saleCenter = this.saleCenterRepository.FindById(message.Data.Location.SaleCenterId);
		
			if(saleCenter == null)
				messages.Add(new NotificationMessageDTO { PropertyName = nameof(InternalSupplierForEditionDTO.Location), MessageText = Localize.Text(Msg.MSG_INTERNAL_SUPPLIER_LOCATION_BELONGS_TO_A_NON_EXISTING_SALE_CENTER) });

			// The null guard keeps a missing sale center from also producing this message, so only
			// the existence message is reported then.
			if(saleCenter != null && !saleCenter.ValidForAllPosGroups && saleCenter.ValidPosGroups.None(x => x.Workplace.Id == message.Data.Workplace.Id))
				messages.Add(new NotificationMessageDTO { PropertyName = nameof(InternalSupplierForEditionDTO.Location), MessageText = Localize.Text(Msg.MSG_INTERNAL_SUPPLIER_LOCATION_MUST_BE_VALID_FOR_WORKPLACE) });

			var pos = this.posRepository.FindById(message.Data.Pos.Id);

			if(pos == null)
				messages.Add(new NotificationMessageDTO { PropertyName = nameof(InternalSupplierForEditionDTO.Pos), MessageText = Localize.Text(Msg.MSG_INTERNAL_SUPPLIER_POS_MUST_EXIST) });

			// When no POS is found, the null-conditional yields null, which differs from any
			// workplace id, so this message is added next to the must-exist one.
			if(pos?.Group.Workplace.Id != message.Data.Workplace.Id)
				messages.Add(new NotificationMessageDTO { PropertyName = nameof(InternalSupplierForEditionDTO.Pos), MessageText = Localize.Text(Msg.MSG_INTERNAL_SUPPLIER_POS_MUST_BELONG_TO_WORKPLACE) });

			var priceList = this.priceListRepository.FindById(message.Data.PriceList.Id);

			if(priceList == null)
				messages.Add(new NotificationMessageDTO { PropertyName = nameof(InternalSupplierForEditionDTO.PriceList), MessageText = Localize.Text(Msg.MSG_INTERNAL_SUPPLIER_PRICE_LIST_MUST_EXIST) });

			// For a missing price list the left side is null, and null == false is false, so this
			// check is skipped; it is also skipped for lists valid for all POS groups.
			if(priceList?.ValidForAllPosGroups == false && priceList.ValidPosGroups.None(x => x.Workplace.Id == message.Data.Workplace.Id))
				messages.Add(new NotificationMessageDTO { PropertyName = nameof(InternalSupplierForEditionDTO.PriceList), MessageText = Localize.Text(Msg.MSG_INTERNAL_SUPPLIER_PRICE_LIST_MUST_BE_VALID_FOR_WORKPLACE) });

			// A missing price list also fails this check, because null differs from TicketType.VatNotIncluded.
			if(priceList?.TicketType != CALVILIO.POS.Common.Restaurant.TicketType.VatNotIncluded)
				messages.Add(new NotificationMessageDTO { PropertyName = nameof(InternalSupplierForEditionDTO.PriceList), MessageText = Localize.Text(Msg.MSG_INTERNAL_SUPPLIER_PRICE_LIST_MUST_BE_VAT_NOT_INCLUDED) });

			var supplier = this.supplierRepository.FindById(message.Data.Supplier.Id);

			if(supplier == null)
				messages.Add(new NotificationMessageDTO { PropertyName = nameof(InternalSupplierForEditionDTO.Supplier), MessageText = Localize.Text(Msg.MSG_INTERNAL_SUPPLIER_SUPPLIER_MUST_EXIST) });

			if(supplier != null && !supplier.ValidForAllPosGroups && supplier.ValidPosGroups.None(x => x.Workplace.Id == message.Data.Workplace.Id))
				messages.Add(new NotificationMessageDTO { PropertyName = nameof(InternalSupplierForEditionDTO.Supplier), MessageText = Localize.Text(Msg.MSG_INTERNAL_SUPPLIER_SUPPLIER_MUST_BE_VALID_FOR_WORKPLACE) });

			// Comparing with true turns a null supplier into false, so only an existing supplier
			// with surcharge set adds this message.
			if(supplier?.ApplySurcharge == true)
				messages.Add(new NotificationMessageDTO { PropertyName = nameof(InternalSupplierForEditionDTO.Supplier), MessageText = Localize.Text(Msg.MSG_INTERNAL_SUPPLIER_SUPPLIER_CANNOT_APPLY_SURCHARGE) });

			var user = this.userRepository.FindById(message.Data.User.Id);

			if(user == null)
				messages.Add(new NotificationMessageDTO { PropertyName = nameof(InternalSupplierForEditionDTO.User), MessageText = Localize.Text(Msg.MSG_INTERNAL_SUPPLIER_USER_MUST_EXIST) });

			if(user != null && !user.ValidForAllPosGroups && user.ValidPosGroups.None(x => x.Workplace.Id == message.Data.Workplace.Id))
				messages.Add(new NotificationMessageDTO { PropertyName = nameof(InternalSupplierForEditionDTO.User), MessageText = Localize.Text(Msg.MSG_INTERNAL_SUPPLIER_USER_MUST_BE_VALID_FOR_WORKPLACE) });

			// Messages come back in check order: supplier uniqueness, location, POS, price list,
			// supplier, then user.
			return new ValidateInternalSupplierResponse
			{
				Notification = new NotificationDTO { Messages = messages.ToArray() }
			};
		}
	}
}
