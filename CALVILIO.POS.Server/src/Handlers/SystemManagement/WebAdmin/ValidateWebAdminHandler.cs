/*
 * Validates web administration settings and returns a notification whose messages name each
 * invalid field.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.WebAdmin
{
    public class ValidateWebAdminHandler : AutoCommitMessageHandler<ValidateWebAdminRequest>
    {
    	private readonly IWorkplaceRepository workplaceRepository;
    	
    	public ValidateWebAdminHandler (IWorkplaceRepository workplaceRepository)
    	{
    		this.workplaceRepository = workplaceRepository;
    	}
    	
    	protected override AbstractMessage Process (ValidateWebAdminRequest request)
    	{
    		var messages = GetValidationMessages (request.Data, workplaceRepository.FindAll());
    		
    		return new ValidateWebAdminResponse { Notification = new NotificationDTO() { Messages = messages.ToArray () } };
    	}
    	
    	/// <summary>
    	/// Public and static, so the rules can run without a handler instance. The only rule checks
    	/// that a language is chosen and has a non-empty code, and reports the problem under the
    	/// property name Language. An empty list means the data is valid, and Process then returns
    	/// a notification with zero messages.
    	/// </summary>
    	public static List<NotificationMessageDTO> GetValidationMessages (WebAdminForEditionDTO data, IEnumerable<Workplace> workplaces)
    	{
    		var messages = new List<NotificationMessageDTO>();
    			
    		if (data.Language == null || string.IsNullOrEmpty(data.Language.Code))
    			messages.Add (new NotificationMessageDTO() { PropertyName = "Language", MessageText = Localize.Text(Res.Msg.MSG_VALUE_REQUIRED) });

    		return messages;
    	}
    }
}
