/*
 * Declares the bus messages for managing major groups: list, create, save, duplicate and delete
 * pairs plus an edit request. Each class only binds a generic base message to the major-group list
 * DTO or edition DTO. Constructors give each payload a non-null default, either an empty array, a
 * new DTO or Id 0, which the caller or handler overwrites. The list, save and delete requests
 * carry IsBlocking = true.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region GetAll/MajorGroup

/// <summary>
/// Declares no members; it only binds GetAllRequest to the major-group list DTO.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class GetAllMajorGroupsRequest : GetAllRequest<MajorGroupInListDTO>
{
    public GetAllMajorGroupsRequest()
    {
    }
}

[TypeScriptMessage]
public class GetAllMajorGroupsResponse : GetAllResponse<MajorGroupInListDTO>
{
    public GetAllMajorGroupsResponse() 
    {
        // An empty array keeps All enumerable when no major groups are returned.
        this.All = new MajorGroupInListDTO[] { };
    }

    public override MajorGroupInListDTO[] All { get; set; }
}
#endregion

#region Create/MajorGroup

/// <summary>
/// Carries nothing beyond its base; the blank group returns in the response.
/// </summary>
[TypeScriptMessage]
public class CreateMajorGroupRequest : CreateRequest<MajorGroupForEditionDTO> 
{
    public CreateMajorGroupRequest() 
    {
    }
}

[TypeScriptMessage]
public class CreateMajorGroupResponse : CreateResponse<MajorGroupForEditionDTO>
{
    public CreateMajorGroupResponse() 
    {
        this.Data = new MajorGroupForEditionDTO();
    }
    public override MajorGroupForEditionDTO Data { get; set; }
}
#endregion


#region Save/MajorGroup

[TypeScriptMessage(IsBlocking = true)]
public class SaveMajorGroupRequest : SaveRequest<MajorGroupForEditionDTO>
{
    public SaveMajorGroupRequest()
    {
        // Data starts as an empty DTO so the caller can fill it in place.
        this.Data = new MajorGroupForEditionDTO();
    }

    public override MajorGroupForEditionDTO Data { get; set; }
}

/// <summary>
/// Adds no members; the result of a save comes from SaveResponse.
/// </summary>
[TypeScriptMessage]
public class SaveMajorGroupResponse : SaveResponse<MajorGroupForEditionDTO>
{
}
#endregion

#region Duplicate/MajorGroup

[TypeScriptMessage]
public class DuplicateMajorGroupRequest : DuplicateRequest<MajorGroupForEditionDTO>
{
	public DuplicateMajorGroupRequest() 
	{
		// Id 0 is the default until the caller sets the key of the group to copy.
		this.Id = 0;
	}
	public override int Id { get; set; }
}

[TypeScriptMessage]
public class DuplicateMajorGroupResponse : DuplicateResponse<MajorGroupForEditionDTO>
{
    public DuplicateMajorGroupResponse()
    {
        this.Data = new MajorGroupForEditionDTO();
    }
    public override MajorGroupForEditionDTO Data { get; set; }
}
#endregion
#region Delete/MajorGroup

/// <summary>
/// Keyed on the list DTO, like GetAll, rather than the edition DTO.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class DeleteMajorGroupRequest : DeleteRequest<MajorGroupInListDTO>
{
    public DeleteMajorGroupRequest() 
    {
        this.Id = 0;
    }
    public override int Id { get; set; }
}

[TypeScriptMessage]
public class DeleteMajorGroupResponse : DeleteResponse<MajorGroupInListDTO>
{
}
#endregion

#region Edit/MajorGroup

[TypeScriptMessage]
public class EditMajorGroupRequest : EditRequest<MajorGroupForEditionDTO>
{
    public EditMajorGroupRequest() 
    {
        // Id 0 is the default; set it to the key of the major group to load.
        this.Id = 0;
    }
    public override int Id { get; set; }
}
#endregion
