using System;
using System.Linq;
using CALVILIO.Common.System;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.NHUtils;

namespace CALVILIO.POS.ServerCfgApplication.DataLoaders
{
	public partial class LoadTestDataLoader
	{
		/// <summary>
		/// Opens MAX_TICKETS tickets for today, each at a random location of a random sale centre
		/// by a random user on the first till, with MAX_TICKET_LINES lines of random sale formats
		/// at the shared price list's price. Every tenth line carries a random predefined note.
		/// Runs after the users, sale centres, prices and notes are saved.
		/// </summary>
		private void LoadTickets()
		{
			Logger.Info("Cargando tickets...");
			var pos = Session.List<PosBase>().First();
			var ticketFactory = Environment.TicketFactory;
			var rnd = new Random();
			for (var i = 0; i < MAX_TICKETS; i++)
			{
				var saleCenter = saleCenters[rnd.Next(saleCenters.Count)];
				var location = saleCenter.Locations[rnd.Next(saleCenter.Locations.Count)];
				var user = users[rnd.Next(users.Count)];
				var ticket = ticketFactory.CreateFor(
					new TicketLocation(saleCenter.Id, saleCenter.Name, location.Name, WhenAskForTableCompanions.Never, WhenAskForFriendlyName.Never, false),
					pos, user, SystemTime.Today());

				for (var j = 0; j < MAX_TICKET_LINES; j++)
				{
					var saleFormat = saleFormats[rnd.Next(saleFormats.Count)];
					var product = saleFormat.Product;
					var soldProduct = SoldProduct.Standard(saleFormat.Id, saleFormat.Name, saleFormat.Ratio, product.Name,
						ticket.PriceList.GetPrice(saleFormat.Id, SaleFormatRole.Main), product.Vat.Id, product.Vat.VatRate, product.Vat.SurchargeRate,
						product.PreparationOptions, ticket.PriceList.Id, product.PrintMode, null, Domain.Catalogue.Size.Null, Domain.Catalogue.Color.Null);
					var notes = j % 10 == 9 ? predefinedNotes[rnd.Next(predefinedNotes.Count)].Text : string.Empty;
					ticket.AddLine(user.Id, saleCenter.Warehouse.Id, soldProduct, new SoldProduct[0], 1, null, notes, false, string.Empty, new RemovedIngredient[0], null);
				}

				Session.Save(ticket);
			}
		}
	}
}
