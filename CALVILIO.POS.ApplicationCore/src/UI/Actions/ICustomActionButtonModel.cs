/*
 * Runs a custom action described by an action button definition DTO.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    public interface ICustomActionButtonModel
    {
        void ExecuteCustomAction(ActionButtonDefinitionDTO actionId);
    }
}
