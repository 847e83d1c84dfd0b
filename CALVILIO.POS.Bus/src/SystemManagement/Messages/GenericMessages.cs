/*
 * Generic abstract bases for the management messages, one request and response pair per operation,
 * all deriving from AbstractMessage. Edit, delete and duplicate requests name their target by an
 * abstract int Id; save and validate requests carry an abstract Data. Responses return an abstract
 * Data entity or an abstract All array. Concrete subclasses in this document give each request and
 * its response the same DTO type argument.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

public abstract class GetAllRequest<TInList> : AbstractMessage
{
}

public abstract class GetAllResponse<TInList> : AbstractMessage
{
    public abstract TInList[] All { get; set; }
}

public abstract class CreateRequest<TForEdition>: AbstractMessage
{
}

public abstract class CreateResponse<TForEdition> : AbstractMessage
{
    public abstract TForEdition Data { get; set; }
}

public abstract class EditRequest<TForEdition> : AbstractMessage
{
    public abstract int Id { get; set; }
}

public abstract class EditResponse<TForEdition> : AbstractMessage
{
    public abstract TForEdition Data { get; set; }
}

public abstract class DeleteRequest<TInList> : AbstractMessage
{
    public abstract int Id{ get; set; }
}

public abstract class DeleteResponse<TInList> : AbstractMessage
{
}

public abstract class DuplicateRequest<TForEdition> : AbstractMessage
{
    public abstract int Id { get; set; }
}

public abstract class DuplicateResponse<TForEdition> : AbstractMessage
{
    public abstract TForEdition Data { get; set; }
}

public abstract class SaveRequest<TForEdition> : AbstractMessage
{
    public abstract TForEdition Data { get; set; }
}

public abstract class SaveResponse<TForEdition> : AbstractMessage
{
}

public abstract class ValidateRequest<TForEdition> : AbstractMessage
{
    public abstract TForEdition Data { get; set; }
}

/// <summary>
/// The validation reply carries a NotificationDTO rather than the TForEdition data, so subclasses
/// override Notification and declare no Data.
/// </summary>
public abstract class ValidateResponse<TForEdition> : AbstractMessage
{
    public abstract NotificationDTO Notification { get; set; }
}
