/*
 * Gives a ticket its next preparation number, but only when the POS uses automatic preparation,
 * its kitchen template shows the order id, a line has preparation types and the ticket has no
 * number yet. Because of the last condition, repeat calls do not change a number that is already
 * set.
 */
using System.Linq;

using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;


namespace CALVILIO.POS.Domain.Repositories
{
	public static class PreparationCounterRepositoryExtensions
	{
		public static void SetPreparationNumberIfNeeded (this IPreparationCounterRepository preparationCounterRepository, Ticket ticket, PosBase pos)
		{
			var isPosUsingAutomaticPreparation = pos.UseAutomaticPreparation;
			var showOrderId = pos.KitchenPrintTemplate.ShowOrderId;
			var hasLinesWithPreparation = ticket.Lines.Any (x => x.PreparationTypes.Any ());
			var ticketWithoutPreparationNumber = !ticket.PreparationNumber.HasValue;

			if (isPosUsingAutomaticPreparation && showOrderId && hasLinesWithPreparation && ticketWithoutPreparationNumber) {
				// Takes the number from the counter that the repository returns.
				ticket.PreparationNumber = preparationCounterRepository.Get ().GetNextNumber ();
			}
		}
	}
}
