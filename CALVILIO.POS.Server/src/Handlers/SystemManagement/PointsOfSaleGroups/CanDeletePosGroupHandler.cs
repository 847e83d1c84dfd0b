/*
 * Tells whether a point-of-sale group can be deleted. The answer is yes only when no stored point
 * of sale belongs to it. All returns true on an empty list, so with no points of sale any group is
 * deletable.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PointsOfSaleGroups
{
    public class CanDeletePosGroupHandler : AutoCommitMessageHandler<CanDeletePosGroupRequest>
    {
        private readonly IPosRepository repository;

        public CanDeletePosGroupHandler(IPosRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(CanDeletePosGroupRequest request)
        {
            var poses = repository.FindAll();

            return new CanDeletePosGroupResponse() 
            { 
                CanBeDeleted = poses.All(x => x.Group.Id != request.Id) 
            };
        }
    }
}
