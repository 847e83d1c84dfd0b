/*
 * Checks a supplier edition DTO before it is saved and returns every problem found as notification
 * messages. Validation is field by field: the CIF first, then the fiscal name. Each field gets an
 * emptiness check and a case-insensitive uniqueness check against all stored suppliers. Each
 * message names the property it belongs to, and an empty message list means the data passed.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Suppliers
{
    public class ValidateSupplierHandler : AbstractMessageHandler<ValidateSupplierRequest>
    {
        private readonly ISupplierRepository repository;

        public ValidateSupplierHandler(ISupplierRepository repository)
        {
            this.repository = repository;
        }

        public override AbstractMessage Handle(ValidateSupplierRequest request)
        {
            // Unlike the auto-commit handlers, this one overrides Handle and opens its own
            // transaction from the current unit of work for the repository reads.
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                var messages = new List<NotificationMessageDTO>();

                ValidateCif(request.Data, messages);
                ValidateFiscalName(request.Data, messages);

                var resp = new ValidateSupplierResponse
                {
                    Notification = new NotificationDTO
                    {
                        Messages = messages.ToArray()
                    }
                };
                
                // The commit comes after the response is built and before it is returned, while
                // the transaction is still open.
                transaction.Commit();
                
                return resp;
            }
        }

        private void ValidateFiscalName(SupplierForEditionDTO data, ICollection<NotificationMessageDTO> messages)
        {
            if (string.IsNullOrEmpty(data.FiscalName.Trim()))
            {
                messages.Add(new NotificationMessageDTO
                    { 
                        PropertyName = "FiscalName",
                        MessageText = Localize.Text(Msg.MSG_FISCALNAME_MUST_NOT_BE_EMPTY) 
                    });
            }
            // The match ignores case, and the candidate is trimmed while stored names are compared
            // as stored. A stored "Acme SL" therefore clashes with " acme sl ". The id check
            // excludes the supplier being edited, so an update does not clash with itself.
            if(repository.FindAll().Any(s => s.FiscalName.ToLower() == data.FiscalName.Trim().ToLower() && s.Id != data.Id))
            {
                messages.Add(new NotificationMessageDTO(){PropertyName = "FiscalName",
                    MessageText = Localize.Text(Msg.MSG_FISCALNAME_MUST_BE_UNIQUE)});
            }
        }

        private void ValidateCif(SupplierForEditionDTO data, ICollection<NotificationMessageDTO> messages)
        {
            // A null CIF counts as empty.
            if (string.IsNullOrEmpty((data.Cif ?? "").Trim()))
            {
                messages.Add(new NotificationMessageDTO
                    { 
                        PropertyName = "Cif",
                        MessageText = Localize.Text(Msg.MSG_CIF_CANNOT_BE_EMPTY) 
                    });
            }
            // Both checks can fire for one CIF. An empty CIF also matches any other supplier whose
            // CIF is null or empty, which adds the uniqueness message as well.
            if(repository.FindAll().Any(s => (s.Cif ?? "").ToLower() == (data.Cif ?? "").Trim().ToLower() && s.Id != data.Id))
            {
                messages.Add(new NotificationMessageDTO { PropertyName = "Cif", 
                    MessageText = Localize.Text(Msg.MSG_SUPPLIER_CIF_MUST_BE_UNIQUE) });
            }
        }
    }
}
