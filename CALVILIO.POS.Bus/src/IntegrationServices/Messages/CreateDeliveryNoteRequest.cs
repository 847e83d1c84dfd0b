/*
 * A delivery-note request carrying ticket, POS, user and date plus a flat copy of customer
 * details; the constructor gives every property a non-null default, and Format starts as Json
 * rather than the Xml used by the export and import requests.
 */
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.IntegrationServices.Messages;

public class CreateDeliveryNoteRequest : Common.Messages.AbstractMessage
{
	public CreateDeliveryNoteRequest()
	{
		Format = SerializationFormat.Json;
		TicketGlobalId = string.Empty;
		PosId = 0;
		UserId = 0;
		Date = DateTime.MinValue;
		InvoiceCanBeEmitted = false;
		Print = false;
		Notes = string.Empty;
		CustomerDocumentNumber = string.Empty;
		// CustomerId starts at 0 while each customer string starts empty and
		// CustomerApplySurcharge false.
		CustomerId = 0;
		CustomerFiscalName = string.Empty;
		CustomerCif = string.Empty;
		CustomerStreet = string.Empty;
		CustomerCity = string.Empty;
		CustomerRegion = string.Empty;
		CustomerZipCode = string.Empty;
		CustomerApplySurcharge = false;
		CustomerCountryCode = string.Empty;
		CustomerAccountCode = string.Empty;
	}

	public SerializationFormat Format { get; set; }
	public string TicketGlobalId { get; set; }
	public int PosId { get; set; }
	public int UserId { get; set; }
	public DateTime Date { get; set; }
	public bool InvoiceCanBeEmitted { get; set; }
	public bool Print { get; set; }
	public string Notes { get; set; }
	/// <summary>
	/// Customer fields are flat scalars rather than a nested DTO, so each one must be filled
	/// separately by the sender.
	/// </summary>
	public int CustomerId { get; set; }
	public string CustomerFiscalName { get; set; }
	public string CustomerCif { get; set; }
	public string CustomerStreet { get; set; }
	public string CustomerCity { get; set; }
	public string CustomerRegion { get; set; }
	public string CustomerZipCode { get; set; }
	public bool CustomerApplySurcharge { get; set; }
	public string CustomerCountryCode { get; set; }
	public string CustomerAccountCode { get; set; }
	/// <summary>
	/// Declared last but initialised among the first customer fields; declaration order has no
	/// effect on the defaults.
	/// </summary>
	public string CustomerDocumentNumber { get; set; }
}
