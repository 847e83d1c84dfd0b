/*
 * Saves a supplier from its edition DTO and records an audit event. GetSupplier either builds a
 * new Supplier or loads the existing one. It copies every editable field from the DTO, resolves
 * the selected POS groups by id and rebuilds the contact persons. Process then saves the result
 * and registers the audit entry with the supplier's string form and details.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Suppliers
{
    public class SaveSupplierHandler : 
        AutoCommitMessageHandler<SaveSupplierRequest>
    {
        private readonly IMapper<AddressDTO, Address> addressMapper;
        private readonly ISupplierRepository repository;
        private readonly IAuditEventDAO auditory;
        private readonly IPosGroupRepository posGroupRepository;

        public SaveSupplierHandler(IMapper<AddressDTO, Address> addressMapper, ISupplierRepository repository, 
                                   IAuditEventDAO auditory, IPosGroupRepository posGroupRepository)
        {
            this.addressMapper = addressMapper;
            this.repository = repository;
            this.auditory = auditory;
            this.posGroupRepository = posGroupRepository;
        }

        protected override AbstractMessage Process(SaveSupplierRequest request)
        {
            // All DTO-to-entity copying happens in GetSupplier, so Process only saves and audits.
            var supplier = GetSupplier(request.Data);

            repository.Save(supplier);

            auditory.Register(Audit.Event(AuditEventType.Supplier_Save, request)
                .Text(Msg.MSG_SUPPLIER_SAVED, Audit.String(supplier))
                .Details(Audit.Details(supplier)));

            return new SaveSupplierResponse();
        }

        private Supplier GetSupplier(SupplierForEditionDTO dto)
        {
            // An id of 0 means a new supplier; any other id loads the stored one, whose fields are
            // then overwritten.
            var supplier = dto.Id == 0 ? new Supplier() : this.repository.FindById(dto.Id);

            // Text identity fields are trimmed, so " ACME " is stored as "ACME". AccountCode and
            // Notes are copied as given.
            supplier.BusinessName = dto.BusinessName.Trim();
            supplier.Cif = dto.Cif.Trim();
            supplier.Email = dto.Email.Trim();
            supplier.FiscalName = dto.FiscalName.Trim();
            supplier.Telephone = dto.Telephone.Trim();
            supplier.Web = dto.Web.Trim();
            supplier.Address = addressMapper.Map(dto.Address);
            supplier.ApplySurcharge = dto.ApplySurcharge;
            supplier.AccountCode = dto.AccountCode;
            supplier.Notes = dto.Notes;
            supplier.ShowSupplierProductsInPurchaseDocumentOnly = dto.ShowSupplierProductsInPurchaseDocumentOnly;
            supplier.WarnIfPurchaseDocumentAlreadyExists = dto.WarnIfPurchaseDocumentAlreadyExists;

            // Each selected group is looked up by id, and ids that find nothing are dropped. For
            // example, ids [3, 9] with 9 missing yield one group. ToArray resolves them all before
            // the current groups are cleared.
            var posGroups = dto.ValidPosGroups.Select(x => posGroupRepository.FindById(x.Id)).Where(x => x != null).ToArray();
            supplier.ValidForAllPosGroups = dto.ValidForAllPosGroups;
            // Clearing before adding makes the DTO's selection replace the old set rather than
            // merge with it.
            supplier.ClearPosGroups();
            supplier.AddPosGroups(posGroups);
            
            // Each contact person gets its own mapped address and the ids of its warehouses. The
            // finished array is handed as a whole to SetContactPersons.
            var contacts = dto.ContactPersons.Select(c => new ContactPerson(c.Name, c.Telephone, c.Email, addressMapper.Map(c.Address),
                c.Warehouses.Select(x => x.Id).ToArray())).ToArray();

            supplier.SetContactPersons(contacts);
            supplier.HidePrices = dto.HidePrices;
            
            return supplier;
        }
    }
}
