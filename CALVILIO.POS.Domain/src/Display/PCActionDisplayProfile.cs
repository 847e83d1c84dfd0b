/*
 * Action profile for PC screens that accepts exactly four quick actions and six common actions,
 * plus any number of other actions, including none.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Display
{
    public class PCActionDisplayProfile : ActionDisplayProfile
    {
        public override void SetActions(IEnumerable<string> quickActions, IEnumerable<string> commonActions, IEnumerable<string> otherActions)
        {
            Check.Require(quickActions != null && quickActions.Count() == 4, "Debe haber exactamente 4 acciones rápidas");
            Check.Require(commonActions != null && commonActions.Count() == 6, "Debe haber exactamente 6 acciones comunes");
            Check.Require(otherActions != null, "Las otras acciones no pueden ser null");

            // All three checks run before any property is assigned.
            QuickActions = quickActions;
            CommonActions = commonActions;
            OtherActions = otherActions;
        }
    }
}
