using CALVILIO.Common.Validation;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Common.Localization;
using System.Linq;
using System;

namespace CALVILIO.POS.Server.Services.Impl
{
    /// <summary>
    /// Validation engine for point of sale group modification.
    /// </summary>
    public class PosGroupHubValidator : IPosGroupValidator
    {
        private readonly IPosGroupRepository posGroupRepository;

        /// <summary>
        /// POS group validor constructor
        /// </summary>
        /// <param name="posGroupRepository">Point of sale group repository</param>
        public PosGroupHubValidator(IPosGroupRepository posGroupRepository)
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
            var lstPosGroup = posGroupRepository.FindAll();

            // Same name rules as the plain validator: a blank or whitespace name is rejected, a
            // null name throws.
            if (string.IsNullOrEmpty(dto.Name.Trim()))
            {
                posGroupValidatorMessages.AddMessage("Name", Localize.Text(Res.Msg.MSG_NAME_CANNOT_BE_EMPTY));
            }
            else
            {
                // A name clash with another group is reported only when the name is not blank, so
                // at most one "Name" message is added.
                if (lstPosGroup.Any(x => x.Name.ToLower() == dto.Name.Trim().ToLower() && dto.Id != x.Id))
                {
                    posGroupValidatorMessages.AddMessage("Name", Localize.Text(Res.Msg.MSG_NAME_MUST_BE_UNIQUE));
                }
            }

            // The hub variant also requires a workplace; an Id of 0 counts as none selected, and
            // the check runs even when the name already failed.
            if (dto.Workplace == null || dto.Workplace.Id == 0)
            {
                posGroupValidatorMessages.AddMessage("Workplace", Localize.Text(Res.Msg.MSG_WORKPLACE_MUST_BE_SELECTED));
            }

            return posGroupValidatorMessages;
        }
    }
}
