/*
 * Validates workplace edition data and returns the findings as a Notification.
 */
using CALVILIO.Common.Validation;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Server.Services;

public interface IWorkplaceValidator
{
    Notification Validate(WorkplaceForEditionDTO data);
}
