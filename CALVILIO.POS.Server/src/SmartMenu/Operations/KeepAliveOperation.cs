/*
 * Serves keepAlive with one GetKeepAliveData bus request that supplies what is currently
 * unavailable. The reply passes this on as disabled product ids, disabled take-away and delivery
 * times, and disabled locations grouped with a message.
 */
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Sales.SmartMenu.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Server.SmartMenu.DTOs;
using System;
using System.Linq;

namespace CALVILIO.POS.Server.SmartMenu.Operations
{
    [OperationType("keepAlive")]
    public class KeepAliveOperation : SmartMenuOperation<KeepAliveOperation.RequestPayload, KeepAliveOperation.ResponsePayload>
    {
        public KeepAliveOperation(IBus bus, IMessageFactory messageFactory) 
            : base(bus, messageFactory)
        {
        }

        protected override ResponsePayload GetResult(RequestPayload requestPayload)
        {   
            // No setup callback is passed, so nothing in the request depends on the client's
            // payload.
            var response = Process<GetKeepAliveDataRequest, GetKeepAliveDataResponse>(null);
            var result = new ResponsePayload
            {
                DisabledProductIds = response.ProductIds,
                DisabledTakeAwayTimes = response.DisabledTakeAwayTimes,
                DisabledDeliveryTimes = response.DisabledDeliveryTimes,
                DisabledLocations = response.DisabledLocations.Select(d => new DisabledLocationsSMDTO
                {
                    Message = d.Message,
                    SaleLocations = d.SaleLocations
                }).ToArray()
            };
                        
            return result;
        }
        
        public class RequestPayload : IRequestPayload<ResponsePayload>
        {            
        }

        public class ResponsePayload : IResponsePayload
        {
            public int[] DisabledProductIds { get; set; }
            public DateTime[] DisabledTakeAwayTimes { get; set; }
            public DateTime[] DisabledDeliveryTimes { get; set; }
            public DisabledLocationsSMDTO[] DisabledLocations { get; set; }            
        }
    }
}
