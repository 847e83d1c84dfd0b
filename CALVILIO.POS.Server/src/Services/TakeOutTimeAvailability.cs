/*
 * Lists disabled take-away and delivery times; both arrays start empty, so fresh instances can be
 * read without null checks.
 */
using System;

// ReSharper disable InconsistentNaming

namespace CALVILIO.POS.Server.Services
{
	public class TakeOutTimeAvailability
	{
		public TakeOutTimeAvailability()
		{
			DisabledDeliveryTimes = new DateTime[0];
			DisabledTakeAwayTimes = new DateTime[0];
		}

		public DateTime[] DisabledTakeAwayTimes { get; set; }
		public DateTime[] DisabledDeliveryTimes { get; set; }
	}
}
