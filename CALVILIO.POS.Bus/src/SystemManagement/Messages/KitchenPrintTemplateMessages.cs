/*
 * Declares the bus messages for managing kitchen print templates, following the same list, create,
 * edit, save, delete, duplicate and validate pairs as the other system-management entities. Each
 * constructor seeds its payload with an empty array, a new DTO, a new NotificationDTO or Id 0, so
 * no payload is null on a freshly built message. A separate CanDelete pair, built on
 * AbstractMessage rather than a generic CRUD base, lets a caller ask whether a template may be
 * deleted before sending DeleteKitchenPrintTemplateRequest. The list, save, delete and validate
 * requests are flagged IsBlocking = true.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region GetAll/KitchenPrintTemplate

/// <summary>
/// Declares no members; it exists to bind GetAllRequest to the template list DTO.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class GetAllKitchenPrintTemplateRequest : GetAllRequest<KitchenPrintTemplateInListDTO>
{
    public GetAllKitchenPrintTemplateRequest()
    {
    }
}

[TypeScriptMessage]
public class GetAllKitchenPrintTemplateResponse : GetAllResponse<KitchenPrintTemplateInListDTO>
{
    public GetAllKitchenPrintTemplateResponse() 
    {
        // An empty array keeps All enumerable when no templates are returned or the response is
        // never filled.
        this.All = new KitchenPrintTemplateInListDTO[] { };
    }

    public override KitchenPrintTemplateInListDTO[] All { get; set; }
}
#endregion

#region Create/KitchenPrintTemplate

/// <summary>
/// Carries nothing beyond its base; the blank template comes back in the response.
/// </summary>
[TypeScriptMessage]
public class CreateKitchenPrintTemplateRequest : CreateRequest<KitchenPrintTemplateForEditionDTO> 
{
    public CreateKitchenPrintTemplateRequest() 
    {
    }
}

[TypeScriptMessage]
public class CreateKitchenPrintTemplateResponse : CreateResponse<KitchenPrintTemplateForEditionDTO>
{
    public CreateKitchenPrintTemplateResponse() 
    {
        // Data starts as a blank template DTO, the starting point the caller fills in.
        this.Data = new KitchenPrintTemplateForEditionDTO();
    }
    public override KitchenPrintTemplateForEditionDTO Data { get; set; }
}
#endregion

#region Edit/KitchenPrintTemplate

[TypeScriptMessage]
public class EditKitchenPrintTemplateRequest : EditRequest<KitchenPrintTemplateForEditionDTO>
{
    public EditKitchenPrintTemplateRequest() 
    {
        // Id 0 is the default; set it to the key of the template to load.
        this.Id = 0;
    }
    public override int Id { get; set; }
}

[TypeScriptMessage]
public class EditKitchenPrintTemplateResponse : EditResponse<KitchenPrintTemplateForEditionDTO>
{
    public EditKitchenPrintTemplateResponse() 
    {
        this.Data = new KitchenPrintTemplateForEditionDTO();
    }

    public override KitchenPrintTemplateForEditionDTO Data { get; set; }
}
#endregion


#region Save/KitchenPrintTemplate

[TypeScriptMessage(IsBlocking = true)]
public class SaveKitchenPrintTemplateRequest : SaveRequest<KitchenPrintTemplateForEditionDTO>
{
    public SaveKitchenPrintTemplateRequest()
    {
        // Data is non-null from construction, so the caller can fill its fields in place before
        // sending.
        this.Data = new KitchenPrintTemplateForEditionDTO();
    }

    public override KitchenPrintTemplateForEditionDTO Data { get; set; }
}

/// <summary>
/// Adds no members; any save result comes from SaveResponse.
/// </summary>
[TypeScriptMessage]
public class SaveKitchenPrintTemplateResponse : SaveResponse<KitchenPrintTemplateForEditionDTO>
{
}
#endregion

#region Delete/KitchenPrintTemplate

/// <summary>
/// Keyed on the list DTO, like GetAll, rather than the edition DTO.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class DeleteKitchenPrintTemplateRequest : DeleteRequest<KitchenPrintTemplateInListDTO>
{
    public DeleteKitchenPrintTemplateRequest() 
    {
        this.Id = 0;
    }
    public override int Id { get; set; }
}

[TypeScriptMessage]
public class DeleteKitchenPrintTemplateResponse : DeleteResponse<KitchenPrintTemplateInListDTO>
{
}
#endregion

#region Duplicate/KitchenPrintTemplate

[TypeScriptMessage]
public class DuplicateKitchenPrintTemplateRequest : DuplicateRequest<KitchenPrintTemplateForEditionDTO>
{
	public DuplicateKitchenPrintTemplateRequest() 
	{
		// Id 0 is the default until the caller sets the key of the template to copy.
		this.Id = 0;
	}
	public override int Id { get; set; }
}

[TypeScriptMessage]
public class DuplicateKitchenPrintTemplateResponse : DuplicateResponse<KitchenPrintTemplateForEditionDTO>
{
    public DuplicateKitchenPrintTemplateResponse()
    {
        this.Data = new KitchenPrintTemplateForEditionDTO();
    }
    public override KitchenPrintTemplateForEditionDTO Data { get; set; }
}
#endregion
#region KitchenPrintTemplate

[TypeScriptMessage(IsBlocking = true)]
public class ValidateKitchenPrintTemplateRequest : ValidateRequest<KitchenPrintTemplateForEditionDTO>
{
    public ValidateKitchenPrintTemplateRequest()
    {
        this.Data = new KitchenPrintTemplateForEditionDTO();
    }

    public override KitchenPrintTemplateForEditionDTO Data { get; set; }
}

[TypeScriptMessage]
public class ValidateKitchenPrintTemplateResponse : ValidateResponse<KitchenPrintTemplateForEditionDTO>
{
    public ValidateKitchenPrintTemplateResponse() 
    {
        // A fresh NotificationDTO means an unfilled validation response still exposes a readable,
        // empty notification.
        this.Notification = new NotificationDTO();
    }
    public override NotificationDTO Notification { get; set; }
}
#endregion
#region KitchenPrintTemplate

/// <summary>
/// Stands outside the CRUD bases, deriving directly from AbstractMessage, and carries only the Id
/// of the template to check.
/// </summary>
[TypeScriptMessage]
public class CanDeleteKitchenPrintTemplateRequest : Common.Messages.AbstractMessage
{
    public CanDeleteKitchenPrintTemplateRequest() 
    {
        this.Id = 0;
    }
    public int Id { get; set; }
}

[TypeScriptMessage]
public class CanDeleteKitchenPrintTemplateResponse : Common.Messages.AbstractMessage
{
    public CanDeleteKitchenPrintTemplateResponse() 
    {
        // Defaults to false, so a response that no handler has filled reads as "cannot be deleted"
        // rather than permitting the delete.
        this.CanBeDeleted = false;
    }
    public bool CanBeDeleted { get; set; }
}
#endregion
