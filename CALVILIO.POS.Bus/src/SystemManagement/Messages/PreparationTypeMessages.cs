/*
 * Request and response messages for preparation types, one pair per operation: get all, create,
 * save, duplicate, delete, edit and validate. List results use PreparationTypeInListDTO, and
 * single-record messages use PreparationTypeForEditionDTO. Requests that target an existing record
 * override Id and initialise it to zero. Payload members such as All, Data and Notification are
 * overridden and filled with an empty array or a new instance in the constructor. IsBlocking =
 * true appears on the get-all, save, delete and validate requests only.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetAllPreparationTypesRequest : GetAllRequest<PreparationTypeInListDTO>
{
    /// <summary>
    /// There are no fields of its own, so this request carries only what
    /// GetAllRequest&lt;PreparationTypeInListDTO&gt; defines.
    /// </summary>
    public GetAllPreparationTypesRequest()
    {
    }
}

[TypeScriptMessage]
public class GetAllPreparationTypesResponse : GetAllResponse<PreparationTypeInListDTO>
{
    public GetAllPreparationTypesResponse()
    {
        // The array starts empty, not null, so a response with no preparation types still exposes
        // a usable All.
        All = [];
    }

    public override PreparationTypeInListDTO[] All { get; set; }
}

[TypeScriptMessage]
public class CreatePreparationTypeRequest : CreateRequest<PreparationTypeForEditionDTO>
{
    /// <summary>
    /// The create request has no members. Its response's constructor fills Data with an empty
    /// PreparationTypeForEditionDTO.
    /// </summary>
    public CreatePreparationTypeRequest()
    {
    }
}

[TypeScriptMessage]
public class CreatePreparationTypeResponse : CreateResponse<PreparationTypeForEditionDTO>
{
    public CreatePreparationTypeResponse()
    {
        Data = new PreparationTypeForEditionDTO();
    }

    public override PreparationTypeForEditionDTO Data { get; set; }
}

[TypeScriptMessage(IsBlocking = true)]
public class SavePreparationTypeRequest : SaveRequest<PreparationTypeForEditionDTO>
{
    public SavePreparationTypeRequest()
    {
        // The save request carries the edited record itself, so Data is pre-created for callers to
        // set fields on.
        Data = new PreparationTypeForEditionDTO();
    }

    public override PreparationTypeForEditionDTO Data { get; set; }
}

[TypeScriptMessage]
public class SavePreparationTypeResponse : SaveResponse<PreparationTypeForEditionDTO>
{
    /// <summary>
    /// SaveResponse is used unchanged, so no extra result fields come back beyond the base ones.
    /// </summary>
    public SavePreparationTypeResponse()
    {
    }
}

[TypeScriptMessage]
public class DuplicatePreparationTypeRequest : DuplicateRequest<PreparationTypeForEditionDTO>
{
    public DuplicatePreparationTypeRequest()
    {
        // Setting zero repeats the int default. Duplicate, delete and edit requests all rely on
        // the caller to set Id.
        Id = 0;
    }

    public override int Id { get; set; }
}

[TypeScriptMessage]
public class DuplicatePreparationTypeResponse : DuplicateResponse<PreparationTypeForEditionDTO>
{
    public DuplicatePreparationTypeResponse()
    {
        Data = new PreparationTypeForEditionDTO();
    }

    public override PreparationTypeForEditionDTO Data { get; set; }
}

[TypeScriptMessage(IsBlocking = true)]
public class DeletePreparationTypeRequest : DeleteRequest<PreparationTypeInListDTO>
{
    public DeletePreparationTypeRequest()
    {
        Id = 0;
    }

    public override int Id { get; set; }
}

[TypeScriptMessage]
public class DeletePreparationTypeResponse : DeleteResponse<PreparationTypeInListDTO>
{
    public DeletePreparationTypeResponse()
    {
    }
}

[TypeScriptMessage]
public class EditPreparationTypeRequest : EditRequest<PreparationTypeForEditionDTO>
{
    public EditPreparationTypeRequest()
    {
        // Edit is addressed by Id, while its response returns the record as an edition DTO in
        // Data.
        Id = 0;
    }

    public override int Id { get; set; }
}

[TypeScriptMessage]
public class EditPreparationTypeResponse : EditResponse<PreparationTypeForEditionDTO>
{
    public EditPreparationTypeResponse()
    {
        Data = new PreparationTypeForEditionDTO();
    }

    public override PreparationTypeForEditionDTO Data { get; set; }
}

[TypeScriptMessage(IsBlocking = true)]
public class ValidatePreparationTypeRequest : ValidateRequest<PreparationTypeForEditionDTO>
{
    public ValidatePreparationTypeRequest()
    {
        // Validation works on the full edition DTO, which starts empty so Data is never null on a
        // new request.
        Data = new PreparationTypeForEditionDTO();
    }

    public override PreparationTypeForEditionDTO Data { get; set; }
}

[TypeScriptMessage]
public class ValidatePreparationTypeResponse : ValidateResponse<PreparationTypeForEditionDTO>
{
    public ValidatePreparationTypeResponse()
    {
        // Notification is created in the constructor, giving handlers a non-null NotificationDTO
        // to work with.
        Notification = new NotificationDTO();
    }

    public override NotificationDTO Notification { get; set; }
}
