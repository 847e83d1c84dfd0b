/*
 * Declares the bus messages for managing labels: list, create, save, duplicate, delete, edit and
 * validate, each as a request and response pair over a generic base typed on the label list DTO or
 * edition DTO. Constructors set payloads to an empty array, a new DTO, a new NotificationDTO or Id
 * 0, so none start out null. The list, save, duplicate, delete and validate requests, and also the
 * duplicate response, carry IsBlocking = true.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region GetAll/Label

/// <summary>
/// Declares no members; it only binds GetAllRequest to the label list DTO.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class GetAllLabelsRequest : GetAllRequest<LabelInListDTO>
{
    public GetAllLabelsRequest()
    {
    }
}

[TypeScriptMessage]
public class GetAllLabelsResponse : GetAllResponse<LabelInListDTO>
{
    public GetAllLabelsResponse() 
    {
        // An empty array lets callers iterate All even when no labels come back.
        this.All = new LabelInListDTO[] { };
    }

    public override LabelInListDTO[] All { get; set; }
}
#endregion

#region Create/Label

/// <summary>
/// Carries nothing beyond its base; the blank label returns in the response's Data.
/// </summary>
[TypeScriptMessage]
public class CreateLabelRequest : CreateRequest<LabelForEditionDTO> 
{
    public CreateLabelRequest() 
    {
    }
}

[TypeScriptMessage]
public class CreateLabelResponse : CreateResponse<LabelForEditionDTO>
{
    public CreateLabelResponse() 
    {
        this.Data = new LabelForEditionDTO();
    }
    public override LabelForEditionDTO Data { get; set; }
}
#endregion


#region Save/Label

[TypeScriptMessage(IsBlocking = true)]
public class SaveLabelRequest : SaveRequest<LabelForEditionDTO>
{
    public SaveLabelRequest()
    {
        // Data begins as an empty label DTO rather than null, ready to be filled before sending.
        this.Data = new LabelForEditionDTO();
    }

    public override LabelForEditionDTO Data { get; set; }
}

[TypeScriptMessage]
public class SaveLabelResponse : SaveResponse<LabelForEditionDTO>
{
}
#endregion

#region Duplicate/Label

/// <summary>
/// Id 0 is the default until the caller sets the key of the label to copy.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class DuplicateLabelRequest : DuplicateRequest<LabelForEditionDTO>
{
	public DuplicateLabelRequest() 
	{
		this.Id = 0;
	}
	public override int Id { get; set; }
}

/// <summary>
/// Unlike the other responses in this file, this one is flagged IsBlocking = true as well as its
/// request.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class DuplicateLabelResponse : DuplicateResponse<LabelForEditionDTO>
{
    public DuplicateLabelResponse()
    {
        this.Data = new LabelForEditionDTO();
    }
    public override LabelForEditionDTO Data { get; set; }
}
#endregion
#region Delete/Label

/// <summary>
/// Keyed on the list DTO, matching GetAll rather than Edit.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class DeleteLabelRequest : DeleteRequest<LabelInListDTO>
{
    public DeleteLabelRequest() 
    {
        this.Id = 0;
    }
    public override int Id { get; set; }
}

[TypeScriptMessage]
public class DeleteLabelResponse : DeleteResponse<LabelInListDTO>
{
}
#endregion

#region Edit/Label

[TypeScriptMessage]
public class EditLabelRequest : EditRequest<LabelForEditionDTO>
{
    public EditLabelRequest() 
    {
        this.Id = 0;
    }
    public override int Id { get; set; }
}

[TypeScriptMessage]
public class EditLabelResponse : EditResponse<LabelForEditionDTO>
{
    public EditLabelResponse() 
    {
        this.Data = new LabelForEditionDTO();
    }

    public override LabelForEditionDTO Data { get; set; }
}
#endregion

#region Label

[TypeScriptMessage(IsBlocking = true)]
public class ValidateLabelRequest : ValidateRequest<LabelForEditionDTO>
{
    public ValidateLabelRequest()
    {
        this.Data = new LabelForEditionDTO();
    }

    public override LabelForEditionDTO Data { get; set; }
}

[TypeScriptMessage]
public class ValidateLabelResponse : ValidateResponse<LabelForEditionDTO>
{
    public ValidateLabelResponse() 
    {
        // An empty NotificationDTO lets callers read the outcome without a null check.
        this.Notification = new NotificationDTO();
    }
    public override NotificationDTO Notification { get; set; }
}
#endregion
