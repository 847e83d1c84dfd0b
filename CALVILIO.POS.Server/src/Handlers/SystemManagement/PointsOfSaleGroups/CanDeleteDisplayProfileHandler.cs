/*
 * Tells whether a display profile can be deleted. It loads every point of sale and answers yes
 * only when none of them uses that profile as its action display profile.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Domain.Display;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PointsOfSaleGroups
{
    public class CanDeleteDisplayProfileHandler : AutoCommitMessageHandler<CanDeleteDisplayProfileRequest>
    {
        private readonly IPosRepository posRepository;

        public CanDeleteDisplayProfileHandler(IPosRepository posRepository)
        {
            this.posRepository = posRepository;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(CanDeleteDisplayProfileRequest request)
        {
            var poses = posRepository.FindAll();

            return new CanDeleteDisplayProfileResponse() 
            { 
                CanBeDeleted = poses.None(x => HasActionDisplayProfile(x, request.Id)) 
            };
        }

        /// <summary>
        /// Profiles are matched by Id alone, so any point of sale whose action display profile has
        /// the requested Id blocks the deletion.
        /// </summary>
        private bool HasActionDisplayProfile(PosBase pos, int displayProfileId)
        {
            return pos.ActionDisplayProfile.Id == displayProfileId;
        }
    }
}
