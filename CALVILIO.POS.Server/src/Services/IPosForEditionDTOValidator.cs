/*
 * Validates a POS edition DTO and reports the outcome as a Notification.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.Common.Validation;

namespace CALVILIO.POS.Server.Services
{
    public interface IPosForEditionDTOValidator
    {
        Notification Validate(PosForEditionDTO dto);
    }
}
