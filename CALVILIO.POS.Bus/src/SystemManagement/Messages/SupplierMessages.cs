/*
 * Declares the bus messages for internal suppliers: delete, edit and validate pairs, plus a
 * CanEdit pair that asks whether a supplier may be edited and why not. The CRUD messages narrow
 * generic bases to the internal-supplier list DTO or edition DTO. The CanEdit pair derives
 * directly from AbstractMessage and carries just an Id in and a flag with a reason out.
 * Constructors seed non-null defaults so no payload is null on a new message.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region Delete/InternalSupplier

/// <summary>
/// Keyed on the list DTO, while edit and validate use the edition DTO.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class DeleteInternalSupplierRequest : DeleteRequest<InternalSupplierInListDTO>
{
    public DeleteInternalSupplierRequest() 
    {
        this.Id = 0;
    }
    public override int Id { get; set; }
}

[TypeScriptMessage]
public class DeleteInternalSupplierResponse : DeleteResponse<InternalSupplierInListDTO>
{
}
#endregion

#region Edit/InternalSupplier

[TypeScriptMessage]
public class EditInternalSupplierRequest : EditRequest<InternalSupplierForEditionDTO>
{
    public EditInternalSupplierRequest() 
    {
        this.Id = 0;
    }
    public override int Id { get; set; }
}

[TypeScriptMessage]
public class EditInternalSupplierResponse : EditResponse<InternalSupplierForEditionDTO>
{
    public EditInternalSupplierResponse() 
    {
        // A new, empty DTO keeps Data non-null if a handler never assigns it.
        this.Data = new InternalSupplierForEditionDTO();
    }

    public override InternalSupplierForEditionDTO Data { get; set; }
}
#endregion

#region InternalSupplier

[TypeScriptMessage(IsBlocking = true)]
public class ValidateInternalSupplierRequest : ValidateRequest<InternalSupplierForEditionDTO>
{
    public ValidateInternalSupplierRequest()
    {
        this.Data = new InternalSupplierForEditionDTO();
    }

    public override InternalSupplierForEditionDTO Data { get; set; }
}

[TypeScriptMessage]
public class ValidateInternalSupplierResponse : ValidateResponse<InternalSupplierForEditionDTO>
{
    public ValidateInternalSupplierResponse() 
    {
        // An empty NotificationDTO lets callers read validation results without a null check.
        this.Notification = new NotificationDTO();
    }
    public override NotificationDTO Notification { get; set; }
}
#endregion

#region InternalSupplier

[TypeScriptMessage]
public class CanEditInternalSupplierRequest : Common.Messages.AbstractMessage
{
    public CanEditInternalSupplierRequest() 
    {
        this.Id = 0;
    }
    public int Id { get; set; }
}

[TypeScriptMessage]
public class CanEditInternalSupplierResponse : Common.Messages.AbstractMessage
{
    public CanEditInternalSupplierResponse() 
    {
        // Defaults to false, so an unfilled response denies the edit rather than allowing it.
        this.CanBeEdited = false;
        // Starts as an empty string even though the property is nullable, so a fresh response has
        // a non-null Reason.
        this.Reason = string.Empty;
    }
    public bool CanBeEdited { get; set; }
    public string? Reason { get; set; }
}
#endregion
