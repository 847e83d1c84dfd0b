/*
 * Turns an editing DTO into an InternalSupplier, stores it and records an audit event with its
 * details. GetInternalSupplier chooses between a new entity and the stored one, then replaces
 * every reference from the DTO by looking each id up in its own repository. Process saves the
 * result and audits it afterwards. No checks are made here; the rules on those references are in
 * ValidateInternalSupplierHandler.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

using static CALVILIO.POS.Common.Localization.Res.Msg;
using static CALVILIO.POS.Server.Services.Audit;

using AbstractMessage = CALVILIO.POS.Bus.Common.Messages.AbstractMessage;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.InternalSuppliers
{
	public class SaveInternalSupplierHandler : AutoCommitMessageHandler<SaveInternalSupplierRequest>
	{
		private readonly IInternalSupplierRepository repository;

		private readonly IPosRepository posRepository;
		private readonly IPriceListRepository priceListRepository;
		private readonly ISupplierRepository supplierRepository;
		private readonly IUserRepository userRepository;
		private readonly IWorkplaceRepository workplaceRepository;

		private readonly IAuditEventDAO auditory;

		public SaveInternalSupplierHandler(
			IInternalSupplierRepository repository,
			IAuditEventDAO auditory,
			IPosRepository posRepository,
			IPriceListRepository priceListRepository,
			ISupplierRepository supplierRepository,
			IUserRepository userRepository,
			IWorkplaceRepository workplaceRepository)
		{
			this.repository = repository;
			this.auditory = auditory;

			this.posRepository = posRepository;
			this.priceListRepository = priceListRepository;
			this.supplierRepository = supplierRepository;
			this.userRepository = userRepository;
			this.workplaceRepository = workplaceRepository;
		}

		protected override AbstractMessage Process(SaveInternalSupplierRequest request)
		{
			InternalSupplier internalSupplier = this.GetInternalSupplier(request.Data);

			this.repository.Save(internalSupplier);

			// With Audit statically imported, Event, String and Details here are Audit members,
			// not System.String; the saved entity supplies both the message argument and the
			// detail list.
			this.auditory.Register(Event(AuditEventType.InternalSupplier_Save, request)
				.Text(MSG_INTERNAL_SUPPLIER_SAVED, String(internalSupplier))
				.Details(Details(internalSupplier)));

			return new SaveInternalSupplierResponse();
		}

		private InternalSupplier GetInternalSupplier(InternalSupplierForEditionDTO dto)
		{
			// Id 0 marks a new record, which is what the create and duplicate handlers send; any
			// other Id loads the stored entity, whose fields are all overwritten below.
			InternalSupplier internalSupplier = dto.Id == 0 ? new InternalSupplier() : this.repository.FindById(dto.Id);

			internalSupplier.Pos = this.posRepository.FindById(dto.Pos.Id);
			internalSupplier.PriceList = this.priceListRepository.FindById(dto.PriceList.Id);

			// Location is not looked up in a repository; a new DefaultLocation is built from the
			// three values the DTO carries.
			internalSupplier.Location = new DefaultLocation(dto.Location.SaleCenterId, dto.Location.SaleCenterName, dto.Location.SaleLocationName);

			internalSupplier.Supplier = this.supplierRepository.FindById(dto.Supplier.Id);
			internalSupplier.User = this.userRepository.FindById(dto.User.Id);
			internalSupplier.Workplace = this.workplaceRepository.FindById(dto.Workplace.Id);

			return internalSupplier;
		}
	}
}
