/*
 * Checks an edited VAT collection without touching storage and returns the problems as
 * notification messages keyed like "Vat3.Name". Handle flattens the ten slots into one sequence
 * and runs per-entry checks that also compare each entry with all the others. It then requires
 * that at least one entry is enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Vat
{
    public class ValidateVatHandler : AbstractMessageHandler<ValidateVatRequest>
    {
        public override AbstractMessage Handle(ValidateVatRequest message)
        {
            using (var transaction = UnitOfWork.Current.BeginTransaction())
            {
                var messages = new List<NotificationMessageDTO>();
                var anEnabledVatExists = false;
                var vats = GetVats(message);
                foreach (var vat in vats)
                {
                    Validate(vats, vat, messages);
                    anEnabledVatExists = anEnabledVatExists || vat.Enabled;
                }
                if (!anEnabledVatExists)
                {
                    foreach (var vat in vats)
                    {
                        // When nothing is enabled, each of the ten slots gets its own Enabled
                        // message, so every row is flagged.
                        AddMessage(vat, "Enabled", Localize.Text(Res.Msg.MSG_AT_LEAST_ONE_VAT_MUST_BE_ENABLED), messages);
                    }
                }
				
                transaction.Commit();

                return new ValidateVatResponse
                {
                    Notification = new NotificationDTO { Messages = messages.ToArray() }
                };
            }
        }

        private static IEnumerable<VatDTO> GetVats(ValidateVatRequest message)
        {
            return new [] {
                message.Data.Vat1,
                message.Data.Vat2,
                message.Data.Vat3,
                message.Data.Vat4,
                message.Data.Vat5,
				message.Data.Vat6,
                message.Data.Vat7,
                message.Data.Vat8,
                message.Data.Vat9,
				message.Data.Vat10,
            };
        }

        /// <summary>
        /// The property path uses the DTO's Id, not its slot position: an entry with Id 3 and
        /// property "Name" yields "Vat3.Name".
        /// </summary>
        private static void AddMessage(VatDTO vat, string property, string message, ICollection<NotificationMessageDTO> messages)
        {
            messages.Add(new NotificationMessageDTO { PropertyName = string.Format("Vat{0}.{1}", vat.Id, property), MessageText = message });
        }

        /// <summary>
        /// Disabled entries are skipped entirely, both here and when looking for duplicates of
        /// other entries. A null name on an enabled entry throws at Trim.
        /// </summary>
        private static void Validate(IEnumerable<VatDTO> vatCollectionDTO, VatDTO vatDTO, ICollection<NotificationMessageDTO> messages)
        {
            if (!vatDTO.Enabled)
            {
                return;
            }
            if (string.IsNullOrEmpty(vatDTO.Name.Trim()))
            {
                AddMessage(vatDTO, "Name", Localize.Text(Res.Msg.MSG_VAT_NAME_MUST_NOT_BE_EMPTY), messages);
            }
            // Names match case-insensitively after trimming, and the check runs from both sides.
            // If "IVA" and " iva " are both enabled, each gets one message; three enabled entries
            // sharing a name each get two.
            foreach (var dto in vatCollectionDTO)
            {
                // Enabled is tested first, so the name of a disabled entry is never trimmed or
                // lowercased.
                if (dto.Enabled && dto.Id != vatDTO.Id && dto.Name.Trim().ToLower() == vatDTO.Name.Trim().ToLower())
                {
                    AddMessage(vatDTO, "Name", Localize.Text(Res.Msg.MSG_VAT_NAME_MUST_BE_UNIQUE), messages);
                }
            }
            if (vatDTO.VatPercentage < 0)
			{
                AddMessage(vatDTO, "VatPercentage", Localize.Text(Res.Msg.MSG_VAT_PERCENTAGE_CANNOT_BE_NEGATIVE), messages);
			}
            // The surcharge check reuses the negative-percentage text under its own property name.
            // Zero passes both percentage checks.
            if (vatDTO.SurchargePercentage < 0)
			{
                AddMessage(vatDTO, "SurchargePercentage", Localize.Text(Res.Msg.MSG_VAT_PERCENTAGE_CANNOT_BE_NEGATIVE), messages);
			}
        }
    }
}
