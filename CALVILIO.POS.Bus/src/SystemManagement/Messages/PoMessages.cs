/*
 * Messages for points of sale and for point-of-sale groups, one request and one response per
 * operation: get all, edit, save, validate, delete, duplicate and create. The two halves mirror
 * each other. Single items use PosInListDTO and PosForEditionDTO, and groups use PosGroupInListDTO
 * and PosGroupForEditionDTO. Requests that name an existing record override Id and start it at
 * zero. Messages that carry a record override Data or All and start it as an empty DTO or array.
 * The get-all, save, validate and delete requests are marked IsBlocking = true, as is
 * ValidatePosResponse, while ValidatePosGroupResponse is not.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// The constructor is empty, so this request carries only what GetAllRequest&lt;PosInListDTO&gt;
/// defines.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class GetAllPosRequest : GetAllRequest<PosInListDTO>
{
    public GetAllPosRequest()
    {
    }
}

[TypeScriptMessage]
public class GetAllPosResponse : GetAllResponse<PosInListDTO>
{
    public GetAllPosResponse()
    {
        // A collection expression gives a zero-length PosInListDTO array, so readers can iterate
        // All without a null check when no records are added.
        All = [];
    }

    public override PosInListDTO[] All { get; set; }
}

[TypeScriptMessage]
public class EditPosRequest : EditRequest<PosForEditionDTO>
{
    public EditPosRequest()
    {
        // The explicit zero matches the int default, so an unset edit request refers to id 0.
        Id = 0;
    }

    public override int Id { get; set; }
}

[TypeScriptMessage]
public class EditPosResponse : EditResponse<PosForEditionDTO>
{
    public EditPosResponse()
    {
        Data = new PosForEditionDTO();
    }

    public override PosForEditionDTO Data { get; set; }
}

[TypeScriptMessage(IsBlocking = true)]
public class SavePosRequest : SaveRequest<PosForEditionDTO>
{
    public SavePosRequest()
    {
        // The save request carries the whole edition DTO instead of an Id. Starting with an empty
        // instance lets callers set fields on Data directly.
        Data = new PosForEditionDTO();
    }

    public override PosForEditionDTO Data { get; set; }
}

[TypeScriptMessage]
public class SavePosResponse : SaveResponse<PosForEditionDTO>
{
    /// <summary>
    /// SavePosResponse adds no members, so its content is whatever
    /// SaveResponse&lt;PosForEditionDTO&gt; defines.
    /// </summary>
    public SavePosResponse()
    {
    }
}

[TypeScriptMessage(IsBlocking = true)]
public class ValidatePosRequest : ValidateRequest<PosForEditionDTO>
{
    public ValidatePosRequest()
    {
        Data = new PosForEditionDTO();
    }

    public override PosForEditionDTO Data { get; set; }
}

/// <summary>
/// Unlike the other response classes in this file, this one sets IsBlocking = true on its
/// attribute.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class ValidatePosResponse : ValidateResponse<PosForEditionDTO>
{
    public ValidatePosResponse()
    {
        Notification = new NotificationDTO();
    }

    /// <summary>
    /// Notification starts as a fresh NotificationDTO, so a handler can use it without creating one
    /// first.
    /// </summary>
    public override NotificationDTO Notification { get; set; }
}

[TypeScriptMessage(IsBlocking = true)]
public class DeletePosRequest : DeleteRequest<PosInListDTO>
{
    public DeletePosRequest()
    {
        Id = 0;
    }

    public override int Id { get; set; }
}

[TypeScriptMessage]
public class DeletePosResponse : DeleteResponse<PosInListDTO>
{
    public DeletePosResponse()
    {
    }
}

/// <summary>
/// The duplicate request names its source only by Id, while DuplicatePosResponse carries a full
/// edition DTO in Data.
/// </summary>
[TypeScriptMessage]
public class DuplicatePosRequest : DuplicateRequest<PosForEditionDTO>
{
    public DuplicatePosRequest()
    {
        Id = 0;
    }

    public override int Id { get; set; }
}

[TypeScriptMessage]
public class DuplicatePosResponse : DuplicateResponse<PosForEditionDTO>
{
    public DuplicatePosResponse()
    {
        Data = new PosForEditionDTO();
    }

    public override PosForEditionDTO Data { get; set; }
}

/// <summary>
/// The create request has no members of its own. Its response's constructor supplies an empty
/// PosForEditionDTO in Data.
/// </summary>
[TypeScriptMessage]
public class CreatePosRequest : CreateRequest<PosForEditionDTO>
{
    public CreatePosRequest()
    {
    }
}

[TypeScriptMessage]
public class CreatePosResponse : CreateResponse<PosForEditionDTO>
{
    public CreatePosResponse()
    {
        Data = new PosForEditionDTO();
    }

    public override PosForEditionDTO Data { get; set; }
}

/// <summary>
/// From here the same set of messages repeats for point-of-sale groups, using the group DTO types.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class GetAllPosGroupsRequest : GetAllRequest<PosGroupInListDTO>
{
    public GetAllPosGroupsRequest()
    {
    }
}

[TypeScriptMessage]
public class GetAllPosGroupsResponse : GetAllResponse<PosGroupInListDTO>
{
    public GetAllPosGroupsResponse()
    {
        // As with points of sale, the group list starts as an empty array instead of null.
        All = [];
    }

    public override PosGroupInListDTO[] All { get; set; }
}

[TypeScriptMessage]
public class EditPosGroupRequest : EditRequest<PosGroupForEditionDTO>
{
    public EditPosGroupRequest()
    {
        Id = 0;
    }

    public override int Id { get; set; }
}

[TypeScriptMessage]
public class EditPosGroupResponse : EditResponse<PosGroupForEditionDTO>
{
    public EditPosGroupResponse()
    {
        Data = new PosGroupForEditionDTO();
    }

    public override PosGroupForEditionDTO Data { get; set; }
}

[TypeScriptMessage(IsBlocking = true)]
public class SavePosGroupRequest : SaveRequest<PosGroupForEditionDTO>
{
    public SavePosGroupRequest()
    {
        Data = new PosGroupForEditionDTO();
    }

    public override PosGroupForEditionDTO Data { get; set; }
}

[TypeScriptMessage]
public class SavePosGroupResponse : SaveResponse<PosGroupForEditionDTO>
{
    public SavePosGroupResponse()
    {
    }
}

[TypeScriptMessage(IsBlocking = true)]
public class ValidatePosGroupRequest : ValidateRequest<PosGroupForEditionDTO>
{
    public ValidatePosGroupRequest()
    {
        Data = new PosGroupForEditionDTO();
    }

    public override PosGroupForEditionDTO Data { get; set; }
}

/// <summary>
/// This response is not marked blocking, unlike ValidatePosResponse above.
/// </summary>
[TypeScriptMessage]
public class ValidatePosGroupResponse : ValidateResponse<PosGroupForEditionDTO>
{
    public ValidatePosGroupResponse()
    {
        Notification = new NotificationDTO();
    }

    public override NotificationDTO Notification { get; set; }
}

[TypeScriptMessage(IsBlocking = true)]
public class DeletePosGroupRequest : DeleteRequest<PosGroupInListDTO>
{
    public DeletePosGroupRequest()
    {
        Id = 0;
    }

    public override int Id { get; set; }
}

[TypeScriptMessage]
public class DeletePosGroupResponse : DeleteResponse<PosGroupInListDTO>
{
    public DeletePosGroupResponse()
    {
    }
}

[TypeScriptMessage]
public class DuplicatePosGroupRequest : DuplicateRequest<PosGroupForEditionDTO>
{
    public DuplicatePosGroupRequest()
    {
        Id = 0;
    }

    public override int Id { get; set; }
}

[TypeScriptMessage]
public class DuplicatePosGroupResponse : DuplicateResponse<PosGroupForEditionDTO>
{
    public DuplicatePosGroupResponse()
    {
        Data = new PosGroupForEditionDTO();
    }

    public override PosGroupForEditionDTO Data { get; set; }
}

[TypeScriptMessage]
public class CreatePosGroupRequest : CreateRequest<PosGroupForEditionDTO>
{
    public CreatePosGroupRequest()
    {
    }
}

[TypeScriptMessage]
public class CreatePosGroupResponse : CreateResponse<PosGroupForEditionDTO>
{
    public CreatePosGroupResponse()
    {
        Data = new PosGroupForEditionDTO();
    }

    /// <summary>
    /// Data is overridden with the concrete group DTO type, so callers read a PosGroupForEditionDTO
    /// without casting.
    /// </summary>
    public override PosGroupForEditionDTO Data { get; set; }
}
