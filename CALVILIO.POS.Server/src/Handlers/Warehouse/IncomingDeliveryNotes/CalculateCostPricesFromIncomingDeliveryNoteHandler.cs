/*
 * Answers a cost-price calculation request by passing the request's policy and delivery note
 * straight to the injected calculator and returning its result in the response; the handler keeps
 * no state beyond that calculator.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.IncomingDeliveryNotes
{
    /// <summary>
    /// Handler para calcular los costes de producto a partir de un albarán de entrada
    /// </summary>
    public class CalculateCostPricesFromIncomingDeliveryNoteHandler : AutoCommitMessageHandler<CalculateCostPricesFromIncomingDeliveryNoteRequest>
    {
        /// <summary>
        /// Calculator set once in the constructor; Process calls it on every request and expects it
        /// to be non-null.
        /// </summary>
        private readonly IPurchaseCostPriceCalculator calculator;

        public CalculateCostPricesFromIncomingDeliveryNoteHandler(IPurchaseCostPriceCalculator calculator)
        {
            this.calculator = calculator;
        }

        protected override AbstractMessage Process(CalculateCostPricesFromIncomingDeliveryNoteRequest request)
        {
            return new CalculateCostPricesFromIncomingDeliveryNoteResponse
            {
                CostPrices = calculator.CalculateCostPrices(request.Policy, request.Note)
            };
        }
    }
}
