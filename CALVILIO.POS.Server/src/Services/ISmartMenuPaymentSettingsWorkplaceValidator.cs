/*
 * Validates workplace edit data for SmartMenu payment settings and returns a Notification.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.Common.Validation;

namespace CALVILIO.POS.Server.Services
{
	public interface ISmartMenuPaymentSettingsWorkplaceValidator
	{
		Notification Validate(WorkplaceForEditionDTO data);
	}
}
