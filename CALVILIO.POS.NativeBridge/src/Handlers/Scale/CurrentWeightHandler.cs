/*
 * Reads the scale's current weight and returns it in kilograms with a stability flag; the handler
 * has no UIHandler mark, so it runs off the UI thread.
 */
namespace CALVILIO.POS.NativeBridge.Handlers.Scale
{
    using CALVILIO.POS.Infrastructure.Scale;

    public class CurrentWeightHandler : BridgeHttpHandler<CurrentWeightHandler.Request, CurrentWeightHandler.Response>
    {
        private readonly IWeightReader weightReader;

        public CurrentWeightHandler(IWeightReader weightReader) => this.weightReader = weightReader;

        protected override Response ProcessRequest(Request request)
        {
            // Read once so Kgs and IsStable come from the same reading.
            var weight = weightReader.Current;
            return new()
            {
                Kgs = weight.Kgs,
                IsStable = weight.IsStable,
            };
        }

        public class Request
        {
        }

        public class Response
        {
            public decimal Kgs { get; set; }

            public bool IsStable { get; set; }
        }
    }
}
