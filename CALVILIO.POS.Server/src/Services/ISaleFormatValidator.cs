/*
 * Validates one sale format, chosen by index, of a product being edited, and returns a
 * Notification.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.Common.Validation;

namespace CALVILIO.POS.Server.Services
{
    public interface ISaleFormatValidator
	{
		Notification Validate(ProductForEditionDTO product, int saleFormatIndex);
	}
}
