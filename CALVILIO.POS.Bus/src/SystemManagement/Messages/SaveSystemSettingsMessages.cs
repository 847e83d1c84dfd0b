/*
 * Save request carrying a whole SystemSettingsDTO as tag 1, and a response that adds nothing to
 * SaveResponse.
 */
using ProtoBuf;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{	
	#region SaveSystemSettingsRequest
	[ProtoContract]
	public class SaveSystemSettingsRequest : SaveRequest<SystemSettingsDTO>
	{
		public SaveSystemSettingsRequest() 
			: base() 
		{
		    // An empty settings object is created here, so a request read without tag 1 still has
		    // non-null Data.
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

	#region SaveSystemSettingsResponse
	[ProtoContract]
	public class SaveSystemSettingsResponse : SaveResponse<SystemSettingsDTO>
	{
		public SaveSystemSettingsResponse()
			: base()
		{
		}
	}
	#endregion
}
