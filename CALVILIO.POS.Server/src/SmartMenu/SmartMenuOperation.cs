using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Infrastructure.ExceptionHandling;
using Newtonsoft.Json.Linq;
using System;

namespace CALVILIO.POS.Server.SmartMenu
{
    /// <summary>
    /// Base for menu operations: Invoke deserializes the JSON payload into TRequestPayload, runs
    /// GetResult and echoes the caller's CorrelationId back in the response.
    /// </summary>
    public abstract class SmartMenuOperation<TRequestPayload, TResponsePayload> where TRequestPayload : IRequestPayload<TResponsePayload> where TResponsePayload : IResponsePayload
    {
        protected SmartMenuOperation(IBus bus, IMessageFactory messageFactory)
        {
            this.bus = bus;
            this.messageFactory = messageFactory;
        }

        protected abstract TResponsePayload GetResult(TRequestPayload requestPayload);

        /// <summary>
        /// Only one Process call is allowed per operation instance; a second call fails the
        /// precondition, so any further logic must go into a single server-side handler.
        /// </summary>
        protected TResponse Process<TRequest, TResponse>(Action<TRequest> configure = null) where TRequest : AbstractMessage, new() where TResponse : AbstractMessage
        {
            //C Utilizo la variable processInvoked ya que en el momento en que se empiecen a dar altas de productos a través del menú
            //C se deberá ejecutar el código de la operación en la misma transacción. De lo contrario, al finalizar el Process se
            //C cerrará la transacción.
            CALVILIO.Common.DBC.Check.Require(!processInvoked, "Sólo se puede hacer una invocación a Process en cada operation para asegurar que todo se ejecuta en la misma transacción. Pasa la lógica a un handler en el servidor.");
            // Set before the bus call, so even a failed Process counts as the single allowed
            // invocation.
            processInvoked = true;

            TRequest request = messageFactory.Create<TRequest>();
            configure?.Invoke(request);

            AbstractMessage response = bus.Process(request);
            // Error responses become exceptions here, so callers never see an error message cast
            // to TResponse.
            ErrorResponseChecker.ThrowIfError(response);

            return response.As<TResponse>();
        }

        protected void Process<TRequest>(Action<TRequest> configure = null) where TRequest : AbstractMessage, new()
        {
            // AbstractMessage as TResponse lets the response be discarded while keeping the error
            // check.
            Process<TRequest, AbstractMessage>(configure);
        }

        public OperationResponse Invoke(OperationRequest request)
        {
            // A null payload reaches GetResult as default(TRequestPayload), which is null for
            // class payloads; subclasses that read it directly will throw.
            OperationResponse operationResponse = new OperationResponse
            {
                CorrelationId = request.CorrelationId,
                Payload = GetResult(request.Payload == null ? default(TRequestPayload) : ((JObject) request.Payload).ToObject<TRequestPayload>())
            };
            return operationResponse;
        }

        private readonly IBus bus;
        private readonly IMessageFactory messageFactory;
        private bool processInvoked;
    }
}
