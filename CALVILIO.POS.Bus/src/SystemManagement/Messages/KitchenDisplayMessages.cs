/*
 * Declares the bus messages for managing kitchen displays, one request and one response class for
 * each of list, create, save, duplicate, delete, edit and validate. Each class only binds a
 * generic base message to the list DTO or the edition DTO. Constructors fill the payload with an
 * empty array, a new DTO, a new NotificationDTO or Id 0, so a message built with the parameterless
 * constructor has no null payload until something overwrites it. All classes carry
 * TypeScriptMessage; the list, save, delete and validate requests also set IsBlocking = true.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region GetAll/KitchenDisplay

/// <summary>
/// Declares no members of its own; it only fixes GetAllRequest to the list DTO so the message has a
/// concrete type.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class GetAllKitchenDisplaysRequest : GetAllRequest<KitchenDisplayInListDTO>
{
    public GetAllKitchenDisplaysRequest()
    {
    }
}

[TypeScriptMessage]
public class GetAllKitchenDisplaysResponse : GetAllResponse<KitchenDisplayInListDTO>
{
    public GetAllKitchenDisplaysResponse() 
    {
        // An empty array rather than null means a response that is never filled reads as zero
        // kitchen displays, and callers can enumerate All without a null check.
        this.All = new KitchenDisplayInListDTO[] { };
    }

    public override KitchenDisplayInListDTO[] All { get; set; }
}
#endregion

#region Create/KitchenDisplay

/// <summary>
/// Carries nothing beyond its base; the new record travels back in the response's Data.
/// </summary>
[TypeScriptMessage]
public class CreateKitchenDisplayRequest : CreateRequest<KitchenDisplayForEditionDTO> 
{
    public CreateKitchenDisplayRequest() 
    {
    }
}

[TypeScriptMessage]
public class CreateKitchenDisplayResponse : CreateResponse<KitchenDisplayForEditionDTO>
{
    public CreateKitchenDisplayResponse() 
    {
        // A blank DTO is the starting shape of a new kitchen display, so Data is non-null even if
        // a handler never assigns it.
        this.Data = new KitchenDisplayForEditionDTO();
    }
    public override KitchenDisplayForEditionDTO Data { get; set; }
}
#endregion


#region Save/KitchenDisplay

[TypeScriptMessage(IsBlocking = true)]
public class SaveKitchenDisplayRequest : SaveRequest<KitchenDisplayForEditionDTO>
{
    public SaveKitchenDisplayRequest()
    {
        // Data starts as an empty DTO, not null; the caller replaces or fills it with the edited
        // values before sending.
        this.Data = new KitchenDisplayForEditionDTO();
    }

    public override KitchenDisplayForEditionDTO Data { get; set; }
}

/// <summary>
/// Adds no members, so anything a save reports comes entirely from SaveResponse.
/// </summary>
[TypeScriptMessage]
public class SaveKitchenDisplayResponse : SaveResponse<KitchenDisplayForEditionDTO>
{
}
#endregion

#region Duplicate/KitchenDisplay

[TypeScriptMessage]
public class DuplicateKitchenDisplayRequest : DuplicateRequest<KitchenDisplayForEditionDTO>
{
	public DuplicateKitchenDisplayRequest() 
	{
		// Id 0 is only the default; the caller must set the key of the display to copy.
		this.Id = 0;
	}
	public override int Id { get; set; }
}

[TypeScriptMessage]
public class DuplicateKitchenDisplayResponse : DuplicateResponse<KitchenDisplayForEditionDTO>
{
    public DuplicateKitchenDisplayResponse()
    {
        this.Data = new KitchenDisplayForEditionDTO();
    }
    public override KitchenDisplayForEditionDTO Data { get; set; }
}
#endregion
#region Delete/KitchenDisplay

/// <summary>
/// Delete is typed on the list DTO, like GetAll, while create, save, duplicate, edit and validate
/// use the edition DTO.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class DeleteKitchenDisplayRequest : DeleteRequest<KitchenDisplayInListDTO>
{
    public DeleteKitchenDisplayRequest() 
    {
        this.Id = 0;
    }
    public override int Id { get; set; }
}

[TypeScriptMessage]
public class DeleteKitchenDisplayResponse : DeleteResponse<KitchenDisplayInListDTO>
{
}
#endregion

#region Edit/KitchenDisplay

[TypeScriptMessage]
public class EditKitchenDisplayRequest : EditRequest<KitchenDisplayForEditionDTO>
{
    public EditKitchenDisplayRequest() 
    {
        // Id 0 is the default until the caller sets the key of the display to load for editing.
        this.Id = 0;
    }
    public override int Id { get; set; }
}

[TypeScriptMessage]
public class EditKitchenDisplayResponse : EditResponse<KitchenDisplayForEditionDTO>
{
    public EditKitchenDisplayResponse() 
    {
        this.Data = new KitchenDisplayForEditionDTO();
    }

    public override KitchenDisplayForEditionDTO Data { get; set; }
}
#endregion

#region KitchenDisplay

[TypeScriptMessage(IsBlocking = true)]
public class ValidateKitchenDisplayRequest : ValidateRequest<KitchenDisplayForEditionDTO>
{
    public ValidateKitchenDisplayRequest()
    {
        this.Data = new KitchenDisplayForEditionDTO();
    }

    public override KitchenDisplayForEditionDTO Data { get; set; }
}

[TypeScriptMessage]
public class ValidateKitchenDisplayResponse : ValidateResponse<KitchenDisplayForEditionDTO>
{
    public ValidateKitchenDisplayResponse() 
    {
        // Starting with an empty NotificationDTO lets callers read the validation outcome without
        // guarding against null.
        this.Notification = new NotificationDTO();
    }
    public override NotificationDTO Notification { get; set; }
}
#endregion
