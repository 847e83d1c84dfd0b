/*
 * Extension methods that let DTOs carrying POS-group assignments go through the same POS-group
 * checks as domain objects. Each method projects ValidPosGroups to their ids and passes them, with
 * the ValidForAllPosGroups flag, to IsValidForPosGroup or IsPosGroupSubset on that flag.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Extensions
{
    public static class AssignableToPosGroupsDTOExtensions
    {
        public static bool IsValidForPosGroup(this IAssignableDTOToPosGroups source, int posGroupId)
        {
            return source.ValidForAllPosGroups.IsValidForPosGroup(source.ValidPosGroups.Select(x => x.Id), posGroupId);
        }

        /// <summary>
        /// Two overloads cover DTO-versus-domain in both directions. The call always passes the
        /// left side as receiver and the right side as argument, whichever side is the DTO.
        /// </summary>
        public static bool PosGroupsAreASubsetOf(this IAssignableDTOToPosGroups left, IAssignableToPosGroups right)
        {
            return left.ValidForAllPosGroups.IsPosGroupSubset(left.ValidPosGroups.Select(x => x.Id),
                right.ValidForAllPosGroups, right.ValidPosGroups.Select(x => x.Id));
        }

        public static bool PosGroupsAreASubsetOf(this IAssignableToPosGroups left, IAssignableDTOToPosGroups right)
        {
            return left.ValidForAllPosGroups.IsPosGroupSubset(left.ValidPosGroups.Select(x => x.Id), 
                right.ValidForAllPosGroups, right.ValidPosGroups.Select(x => x.Id));
        }
    }
}
