/*
 * Validates a working period being edited and returns every problem found as a notification
 * message keyed by a property path such as In.Date or Out.Pos. The user and the In clocking are
 * always checked. If any part of the Out clocking is filled, the period is treated as closed, and
 * Out, the In/Out order and the shared workplace are checked; otherwise it is treated as open and
 * checked against other open periods of the same user. An Id of 0 means nothing was selected.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.WorkingPeriods
{
    public class ValidateWorkingPeriodHandler : AutoCommitMessageHandler<ValidateWorkingPeriodRequest>
    {
    	private readonly IPosRepository posRepository;
    	private readonly IUserRepository userRepository;
    	private readonly IWorkingPeriodRepository repository;
    	
    	public ValidateWorkingPeriodHandler (IPosRepository posRepository, IWorkingPeriodRepository repository, IUserRepository userRepository)
    	{
    		this.posRepository = posRepository;
    		this.repository = repository;
    		this.userRepository = userRepository;
    	}
    	
    	protected override AbstractMessage Process (ValidateWorkingPeriodRequest request)
    	{
    		var dto = request.Data;
    		var messages = new List<NotificationMessageDTO>();
    		
    		if (dto.User.Id == 0)
    			messages.Add (new NotificationMessageDTO() { PropertyName = "User", MessageText = Localize.Text(Res.Msg.MSG_USER_MUST_BE_SELECTED) });
    			
    		messages.AddRange (ValidateClockingValues (dto.In, "In"));		
    		// Setting any one of Out's date, time or POS is enough to enter this branch. For
    		// example, setting only Out.Time makes ValidateClockingValues report Out.Date and
    		// Out.Pos as missing.
    		if ((dto.Out.Date.HasValue) || dto.Out.Time.HasValue || dto.Out.Pos.Id != 0)
    		{
    			messages.AddRange (ValidateClockingValues(dto.Out, "Out"));
    			messages.AddRange (ValidateInAndOutClockingDateTimes   (dto));
    			messages.AddRange (ValidateInAndOutPosWorkplace (dto));
    		}
    		else {
    			messages.AddRange (ValidateNotExistsOpenedWorkingPeriod (dto));
    		}		
    		
    		return new ValidateWorkingPeriodResponse() { Notification = new NotificationDTO() { Messages = messages.ToArray () } };
    	}
    	
    	private IEnumerable<NotificationMessageDTO> ValidateNotExistsOpenedWorkingPeriod(WorkingPeriodForEditionDTO dto)
    	{
    		var messages = new List<NotificationMessageDTO>();
    		
    		// Without a user or an In POS there is nothing to look up, and both gaps are already
    		// reported through Process.
    		if (dto.User.Id == 0 || dto.In.Pos.Id == 0)
    			return messages;
    		
    		var pos = posRepository.FindById (dto.In.Pos.Id);
    		var user = userRepository.FindById(dto.User.Id);
    		
    		// The period returned for this user at the In POS's workplace counts as a conflict
    		// only when its Id differs from dto.Id, so the period being edited does not block
    		// itself.
    		repository.GetCurrentBy ( user, pos.Workplace)
    			.Apply(w => {
    				if (w.Id != dto.Id)
	    				messages.Add (new NotificationMessageDTO() { 
	    					PropertyName = "In.Pos", 
	    					MessageText = Localize.Text(Res.Msg.MSG_ANOTHER_WORKING_PERIOD_IS_OPENED, user.Name) });
    			});
    		
    		return messages;
    	}
    	
    	private IEnumerable<NotificationMessageDTO> ValidateInAndOutPosWorkplace (WorkingPeriodForEditionDTO dto)
    	{
    		var messages = new List<NotificationMessageDTO>();
    		
    		if (dto.In.Pos.Id != 0 && dto.Out.Pos.Id != 0)
    		{
    			var posIn = posRepository.FindById (dto.In.Pos.Id);
    			var posOut = posRepository.FindById (dto.Out.Pos.Id);
    			
    			// Both POS fields get the same message so that each of them can be flagged.
    			if (posIn.Group.Workplace.Id != posOut.Group.Workplace.Id)
    			{
    				messages.Add (new NotificationMessageDTO() { PropertyName = "In.Pos", MessageText = Localize.Text(Res.Msg.MSG_POS_IN_AND_POS_OUT_MUST_BE_IN_THE_SAME_WORKPLACE) });
    				messages.Add (new NotificationMessageDTO() { PropertyName = "Out.Pos", MessageText = Localize.Text(Res.Msg.MSG_POS_IN_AND_POS_OUT_MUST_BE_IN_THE_SAME_WORKPLACE) });
    			}
    		}
    		return messages;
    	}
    	
    	private IEnumerable<NotificationMessageDTO> ValidateInAndOutClockingDateTimes (WorkingPeriodForEditionDTO dto)
    	{
    		var messages = new List<NotificationMessageDTO>();
    		
    		// Missing parts are already reported by ValidateClockingValues, so the comparison runs
    		// only when all four values exist.
    		if (!dto.In.Date.HasValue || !dto.In.Time.HasValue || !dto.Out.Date.HasValue || !dto.Out.Time.HasValue)
    			return messages;
    		
    		if (dto.In.Date.Value.Date > dto.Out.Date.Value.Date)
    		{
    			messages.Add (new NotificationMessageDTO() { PropertyName = "In.Date", MessageText = Localize.Text(Res.Msg.MSG_CLOCKING_DATE_IN_MUST_BE_LOWER_THAN_OUT_DATE) });
    		}
    		// Times are compared only on the same day. In at 18:00 and Out at 09:00 on one day
    		// fails, while In at 23:00 and Out at 01:00 the next day passes; equal times are
    		// accepted.
    		if (dto.In.Date.Value.Date == dto.Out.Date.Value.Date)
    		{
    			if (dto.In.Time.Value.TimeOfDay > dto.Out.Time.Value.TimeOfDay)
    			{
    				messages.Add (new NotificationMessageDTO() { PropertyName = "In.Time", MessageText = Localize.Text(Res.Msg.MSG_CLOCKING_TIME_IN_MUST_BE_LOWER_THAN_OUT_DATE) });
    			}
    		}
    		
    		return messages;
    	}
    	
    	private IEnumerable<NotificationMessageDTO> ValidateClockingValues (ClockingDTO clocking, string propertyPath)
    	{
    		var messages = new List<NotificationMessageDTO>();
    			
    		// The three checks are independent, so an empty clocking yields three messages.
    		if (!clocking.Date.HasValue)
    			messages.Add (new NotificationMessageDTO() { PropertyName = propertyPath + ".Date", MessageText = Localize.Text(Res.Msg.MSG_CLOCKING_DATE_MUST_BE_SELECTED) });
    			
    		if (!clocking.Time.HasValue)
    			messages.Add (new NotificationMessageDTO() { PropertyName = propertyPath + ".Time", MessageText = Localize.Text(Res.Msg.MSG_CLOCKING_TIME_MUST_BE_SELECTED) });
    			
    		if (clocking.Pos.Id == 0)
    			messages.Add (new NotificationMessageDTO() { PropertyName = propertyPath + ".Pos", MessageText = Localize.Text(Res.Msg.MSG_CLOCKING_POS_MUST_BE_SELECTED) });
    			
    		return messages;
    	}
    }
}
