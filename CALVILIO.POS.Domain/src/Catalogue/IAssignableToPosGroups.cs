/*
 * Lets an item be limited to specific POS groups or marked valid for all of them, with calls to
 * clear groups and add them.
 */
using CALVILIO.POS.Domain.Restaurant;
using System.Collections.Generic;

namespace CALVILIO.POS.Domain.Catalogue
{
    public interface IAssignableToPosGroups
    {
        IEnumerable<PosGroup> ValidPosGroups { get; }
      
        bool ValidForAllPosGroups { get; set; }

        void ClearPosGroups();
        void AddPosGroups(IEnumerable<PosGroup> groups);
    }
}
