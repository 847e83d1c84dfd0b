/*
 * Request and response messages for predefined notes: get all, create, save, duplicate, delete,
 * edit and validate. List operations use PredefinedNoteInListDTO, and single-record operations use
 * PredefinedNoteForEditionDTO. Requests that name a record override Id and start it at zero.
 * Messages that carry a record override Data, All or Notification and give it a fresh empty value
 * in the constructor. Only the get-all, save, delete and validate requests are marked IsBlocking =
 * true.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetAllPredefinedNotesRequest : GetAllRequest<PredefinedNoteInListDTO>
{
    public GetAllPredefinedNotesRequest()
    {
    }
}

[TypeScriptMessage]
public class GetAllPredefinedNotesResponse : GetAllResponse<PredefinedNoteInListDTO>
{
    public GetAllPredefinedNotesResponse()
    {
        // All starts as an empty array, so a response with no notes still holds a non-null
        // collection.
        All = [];
    }

    public override PredefinedNoteInListDTO[] All { get; set; }
}

[TypeScriptMessage]
public class CreatePredefinedNoteRequest : CreateRequest<PredefinedNoteForEditionDTO>
{
    /// <summary>
    /// The create request has no fields of its own. The matching response's constructor supplies an
    /// empty edition DTO in Data.
    /// </summary>
    public CreatePredefinedNoteRequest()
    {
    }
}

[TypeScriptMessage]
public class CreatePredefinedNoteResponse : CreateResponse<PredefinedNoteForEditionDTO>
{
    public CreatePredefinedNoteResponse()
    {
        Data = new PredefinedNoteForEditionDTO();
    }

    public override PredefinedNoteForEditionDTO Data { get; set; }
}

[TypeScriptMessage(IsBlocking = true)]
public class SavePredefinedNoteRequest : SaveRequest<PredefinedNoteForEditionDTO>
{
    public SavePredefinedNoteRequest()
    {
        // The save request sends the edition DTO itself rather than an Id, so Data is pre-filled
        // for callers to populate.
        Data = new PredefinedNoteForEditionDTO();
    }

    public override PredefinedNoteForEditionDTO Data { get; set; }
}

[TypeScriptMessage]
public class SavePredefinedNoteResponse : SaveResponse<PredefinedNoteForEditionDTO>
{
    /// <summary>
    /// This response adds nothing to SaveResponse, so only the base members come back after a save.
    /// </summary>
    public SavePredefinedNoteResponse()
    {
    }
}

[TypeScriptMessage]
public class DuplicatePredefinedNoteRequest : DuplicateRequest<PredefinedNoteForEditionDTO>
{
    public DuplicatePredefinedNoteRequest()
    {
        // Zero matches the int default, and callers set Id before sending.
        Id = 0;
    }

    public override int Id { get; set; }
}

[TypeScriptMessage]
public class DuplicatePredefinedNoteResponse : DuplicateResponse<PredefinedNoteForEditionDTO>
{
    public DuplicatePredefinedNoteResponse()
    {
        Data = new PredefinedNoteForEditionDTO();
    }

    public override PredefinedNoteForEditionDTO Data { get; set; }
}

[TypeScriptMessage(IsBlocking = true)]
public class DeletePredefinedNoteRequest : DeleteRequest<PredefinedNoteInListDTO>
{
    public DeletePredefinedNoteRequest()
    {
        Id = 0;
    }

    public override int Id { get; set; }
}

[TypeScriptMessage]
public class DeletePredefinedNoteResponse : DeleteResponse<PredefinedNoteInListDTO>
{
    public DeletePredefinedNoteResponse()
    {
    }
}

[TypeScriptMessage]
public class EditPredefinedNoteRequest : EditRequest<PredefinedNoteForEditionDTO>
{
    public EditPredefinedNoteRequest()
    {
        Id = 0;
    }

    public override int Id { get; set; }
}

[TypeScriptMessage]
public class EditPredefinedNoteResponse : EditResponse<PredefinedNoteForEditionDTO>
{
    public EditPredefinedNoteResponse()
    {
        Data = new PredefinedNoteForEditionDTO();
    }

    public override PredefinedNoteForEditionDTO Data { get; set; }
}

[TypeScriptMessage(IsBlocking = true)]
public class ValidatePredefinedNoteRequest : ValidateRequest<PredefinedNoteForEditionDTO>
{
    public ValidatePredefinedNoteRequest()
    {
        Data = new PredefinedNoteForEditionDTO();
    }

    public override PredefinedNoteForEditionDTO Data { get; set; }
}

[TypeScriptMessage]
public class ValidatePredefinedNoteResponse : ValidateResponse<PredefinedNoteForEditionDTO>
{
    public ValidatePredefinedNoteResponse()
    {
        // A fresh NotificationDTO means a newly built response never holds a null Notification.
        Notification = new NotificationDTO();
    }

    public override NotificationDTO Notification { get; set; }
}
