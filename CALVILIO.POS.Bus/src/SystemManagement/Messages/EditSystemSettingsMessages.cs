/*
 * Edit request and response for the system settings. The request names a settings record by Id,
 * and the response returns its SystemSettingsDTO. Each is exposed as tag 1 through an override of
 * the generic base member.
 */
using ProtoBuf;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{	
	#region EditSystemSettingsRequest
	[ProtoContract]
	public class EditSystemSettingsRequest : EditRequest<SystemSettingsDTO>
	{
		public EditSystemSettingsRequest() 
			: base() 
		{ 
		    // Zero is the unset Id.
		    this.Id = 0;
		}

        #region Id
        /// <summary>
        /// The ProtoMember attribute sits on the override, so this contract serializes Id as tag 1.
        /// </summary>
        [ProtoMember(1)]
        public override int Id { get; set; }
        #endregion
	}
	#endregion

	#region EditSystemSettingsResponse
	[ProtoContract]
	public class EditSystemSettingsResponse : EditResponse<SystemSettingsDTO>
	{
		public EditSystemSettingsResponse() 
			: base() 
		{
		    // Data starts as an empty settings object, so the response never exposes null after
		    // construction.
		    this.Data = new SystemSettingsDTO();
		}
	
        #region Data
        [ProtoMember(1)]
        public override SystemSettingsDTO Data
        {
            get;
            set;
        }
        #endregion
	}
	#endregion
}
