/*
 * Declares the sale center create response, overriding Data; with no constructor, no DTO is
 * created for it here.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class CreateSaleCenterResponse : CreateResponse<SaleCenterForEditionDTO>
{
  public override SaleCenterForEditionDTO Data { get; set; }
}
