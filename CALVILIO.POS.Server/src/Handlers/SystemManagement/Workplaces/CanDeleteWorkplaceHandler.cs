/*
 * Answers whether a workplace may be deleted by loading all POS groups and reporting true only
 * when none of them points at the requested workplace id; nothing is changed.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Workplaces
{
    public class CanDeleteWorkplaceHandler : AutoCommitMessageHandler<CanDeleteWorkplaceRequest>
    {
        private readonly IPosGroupRepository repository;

        public CanDeleteWorkplaceHandler(IPosGroupRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(CanDeleteWorkplaceRequest request)
        {
            var groups = repository.FindAll();
            // All returns true on an empty sequence, so when no groups exist any workplace id is
            // reported as deletable.
            var canBeDeleted = groups.All(g => g.Workplace.Id != request.Id);
            
            return new CanDeleteWorkplaceResponse
            {
                CanBeDeleted = canBeDeleted
            };
        }
    }
}
