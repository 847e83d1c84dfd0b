/*
 * Single entry point that turns an OperationRequest into an OperationResponse.
 */
namespace CALVILIO.POS.Server.SmartMenu;

public interface ISmartMenuOperationExecutor
{
    OperationResponse Execute(OperationRequest request);
}
