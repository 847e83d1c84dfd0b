/*
 * Reads POS close-outs with close dates between two DateTimes, for a set of POS group ids.
 */
using System;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Services
{
	public interface IPosCloseOutDAO
	{
		PosCloseOutDTO[] GetBetweenCloseDates(DateTime fromCloseDate, DateTime toCloseDate, int[] posGroupIds);
	}
}
