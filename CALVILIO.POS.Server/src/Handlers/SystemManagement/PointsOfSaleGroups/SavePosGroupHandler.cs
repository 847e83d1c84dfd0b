/*
 * Creates or updates a POS group from an edition DTO, then records an audit event for it.
 * `GetGroup` works out the workplace, creates a new group when the DTO id is 0 or loads the
 * existing one, and sets the trimmed name and the workplace. It then calls
 * `ReassignSaleCentersToPreviousWorkplace`. Once the groups span two or more workplaces, that
 * method turns every sale center that is valid for all POS groups into one explicitly linked to
 * the groups of the lowest-id workplace. The audit entry is written only after all of this has
 * been applied.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Restaurant;
using Res = CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PointsOfSaleGroups
{
    public class SavePosGroupHandler : AutoCommitMessageHandler<SavePosGroupRequest>
    {
        private readonly IPosGroupRepository posGroupRepository;
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly ISaleCenterRepository saleCenterRepository;
        private readonly IAuditEventDAO auditory;

        public SavePosGroupHandler(IPosGroupRepository posGroupRepository, 
                                   IAuditEventDAO auditory, 
                                   IWorkplaceRepository workplaceRepository, 
                                   ISaleCenterRepository saleCenterRepository)
        {
            this.posGroupRepository = posGroupRepository;
            this.auditory = auditory;
            this.workplaceRepository = workplaceRepository;
            this.saleCenterRepository = saleCenterRepository;
        }

        protected override AbstractMessage Process(SavePosGroupRequest request)
        {
            var group = GetGroup(request.Data);

            // The audit text uses the group as `GetGroup` returned it, so it reflects the new name
            // and workplace.
            this.auditory.Register(Services.Audit.Event(CALVILIO.POS.Bus.Security.DTOs.AuditEventType.PosGroup_Save, request)
                                            .Text(Res.Msg.MSG_POS_GROUP_SAVED, Services.Audit.String(group)));

            return new SavePosGroupResponse();
        }


        private PosGroup GetGroup(PosGroupForEditionDTO dto)
        {
            // If no workplace matches the DTO's workplace id, the workplace from the repository's
            // `Get()` is used instead.
            var workplace = workplaceRepository.FindById(dto.Workplace.Id) ?? workplaceRepository.Get();

           // An id of 0 means a new group, built with the untrimmed DTO name. Any other id loads
           // the stored group.
           var group = dto.Id == 0 ? new PosGroup(dto.Name, workplace) : posGroupRepository.FindById(dto.Id);
            
            // Only a group with id 0 (a newly built one) is passed to `Save`. An existing group is
            // changed on the loaded instance only.
            if (group.Id == 0)
            {
                posGroupRepository.Save(group);
            }

            // Trimming happens here for both paths, replacing the untrimmed name given to the
            // constructor.
            group.Name = dto.Name.Trim();
            group.Workplace = workplace;

            // This must run after `Workplace` is assigned, because the reassignment groups POS
            // groups by their workplace.
            ReassignSaleCentersToPreviousWorkplace(group);

            return group;
        }

        /// <summary>
        /// Since the domain won't allow a sale center to have many POS groups directly, we must reset if it has
        /// some association with other Pos Groups directly defined before moving it to a new workplace b/c the multiple Pos Groups will conflict
        /// with the new SC exclusion pattern.
        /// </summary>
        private void ReassignSaleCentersToPreviousWorkplace(PosGroup newGroup)
        {
            // The group being saved is appended in case `FindAll` does not return it yet;
            // `Distinct` drops the duplicate when it does.
            var allPosGroups = posGroupRepository.FindAll().Concat(newGroup.AsArray()).Distinct().ToArray();
            // Sorting by id makes `First()` the workplace with the lowest id.
            var workplacesWithPosGroups = allPosGroups.Select(x => x.Workplace).Distinct().OrderBy(x => x.Id).ToArray();

            // With a single workplace, sale centers flagged valid for all groups keep that flag.
            if (workplacesWithPosGroups.Length < 2)
            {
                return;
            }

            // Example: workplaces 1 and 3, with groups A and B in 1 and group C in 3. This array
            // is then {A, B}.
            var groupsOfPreviousWorkplace = allPosGroups.Where(x => x.Workplace == workplacesWithPosGroups.First()).ToArray();

            // `ToArray` snapshots the matching sale centers before their flags change. In the
            // example, each one becomes valid only for A and B, so C's workplace no longer gets
            // them through the all-groups flag.
            foreach (var saleCenter in saleCenterRepository.FindAll().Where(x => x.ValidForAllPosGroups).ToArray())
            {
                saleCenter.ValidForAllPosGroups = false;
                saleCenter.AddPosGroups(groupsOfPreviousWorkplace);
            }
        }
    }
}
