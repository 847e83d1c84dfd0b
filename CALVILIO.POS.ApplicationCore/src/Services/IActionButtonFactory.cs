/*
 * Creates action buttons by Guid. GetAllIds lists the action ids that apply to a POS type and
 * visibility, which can then be passed to Create.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.ApplicationCore.UI.Actions;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.ApplicationCore.Services
{
    public interface IActionButtonFactory
    {
        ActionButton Create(Guid actionId);
        IEnumerable<Guid> GetAllIds(PosType posType, ActionButtonVisibility visibility);
    }
}
