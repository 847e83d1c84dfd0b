/*
 * Describes one sale center as carried in integration documents. It is written as a SaleCenter
 * element, with its locations as SaleLocation children. Optional settings are wrapped so a value
 * left out of a document can be told apart from one that was given, while Id, Name and PriceListId
 * are plain values.
 */
using System;
using System.Drawing;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
	[SerializeAs("SaleCenter")]
	public class SaleCenterModel
	{
		/// <summary>
		/// Each wrapped setting set here starts as not found and is tagged with its own property
		/// name, so a model filled from a document that omits it still reads as absent.
		/// SaleLocations starts as an empty array so it can be enumerated before any location is
		/// added.
		/// </summary>
		public SaleCenterModel()
		{
			this.ButtonText = XOptionalNullable<string>.NotFound("ButtonText");
			this.Color = XOptionalNullable<Color>.NotFound("Color");
			this.CurrentPriceListId = XOptionalNullable<int>.NotFound("CurrentPriceListId");
			this.AskForGuests = XOptionalNullable<bool>.NotFound("AskForGuests");
			this.WhenAskForGuests = XOptionalNullable<WhenAskForTableCompanions>.NotFound("WhenAskForGuests");
			this.GuestProductId = XOptionalNullable<int>.NotFound("GuestProductId");
			this.DeletionDate = XOptionalNullable<DateTime>.NotFound("DeletionDate");
			this.SaleLocations = new SaleLocation[] { };
			this.WhenAskForFriendlyName = XOptionalNullable<WhenAskForFriendlyName>.NotFound("WhenAskForFriendlyName");
			this.StartTakeOutOrder = XOptionalNullable<bool>.NotFound("StartTakeOutOrder");		
		}

		public int Id { get; set; }
		public string Name { get; set; }
		public XOptional<string> ButtonText { get; set; }
		public XOptional<Color> Color { get; set; }
		public int PriceListId { get; set; }
		public XOptional<int> CurrentPriceListId { get; set; }
		public XOptional<bool> AskForGuests { get; set; }
		public XOptionalNullable<int> GuestProductId { get; set; }
		public XOptional<WhenAskForTableCompanions> WhenAskForGuests { get; set; }
		public XOptional<WhenAskForFriendlyName> WhenAskForFriendlyName { get; set; }
		public XOptional<bool> StartTakeOutOrder { get; set; }

		public XOptionalNullable<DateTime> DeletionDate { get; set; }

		[SerializeAsArray(ElementName = "SaleLocation")]
		public SaleLocation[] SaleLocations { get; set; }

		public XOptional<int> Priority { get; set; }
	}
}
