/*
 * Validates POS group edition data into a Notification.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.Common.Validation;

namespace CALVILIO.POS.Server.Services
{
	public interface IPosGroupValidator
	{
		Notification Validate(PosGroupForEditionDTO data);
	}
}
