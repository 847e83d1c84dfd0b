/*
 * Writes the ten VAT slots of a client-edited collection back onto the stored VAT entries and
 * records an audit event listing the updated entries. Unlike the edit and validate handlers, it
 * overrides Process and opens no transaction of its own. Slot N of the request is copied onto the
 * Nth entry returned by FindAll, so it relies on the same ordering that EditVatHandler used to
 * fill the slots.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Vat
{
    public class SaveVatHandler : AutoCommitMessageHandler<SaveVatRequest>
    {
        private readonly IVatRepository repository;
        private readonly IAuditEventDAO auditory;


        public SaveVatHandler(IVatRepository repository, IAuditEventDAO auditory)
        {
			this.repository = repository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(SaveVatRequest message)
        {
            var allVats = UpdateVats(message.Data);
            auditory.Register(Audit.Event(AuditEventType.Vats_Save, message)
                .Text(Res.Msg.MSG_VATS_SAVED)
                .Details(Audit.Details(allVats)));
            return new SaveVatResponse();
        }

        /// <summary>
        /// Needs at least ten stored entries or indexing throws. All entries from FindAll are
        /// returned for the audit details, including any past the tenth, which stay unchanged.
        /// </summary>
        private IEnumerable<CALVILIO.POS.Domain.Accounting.Vat> UpdateVats(VatCollectionDTO dto)
        {
            var vats = repository.FindAll();
            UpdateVat(vats[0], dto.Vat1);
            UpdateVat(vats[1], dto.Vat2);
            UpdateVat(vats[2], dto.Vat3);
            UpdateVat(vats[3], dto.Vat4);
            UpdateVat(vats[4], dto.Vat5);
			UpdateVat(vats[5], dto.Vat6);
            UpdateVat(vats[6], dto.Vat7);
            UpdateVat(vats[7], dto.Vat8);
			UpdateVat(vats[8], dto.Vat9);
            UpdateVat(vats[9], dto.Vat10);
			
            return vats;
        }

        /// <summary>
        /// Copies every editable field. The name is trimmed before storing, so " IVA " is saved as
        /// "IVA", and a null name throws. The Id is not copied.
        /// </summary>
        private static void UpdateVat(CALVILIO.POS.Domain.Accounting.Vat vat, VatDTO vatDTO)
        {
            vat.Name = vatDTO.Name.Trim();
            vat.VatPercentage = vatDTO.VatPercentage;
            vat.Enabled = vatDTO.Enabled;
            vat.SurchargePercentage = vatDTO.SurchargePercentage;
            vat.VatType = vatDTO.VatType;
        }
    }
}
