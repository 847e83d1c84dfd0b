/*
 * Creates a delivery note for an existing ticket from an integration request and returns the note
 * serialized as XML or JSON. Process runs a fixed sequence. It loads the ticket for modification
 * and overwrites the request's sender with the user and POS found by id. It then builds a buyer
 * customer from the request's customer fields and sets it on the ticket. Only then does it ask the
 * delivery note service to create the note for that ticket's id. The created note is converted to
 * a model and serialized in the format the request names.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.IntegrationServices.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.IntegrationServices.Impl;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.IntegrationServices
{
	public class CreateDeliveryNoteHandler : AutoCommitMessageHandler<CreateDeliveryNoteRequest>
	{
        private readonly ITicketRepository ticketRepository;
        private readonly ICreateDocumentParamsFactory paramsFactory;
        private readonly IDeliveryNoteService service;
        private readonly IUserRepository userRepository;
        private readonly IPosRepository posRepository;
	    private readonly ICustomerRepository customerRepository;
	    private readonly ICountryNameConverter countryNameConverter;

	    public CreateDeliveryNoteHandler(ITicketRepository ticketRepository, ICreateDocumentParamsFactory paramsFactory,
            IDeliveryNoteService service, IUserRepository userRepository, IPosRepository posRepository, ICustomerRepository customerRepository, ICountryNameConverter countryNameConverter)
        {
            this.ticketRepository = ticketRepository;
            this.paramsFactory = paramsFactory;
            this.service = service;
            this.userRepository = userRepository;
            this.posRepository = posRepository;
            this.customerRepository = customerRepository;
            this.countryNameConverter = countryNameConverter;
        }

        protected override AbstractMessage Process(CreateDeliveryNoteRequest request)
        {
            // Guid.Parse throws a FormatException when TicketGlobalId is not a well-formed GUID,
            // so a bad id fails the request before any other step runs.
            var ticket = ticketRepository.GetForModification(Guid.Parse(request.TicketGlobalId), request.PosId);

            // This must run before CreateDeliveryNote: service.Create receives request.Sender, so
            // it gets the names filled in here rather than the ones the caller sent.
            UpdateSender(request);

            // This runs before the note is created, so the ticket whose id is handed to the
            // service already carries the buyer.
            SetBuyerCustomer(request, ticket);

            var deliveryNote = CreateDeliveryNote(request, ticket);

            var model = deliveryNote.ToModel();

            return new CreateDeliveryNoteResponse
            {
                Data = Serialize(request.Format, model)
            };
        }

        private Domain.Documents.DeliveryNote CreateDeliveryNote(CreateDeliveryNoteRequest request, Domain.Ordering.Ticket ticket)
        {
            // The delivery address reuses the street, city, region and zip code fields that
            // SetBuyerCustomer uses for the buyer, so the note is addressed to the buyer.
            var deliveryNoteParams = this.paramsFactory.DeliveryNoteParamsFromIntegrationServicesTicket(new DeliveryNoteParamsFromIntegrationServicesTicketDTO
            {
                Notes = request.Notes,
                CreationDate = request.Date,
                InvoiceCanBeEmitted = request.InvoiceCanBeEmitted,
                ShouldPrint = request.Print,
                DeliveryAddress = new AddressDTO
                {
                    Street = request.CustomerStreet,
                    City = request.CustomerCity,
                    Region = request.CustomerRegion,
                    ZipCode = request.CustomerZipCode
                },
                CustomerDocumentNumber = request.CustomerDocumentNumber
            } , request.PosId, request.UserId);

            return service.Create(request.Sender, ticket.Id, deliveryNoteParams);
        }

	    void SetBuyerCustomer(CreateDeliveryNoteRequest request, Domain.Ordering.Ticket ticket)
	    {
	        // Null or empty country and account codes are passed as NotFound rather than as an
	        // empty found value, so GetBuyerCustomer can tell an absent field from a supplied one.
	        var buyerCustomer = DocumentImporter<object, DeliveryNoteModel>.GetBuyerCustomer(new CustomerInDocumentModel
	        {
	            Id = request.CustomerId,
	            FiscalName = request.CustomerFiscalName,
	            Cif = request.CustomerCif,
	            Street = request.CustomerStreet,
	            City = request.CustomerCity,
	            Region = request.CustomerRegion,
	            ZipCode = request.CustomerZipCode,
	            ApplySurcharge = request.CustomerApplySurcharge,
	            CountryCode = string.IsNullOrEmpty(request.CustomerCountryCode) ? XOptionalNullable<string>.NotFound("CountryCode") : request.CustomerCountryCode.AsFound("CountryCode"),
	            AccountCode = string.IsNullOrEmpty(request.CustomerAccountCode) ? XOptionalNullable<string>.NotFound("AccountCode") : request.CustomerAccountCode.AsFound("AccountCode")
	        }, string.Empty, customerRepository, countryNameConverter);
            // Passes an empty Maybe as the price list argument alongside the ticket's current
            // PriceList, with both trailing flags set to true.
            ticket.SetBuyerCustomer(buyerCustomer, Maybe<PriceList>.Empty, ticket.PriceList, true, true);
	    }

	    /// <summary>
	    /// Only XML and JSON are handled. Any other SerializationFormat throws
	    /// ArgumentOutOfRangeException, and because Process calls this last, that happens after the
	    /// note has already been created.
	    /// </summary>
	    private string Serialize<T>(SerializationFormat format, T document)
        {
            switch (format)
            {
                case SerializationFormat.Xml:
                    return XElementSerializer.SerializeToString(document);
                case SerializationFormat.Json:
                    return JObjectSerializer.SerializeToFormattedJsonString(document);
                default:
                    throw new ArgumentOutOfRangeException("format", format, null);
            }
        }

	    /// <summary>
	    /// Looks up the user and POS by the ids in the request and copies their ids and names into
	    /// request.Sender, replacing whatever the caller put there.
	    /// </summary>
	    private void UpdateSender(CreateDeliveryNoteRequest request)
	    {
            var user = userRepository.FindById(request.UserId);
            var pos = posRepository.FindById(request.PosId);
            request.Sender.UserId = user.Id;
            request.Sender.UserName = user.Name;
            request.Sender.PosId = pos.Id;
            request.Sender.PosName = pos.Name;
	    }
	}
}
