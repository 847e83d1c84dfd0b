using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Gets all internal suppliers operations
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class GetAllInternalSuppliersRequest : GetAllRequest<InternalSupplierInListDTO>
{
}
