/*
 * Looks up a placed order by ticket id and returns its type, series, number, dates, payment state,
 * total, customer and delivery address. The single bus request carries the parsed GUID. The
 * response's flat customer fields are regrouped into a CustomerSMDTO, and its address fields are
 * copied into an AddressSMDTO.
 */
using System;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Sales.SmartMenu.Messages;
using CALVILIO.POS.Server.SmartMenu.DTOs;

namespace CALVILIO.POS.Server.SmartMenu.Operations
{
    [CALVILIO.POS.Server.SmartMenu.OperationType("{AB621FBE-34B0-408D-B2CF-6505ECC1AE17}")]
    public class GetPlacedOrderDetailsOperation : SmartMenuOperation<GetPlacedOrderDetailsOperation.RequestPayload, GetPlacedOrderDetailsOperation.ResponsePayload>
    {
        public class RequestPayload : IRequestPayload<ResponsePayload>
        {
            public string TicketId { get; set; }
        }

        public class ResponsePayload : IResponsePayload
        {
            public string Type { get; set; }
            public string Serie { get; set; }
            public int Number { get; set; }
            public decimal TotalAmount { get; set; }
            public bool Paid { get; set; }
            public DateTime CreationDate { get; set; }
            public DateTime DeliveryDate { get; set; }
            public AddressSMDTO DeliveryAddress { get; set; }
            public CustomerSMDTO Customer { get; set; }
        }

        public GetPlacedOrderDetailsOperation(IBus bus, IMessageFactory messageFactory) : base(bus, messageFactory)
        {
        }

        protected override ResponsePayload GetResult(RequestPayload requestPayload)
        {
            GetPlacedOrderDetailsResponse res =
                Process<GetPlacedOrderDetailsRequest, GetPlacedOrderDetailsResponse>(x =>
                                                                                     {
                                                                                         // Guid.Parse accepts hyphenated, hyphen-free, braced
                                                                                         // and parenthesized forms. A malformed id throws
                                                                                         // FormatException and a null id throws
                                                                                         // ArgumentNullException, so no order is looked up.
                                                                                         x.TicketGlobalId = Guid.Parse(requestPayload.TicketId);
                                                                                     });

            // TotalAmount is filled from NetAmount, and Type is sent as text through ToString. A
            // customer object and an address object are always created, even when their fields are
            // empty; res.Address itself must be present for the copy to succeed.
            return new ResponsePayload
                   {
                       Type = res.Type.ToString(),
                       Serie = res.Serie,
                       Number = res.Number,
                       CreationDate = res.CreationDate,
                       DeliveryDate = res.DeliveryDate,
                       Paid = res.Paid,
                       TotalAmount = res.NetAmount,
                       Customer = new CustomerSMDTO
                                  {
                                      Name = res.CustomerName,
                                      Email = res.CustomerEmail,
                                      Phone = res.CustomerPhone
                                  },
                       DeliveryAddress = new AddressSMDTO
                                         {
                                             City = res.Address.City,
                                             Region = res.Address.Region,
                                             ZipCode = res.Address.ZipCode,
                                             Street = res.Address.Street
                                         }
                   };
        }
    }
}
