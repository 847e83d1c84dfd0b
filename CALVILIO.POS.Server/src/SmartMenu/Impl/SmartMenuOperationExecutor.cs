/*
 * Runs one SmartMenu request by resolving a component from the Castle kernel under the lowercased
 * request type, then calling its Invoke method by reflection with the request. Two failures become
 * an error response carrying the request's correlation id: an unknown type, and an exception
 * thrown inside Invoke. Both are logged. Any other exception reaches the caller.
 */
using System;
using System.Reflection;
using Castle.MicroKernel;
using CALVILIO.POS.Server.SmartMenu.DTOs;
using CALVILIO.POS.Server.SmartMenu.Operations;
using CALVILIO.Common.Extensions;
using log4net;

namespace CALVILIO.POS.Server.SmartMenu.Impl
{
    public class SmartMenuOperationExecutor : ISmartMenuOperationExecutor
    {
        private readonly ILog log;
        private readonly IKernel kernel;

        public SmartMenuOperationExecutor(ILog log, IKernel kernel)
        {
            this.log = log;
            this.kernel = kernel;
        }

        public OperationResponse Execute(OperationRequest request)
        {
            try
            {
                // The lookup is by component key, so the lowercased type string has to match the
                // key an operation was registered under.
                object operation = kernel.Resolve(request.Type.ToLower(), typeof (SmartMenuOperation<,>));
                return (OperationResponse) operation.GetType().GetMethod("Invoke").Invoke(operation, new object[] {request});
            }
            catch (ComponentNotFoundException e)
            {
                log.Error("No se puede gestionar la petición '{0}' porque es desconocida en Ágora".F(request.Type), e.InnerException);
                return new OperationResponse {CorrelationId = request.CorrelationId, Payload = new ErrorSMDTO {ErrorMessage = "Mensaje desconocido"}};
            }
            catch (TargetInvocationException e)
            {
                log.Error("Error al gestionar la petición '{0}'".F(request.Type), e.InnerException);
                // Reflection wraps the operation's own exception, so the inner exception's message
                // is what gets sent back.
                return new OperationResponse {CorrelationId = request.CorrelationId, Payload = new ErrorSMDTO {ErrorMessage = e.InnerException.Message}};
            }
        }
    }
}
