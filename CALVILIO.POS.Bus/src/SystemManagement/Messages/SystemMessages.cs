/*
 * Bus messages for size groups, built on the generic request and response bases: save response,
 * duplicate, delete, edit and validate. A separate pair fetches product key entries for a
 * category. Requests that target an existing group carry only its Id, while validate carries the
 * whole group. Responses with a payload start it as an empty DTO, so it is never null after
 * construction. Each override is tagged 1 for protobuf-net. Delete is typed on SizeGroupInListDTO,
 * while the other operations use SizeGroupForEditionDTO.
 */
using ProtoBuf;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using System.Xml.Serialization;
using CALVILIO.POS.Common;


namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    #region System Management Messages

     #region Save

    /// <summary>
    /// Declares no members or constructor beyond what SaveResponse provides.
    /// </summary>
    [ProtoContract]
    public class SaveSizeGroupResponse : SaveResponse<SizeGroupForEditionDTO>
    {
    }
    #endregion

    #region Duplicate

    [ProtoContract]
    public class DuplicateSizeGroupRequest : DuplicateRequest<SizeGroupForEditionDTO>
    {
        public DuplicateSizeGroupRequest()
        	: base()
        {
            // Zero is the unset Id; the caller sets the id of the size group this request refers
            // to.
            this.Id = 0;
        }
        #region Id
        
	    [ProtoMember(1)]
        public override int Id
        {
            get;
            set;
        }
        #endregion
    }

    [ProtoContract]
    public class DuplicateSizeGroupResponse : DuplicateResponse<SizeGroupForEditionDTO>
    {
        public DuplicateSizeGroupResponse() 
			: base()
        {
			// The duplicated group comes back in Data, which starts as an empty DTO so it is never
			// null after construction.
			this.Data = new SizeGroupForEditionDTO();
        }
        #region Data
        
        [ProtoMember(1)]
        public override SizeGroupForEditionDTO Data
        {
            get;
            set;
        }
        #endregion
    }
    #endregion

    #region Delete

    /// <summary>
    /// Typed on SizeGroupInListDTO rather than the edition DTO used by save, duplicate, edit and
    /// validate.
    /// </summary>
    [ProtoContract]
    public class DeleteSizeGroupRequest : DeleteRequest<SizeGroupInListDTO>
    {
        public DeleteSizeGroupRequest()
        	: base()
        {
            // Zero is the unset Id.
            this.Id = 0;
        }
        #region Id
        
	    [ProtoMember(1)]
        public override int Id
        {
            get;
            set;
        }
        #endregion
    }

    /// <summary>
    /// Declares nothing beyond what DeleteResponse provides.
    /// </summary>
    [ProtoContract]
    public class DeleteSizeGroupResponse : DeleteResponse<SizeGroupInListDTO>
    {
    }
    #endregion

    #region Edit

    [ProtoContract]
    public class EditSizeGroupRequest : EditRequest<SizeGroupForEditionDTO>
    {
        public EditSizeGroupRequest()
        	: base()
        {
            // Zero is the unset Id.
            this.Id = 0;
        }
        #region Id
        
	    [ProtoMember(1)]
        public override int Id
        {
            get;
            set;
        }
        #endregion
    }

    [ProtoContract]
    public class EditSizeGroupResponse : EditResponse<SizeGroupForEditionDTO>
    {
        public EditSizeGroupResponse() : base() 
        {
            // Data starts as an empty edition DTO, so a reply read without tag 1 still exposes an
            // object.
            Data	= new SizeGroupForEditionDTO();
        }
       
        #region Data
        
       [ProtoMember(1)]
        public override SizeGroupForEditionDTO Data
        {
            get;
            set;
        }
        #endregion    
    
    }
    #endregion

    #region Validate

    [ProtoContract]
    public class ValidateSizeGroupRequest : ValidateRequest<SizeGroupForEditionDTO>
    {
        public ValidateSizeGroupRequest() : base() 
        {
            // Validate carries the whole group as Data rather than an Id, and starts it as an
            // empty DTO.
            Data = new SizeGroupForEditionDTO();
        }

        
        [ProtoMember(1)]
        public override SizeGroupForEditionDTO Data
        {
            get;
            set;
        }
    
    }

    [ProtoContract]
    public class ValidateSizeGroupResponse : ValidateResponse<Bus.SystemManagement.DTOs.SizeGroupForEditionDTO>
    {
        public ValidateSizeGroupResponse() : base() 
        {
            // Notification starts as an empty NotificationDTO, so the reply holds an object even
            // when tag 1 is absent.
            Notification = new NotificationDTO();
        }
        
        [ProtoMember(1)]
        public override NotificationDTO Notification
        {
            get;
            set;
        }
    }
    #endregion

    #region GetProductKeysByCategoryRequest

    [ProtoContract]
    public class GetProductKeysByCategoryRequest : AbstractMessage
    {
	    public GetProductKeysByCategoryRequest() : base()
	    {
		    // Zero is the unset category id.
		    this.CategoryId = 0;
	    }
	    #region CategoryId
        
       [ProtoMember(1)]
        public int CategoryId
        {
            get;
            set;
        }
        #endregion
    }
    #endregion

    #region GetProductKeysCategoryResponse
    
    [ProtoContract]
    public class GetProductKeysCategoryResponse : AbstractMessage
    {
	    public GetProductKeysCategoryResponse() : base()
	    {
		    // Products starts as an empty array. Because the constructor runs before reading, a
		    // reply with no product entries deserializes to an empty array rather than null.
		    this.Products = new ProductForKeyDTO[0];
	    }
	    #region Products
        
        [ProtoMember(1)]
        public ProductForKeyDTO[] Products
        {
            get;
            set;
        }
	    #endregion
    }
    #endregion
    #endregion

}
