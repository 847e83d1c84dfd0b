using CALVILIO.Common.Validation;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Common.Localization;
using System;
using System.Linq;

namespace CALVILIO.POS.Server.Services.Impl
{
    /// <summary>
    /// Validation engine for point of sale group modification.
    /// </summary>
    public class PosGroupValidator : IPosGroupValidator
    {
        private readonly IPosGroupRepository posGroupRepository;

        /// <summary>
        /// POS group validor constructor
        /// </summary>
        /// <param name="posGroupRepository">Point of sale group repository</param>
        public PosGroupValidator(IPosGroupRepository posGroupRepository)
        {
            this.posGroupRepository = posGroupRepository;
        }

        /// <summary>
        /// Point of sale group validation function
        /// </summary>
        /// <param name="data"> Data transfer object containing point of sale group information</param>
        /// <returns>Notification containig any possible error resulted from the validation</returns>
        public Notification Validate(PosGroupForEditionDTO data)
        {
            var posGroupValidatorMessages = new Notification();

            var dto = data;
            // Every group is loaded and filtered in memory, so the cost grows with the number of
            // groups.
            var lstPosGroup = posGroupRepository.FindAll();

            // Only the trimmed name is checked for emptiness, so a name of spaces is rejected; a
            // null name is rejected the same way.
            if (string.IsNullOrWhiteSpace(dto.Name))
            {
                posGroupValidatorMessages.AddMessage("Name", Localize.Text(Res.Msg.MSG_NAME_CANNOT_BE_EMPTY));
            }
            else
            {
                // Names compare case-insensitively after trimming the new name only; stored names
                // are compared as stored. Excluding the same Id lets a group keep its own name
                // when edited.
                if (lstPosGroup.Any(x => x.Name.ToLower() == dto.Name.Trim().ToLower() && dto.Id != x.Id))
                {
                    posGroupValidatorMessages.AddMessage("Name", Localize.Text(Res.Msg.MSG_NAME_MUST_BE_UNIQUE));
                }
            }

            return posGroupValidatorMessages;
        }
    }
}
