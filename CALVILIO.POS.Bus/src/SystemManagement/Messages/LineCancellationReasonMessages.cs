/*
 * Declares the bus messages for managing line cancellation reasons, one request and response pair
 * each for list, create, save, duplicate, delete, edit and validate. Every class narrows a generic
 * base message to either the list DTO or the edition DTO and adds no logic of its own.
 * Constructors put a non-null default in each payload (an empty array, a new DTO, a new
 * NotificationDTO, or Id 0), which a caller or deserializer then overwrites. Requests for list,
 * save, delete and validate are marked IsBlocking = true; the rest carry only TypeScriptMessage.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region GetAll/LineCancellationReason

/// <summary>
/// Declares no members; it only fixes GetAllRequest to the reason list DTO.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class GetAllLineCancellationReasonsRequest : GetAllRequest<LineCancellationReasonInListDTO>
{
    public GetAllLineCancellationReasonsRequest()
    {
    }
}

[TypeScriptMessage]
public class GetAllLineCancellationReasonsResponse : GetAllResponse<LineCancellationReasonInListDTO>
{
    public GetAllLineCancellationReasonsResponse() 
    {
        // Starting from an empty array means a response with no reasons, or one never filled,
        // still enumerates safely as zero items.
        this.All = new LineCancellationReasonInListDTO[] { };
    }

    public override LineCancellationReasonInListDTO[] All { get; set; }
}
#endregion

#region Create/LineCancellationReason

/// <summary>
/// Holds nothing beyond its base; the new reason's starting values arrive in the response.
/// </summary>
[TypeScriptMessage]
public class CreateLineCancellationReasonRequest : CreateRequest<LineCancellationReasonForEditionDTO> 
{
    public CreateLineCancellationReasonRequest() 
    {
    }
}

[TypeScriptMessage]
public class CreateLineCancellationReasonResponse : CreateResponse<LineCancellationReasonForEditionDTO>
{
    public CreateLineCancellationReasonResponse() 
    {
        // A new, empty DTO gives the caller a non-null reason to populate.
        this.Data = new LineCancellationReasonForEditionDTO();
    }
    public override LineCancellationReasonForEditionDTO Data { get; set; }
}
#endregion


#region Save/LineCancellationReason

[TypeScriptMessage(IsBlocking = true)]
public class SaveLineCancellationReasonRequest : SaveRequest<LineCancellationReasonForEditionDTO>
{
    public SaveLineCancellationReasonRequest()
    {
        // Data is created up front so the caller can set fields on it directly instead of
        // assigning a new DTO.
        this.Data = new LineCancellationReasonForEditionDTO();
    }

    public override LineCancellationReasonForEditionDTO Data { get; set; }
}

/// <summary>
/// Adds no members; the save outcome lives entirely in SaveResponse.
/// </summary>
[TypeScriptMessage]
public class SaveLineCancellationReasonResponse : SaveResponse<LineCancellationReasonForEditionDTO>
{
}
#endregion

#region Duplicate/LineCancellationReason

[TypeScriptMessage]
public class DuplicateLineCancellationReasonRequest : DuplicateRequest<LineCancellationReasonForEditionDTO>
{
	public DuplicateLineCancellationReasonRequest() 
	{
		// Id 0 stays in place until the caller sets the key of the reason to copy.
		this.Id = 0;
	}
	public override int Id { get; set; }
}

[TypeScriptMessage]
public class DuplicateLineCancellationReasonResponse : DuplicateResponse<LineCancellationReasonForEditionDTO>
{
    public DuplicateLineCancellationReasonResponse()
    {
        // Non-null from construction, so Data can be read even if no copy was assigned.
        this.Data = new LineCancellationReasonForEditionDTO();
    }
    public override LineCancellationReasonForEditionDTO Data { get; set; }
}
#endregion
#region Delete/LineCancellationReason

/// <summary>
/// Delete is typed on the list DTO, as GetAll is, while the other operations use the edition DTO.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class DeleteLineCancellationReasonRequest : DeleteRequest<LineCancellationReasonInListDTO>
{
    public DeleteLineCancellationReasonRequest() 
    {
        this.Id = 0;
    }
    public override int Id { get; set; }
}

[TypeScriptMessage]
public class DeleteLineCancellationReasonResponse : DeleteResponse<LineCancellationReasonInListDTO>
{
}
#endregion

#region Edit/LineCancellationReason

[TypeScriptMessage]
public class EditLineCancellationReasonRequest : EditRequest<LineCancellationReasonForEditionDTO>
{
    public EditLineCancellationReasonRequest() 
    {
        // Id 0 is the default; set it to the key of the reason to load for editing.
        this.Id = 0;
    }
    public override int Id { get; set; }
}

[TypeScriptMessage]
public class EditLineCancellationReasonResponse : EditResponse<LineCancellationReasonForEditionDTO>
{
    public EditLineCancellationReasonResponse() 
    {
        this.Data = new LineCancellationReasonForEditionDTO();
    }

    public override LineCancellationReasonForEditionDTO Data { get; set; }
}
#endregion

#region LineCancellationReason

[TypeScriptMessage(IsBlocking = true)]
public class ValidateLineCancellationReasonRequest : ValidateRequest<LineCancellationReasonForEditionDTO>
{
    public ValidateLineCancellationReasonRequest()
    {
        // The request starts with an empty DTO; the caller fills it with the values to check.
        this.Data = new LineCancellationReasonForEditionDTO();
    }

    public override LineCancellationReasonForEditionDTO Data { get; set; }
}

[TypeScriptMessage]
public class ValidateLineCancellationReasonResponse : ValidateResponse<LineCancellationReasonForEditionDTO>
{
    public ValidateLineCancellationReasonResponse() 
    {
        // An empty NotificationDTO means an unfilled response still yields a readable
        // notification.
        this.Notification = new NotificationDTO();
    }
    public override NotificationDTO Notification { get; set; }
}
#endregion
