/*
 * Kitchen preparation data: preparation items for a kitchen display, optionally with sibling
 * items, and unsent ticket line ids that can be marked as sent. It also serves all pending items,
 * and accepts served lines on tickets given a number of minutes served.
 */
using CALVILIO.POS.Bus.KDS.DTOs;
using CALVILIO.POS.Domain.Kitchen;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Kitchen.Displays;

namespace CALVILIO.POS.Server.Services
{
	public interface IPreparationDAO
	{
		PreparationItemDTO[] FindPreparationItems(KitchenDisplay display);
		PreparationItemDTO[] FindLastUpdatedPreparationItems(KitchenDisplay display, bool includeSiblingItems);

		int[] GetUnsentTicketLineIds();
		void MarkTicketLinesAsSent(int[] ids);

		void ServeAllPendingPreparationItems();

		int[] GetTicketIdsWithNonAcceptedServedLines();
		void AcceptServedLines(int[] ticketIdsToAccept, int minutesServed);
	}
}
