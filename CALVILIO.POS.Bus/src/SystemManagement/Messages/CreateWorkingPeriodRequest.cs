/*
 * Create request typed on WorkingPeriodForEditionDTO; it declares no members of its own beyond an
 * empty constructor.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class CreateWorkingPeriodRequest : CreateRequest<WorkingPeriodForEditionDTO>
    {
        public CreateWorkingPeriodRequest() { }
    }
}
