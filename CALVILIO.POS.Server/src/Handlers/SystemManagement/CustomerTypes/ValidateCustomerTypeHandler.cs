/*
 * Validates a customer type's name against every stored type and returns notification messages. A
 * request gets at most one message, because the uniqueness check runs only when the name is not
 * blank.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using res = CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CustomerTypes
{
	/// <summary>
	/// Checks a customer type before saving. It returns notification messages tied to the Name
	/// property, and an empty array means the type is valid.
	/// </summary>
	public class ValidateCustomerTypeHandler : AutoCommitMessageHandler<ValidateCustomerTypeRequest>
	{
        private readonly ICustomerTypeRepository repository;

		public ValidateCustomerTypeHandler(ICustomerTypeRepository repository)
		{
			this.repository = repository;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(ValidateCustomerTypeRequest request)
		{
			var messages = new List<Bus.SystemManagement.DTOs.NotificationMessageDTO>();
			var data = request.Data;
			var customerTypeList = repository.FindAll();
			// A name that is only whitespace counts as empty.
			if(string.IsNullOrEmpty(data.Name.Trim()))
			{
				messages.Add(new Bus.SystemManagement.DTOs.NotificationMessageDTO()
				{
					MessageText = Localize.Text(res.Msg.MSG_NAME_CANNOT_BE_EMPTY),
					PropertyName = "Name"
				});
			}
			else
			if(customerTypeList.Any(x=>x.Name.ToLower() == data.Name.Trim().ToLower()
				                    && x.Id != data.Id))
			{
				// This is reached when another stored type has the same trimmed name, ignoring
				// case. The type's own id is excluded, so re-saving a type under its current name
				// passes. For example, "Vip " on id 3 conflicts with a stored "VIP" of id 5, but
				// not with its own record.
				messages.Add(new Bus.SystemManagement.DTOs.NotificationMessageDTO()
				{
					MessageText = Localize.Text(res.Msg.MSG_NAME_MUST_BE_UNIQUE),
					PropertyName = "Name"
				});
			}
			var response = new ValidateCustomerTypeResponse();
			// Messages is always set, so a client can read it without a null check.
			response.Notification = new Bus.SystemManagement.DTOs.NotificationDTO()
			{
				Messages = messages.ToArray()
			};
			return response;
		}
	}
}
