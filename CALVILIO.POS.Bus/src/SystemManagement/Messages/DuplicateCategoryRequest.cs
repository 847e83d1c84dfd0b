/*
 * Category duplicate request that names its source only by the Id it overrides from
 * DuplicateRequest; Id starts at 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class DuplicateCategoryRequest : DuplicateRequest<CategoryForEditionDTO>
{
    public DuplicateCategoryRequest()
    {
        Id = 0;
    }

    public override int Id { get; set; }
}
