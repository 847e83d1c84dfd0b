/*
 * Request and response messages for preparation orders, following the same pattern as the other
 * system-management entities. There are get-all, create, save, duplicate, delete, edit and
 * validate operations. The get-all response holds PreparationOrderInListDTO items. Create,
 * duplicate, edit, save and validate work on PreparationOrderForEditionDTO. Delete is typed to the
 * in-list DTO and is identified by Id. Each overridden payload member is set in the constructor to
 * zero, an empty array or a new DTO. The get-all, save, delete and validate requests are blocking,
 * and the responses are not.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetAllPreparationOrdersRequest : GetAllRequest<PreparationOrderInListDTO>
{
    /// <summary>
    /// The constructor is empty, so the request relies entirely on
    /// GetAllRequest&lt;PreparationOrderInListDTO&gt;.
    /// </summary>
    public GetAllPreparationOrdersRequest()
    {
    }
}

[TypeScriptMessage]
public class GetAllPreparationOrdersResponse : GetAllResponse<PreparationOrderInListDTO>
{
    public GetAllPreparationOrdersResponse()
    {
        // An empty array rather than null lets consumers loop over All straight away when nothing
        // is returned.
        All = [];
    }

    public override PreparationOrderInListDTO[] All { get; set; }
}

[TypeScriptMessage]
public class CreatePreparationOrderRequest : CreateRequest<PreparationOrderForEditionDTO>
{
    /// <summary>
    /// No payload is needed to ask for a new record. The response returns an empty
    /// PreparationOrderForEditionDTO in Data.
    /// </summary>
    public CreatePreparationOrderRequest()
    {
    }
}

[TypeScriptMessage]
public class CreatePreparationOrderResponse : CreateResponse<PreparationOrderForEditionDTO>
{
    public CreatePreparationOrderResponse()
    {
        Data = new PreparationOrderForEditionDTO();
    }

    public override PreparationOrderForEditionDTO Data { get; set; }
}

[TypeScriptMessage(IsBlocking = true)]
public class SavePreparationOrderRequest : SaveRequest<PreparationOrderForEditionDTO>
{
    public SavePreparationOrderRequest()
    {
        // Save sends the full edition DTO, so Data starts as an empty instance ready to be filled.
        Data = new PreparationOrderForEditionDTO();
    }

    public override PreparationOrderForEditionDTO Data { get; set; }
}

[TypeScriptMessage]
public class SavePreparationOrderResponse : SaveResponse<PreparationOrderForEditionDTO>
{
    /// <summary>
    /// No members are added, so the save result is only what SaveResponse defines.
    /// </summary>
    public SavePreparationOrderResponse()
    {
    }
}

[TypeScriptMessage]
public class DuplicatePreparationOrderRequest : DuplicateRequest<PreparationOrderForEditionDTO>
{
    public DuplicatePreparationOrderRequest()
    {
        // The duplicate request identifies its source by Id alone. Zero, the int default, stands
        // until a caller assigns one.
        Id = 0;
    }

    public override int Id { get; set; }
}

[TypeScriptMessage]
public class DuplicatePreparationOrderResponse : DuplicateResponse<PreparationOrderForEditionDTO>
{
    public DuplicatePreparationOrderResponse()
    {
        Data = new PreparationOrderForEditionDTO();
    }

    public override PreparationOrderForEditionDTO Data { get; set; }
}

[TypeScriptMessage(IsBlocking = true)]
public class DeletePreparationOrderRequest : DeleteRequest<PreparationOrderInListDTO>
{
    public DeletePreparationOrderRequest()
    {
        // Delete is typed to the in-list DTO but, like the other Id-based requests here, only
        // overrides Id.
        Id = 0;
    }

    public override int Id { get; set; }
}

[TypeScriptMessage]
public class DeletePreparationOrderResponse : DeleteResponse<PreparationOrderInListDTO>
{
    public DeletePreparationOrderResponse()
    {
    }
}

[TypeScriptMessage]
public class EditPreparationOrderRequest : EditRequest<PreparationOrderForEditionDTO>
{
    public EditPreparationOrderRequest()
    {
        Id = 0;
    }

    public override int Id { get; set; }
}

[TypeScriptMessage]
public class EditPreparationOrderResponse : EditResponse<PreparationOrderForEditionDTO>
{
    public EditPreparationOrderResponse()
    {
        Data = new PreparationOrderForEditionDTO();
    }

    public override PreparationOrderForEditionDTO Data { get; set; }
}

[TypeScriptMessage(IsBlocking = true)]
public class ValidatePreparationOrderRequest : ValidateRequest<PreparationOrderForEditionDTO>
{
    public ValidatePreparationOrderRequest()
    {
        // Validation takes the whole edition DTO in Data, not an Id, so the constructor gives it
        // an empty instance.
        Data = new PreparationOrderForEditionDTO();
    }

    public override PreparationOrderForEditionDTO Data { get; set; }
}

[TypeScriptMessage]
public class ValidatePreparationOrderResponse : ValidateResponse<PreparationOrderForEditionDTO>
{
    public ValidatePreparationOrderResponse()
    {
        // The response's Notification is created up front, so it is non-null even before a handler
        // writes to it.
        Notification = new NotificationDTO();
    }

    public override NotificationDTO Notification { get; set; }
}
