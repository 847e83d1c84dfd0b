/*
 * Declares the request for all sale centers, typed on SaleCenterInListDTO and marked IsBlocking,
 * with no members of its own.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetAllSaleCentersRequest : GetAllRequest<SaleCenterInListDTO>
{
}
