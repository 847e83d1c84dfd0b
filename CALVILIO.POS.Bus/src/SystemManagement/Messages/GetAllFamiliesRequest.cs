/*
 * Request for the full list of families as FamilyInListDTO items, marked as blocking.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetAllFamiliesRequest : GetAllRequest<FamilyInListDTO>
{
}
