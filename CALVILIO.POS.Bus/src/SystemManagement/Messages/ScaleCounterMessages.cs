using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    #region GetAllScaleCounterRequest

    /// <summary>
    /// Represents a request send from a client to the service in order get all the DTO's objects
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class GetAllScaleCounterRequest : GetAllRequest<ScaleCounterInListDTO>
    {
        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public GetAllScaleCounterRequest() { }
    }
    #endregion

    #region GetAllScaleCounterResponse

    /// <summary>
    /// Represents the services' response of a request to get all the DTO's objects 
    /// </summary>
    public class GetAllScaleCounterResponse : GetAllResponse<ScaleCounterInListDTO>
    {
        /// <summary>
        ///  Gets or sets a list of DTO's
        /// </summary>
        public override ScaleCounterInListDTO[] All { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public GetAllScaleCounterResponse()
        {
            // Starts as an empty array so a response with no scale counters still serializes as a
            // list and callers need no null check.
            this.All = new ScaleCounterInListDTO[] { };
        }
    }
    #endregion

    #region CreateScaleCounterRequest

    /// <summary>
    /// Represents a request to create the DTO for edition
    /// </summary>
    [TypeScriptMessage]
    public class CreateScaleCounterRequest : CreateRequest<ScaleCounterForEditionDTO>
    {
        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public CreateScaleCounterRequest() { }
    }
    #endregion

    #region CreateScaleCounterResponse

    /// <summary>
    /// Represents the services' response of a request to create a new DTO 
    /// </summary>
    [TypeScriptMessage]
    public class CreateScaleCounterResponse : CreateResponse<ScaleCounterForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the DTO for edition
        /// </summary>
        public override ScaleCounterForEditionDTO Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public CreateScaleCounterResponse()
        {
            // Starts with an empty DTO so the response is never sent with a null Data.
            this.Data = new ScaleCounterForEditionDTO();
        }
    }
    #endregion

    #region SaveScaleCounterRequest

    /// <summary>
    /// Represents a request to save the DTO
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class SaveScaleCounterRequest : SaveRequest<ScaleCounterForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the DTO save
        /// </summary>
        public override ScaleCounterForEditionDTO Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public SaveScaleCounterRequest()
        {
            // Starts with an empty DTO; the caller replaces it with the scale counter to save.
            this.Data = new ScaleCounterForEditionDTO();            
        }        
    }
    #endregion

    #region SaveScaleCounterResponse

    /// <summary>
    /// Represents the services' response of a request to save the DTO
    /// </summary>    
    [TypeScriptMessage]
    public class SaveScaleCounterResponse : SaveResponse<ScaleCounterForEditionDTO>
    {
        /// <summary>
        ///Initializes a new instance of the class
        /// </summary>
        public SaveScaleCounterResponse() { }
    }
    #endregion

    #region DuplicateScaleCounterRequest

    /// <summary>
    /// Represents a request to duplicate the DTO
    /// </summary>
    [TypeScriptMessage]
    public class DuplicateScaleCounterRequest : DuplicateRequest<ScaleCounterForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the id for the new DTO
        /// </summary>
        public override int Id { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public DuplicateScaleCounterRequest() 
        {
            // Zero is the default id; the caller must set the id of the scale counter to copy.
            this.Id = 0;
        }
    }
    #endregion

    #region DuplicateScaleCounterResponse

    /// <summary>
    /// Represents the services' response of a request to duplicate the DTO
    /// </summary>
    [TypeScriptMessage]
    public class DuplicateScaleCounterResponse : DuplicateResponse<ScaleCounterForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the new duplicated DTO 
        /// </summary>
        public override ScaleCounterForEditionDTO Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public DuplicateScaleCounterResponse()
        {
            // Starts with an empty DTO so Data is never null even before the service fills it.
            this.Data = new ScaleCounterForEditionDTO();
        }
    }
    #endregion

    #region DeleteScaleCounterRequest

    /// <summary>
    /// Represents a request to delete the DTO
    /// </summary>    
    [TypeScriptMessage(IsBlocking = true)]
    public class DeleteScaleCounterRequest : DeleteRequest<ScaleCounterInListDTO>
    {
        /// <summary>
        /// Gets or sets the id of the DTO to delete
        /// </summary>
        public override int Id { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public DeleteScaleCounterRequest() 
        {
            // Zero is the default id; the caller must set the id of the scale counter to delete.
            this.Id = 0;
        }
    }
    #endregion

    #region DeleteScaleCounterResponse

    /// <summary>
    /// Represents the services' response of a request to delete the DTO
    /// </summary>
    [TypeScriptMessage]
    public class DeleteScaleCounterResponse : DeleteResponse<ScaleCounterInListDTO>
    {
        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public DeleteScaleCounterResponse() { }
    }
    #endregion

    #region  EditScaleCounterRequest

    /// <summary>
    /// Represents a request to edit the DTO
    /// </summary>
    [TypeScriptMessage]
    public class EditScaleCounterRequest : EditRequest<ScaleCounterForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the id of the DTO to edit
        /// </summary>
        public override int Id { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public EditScaleCounterRequest() 
        {
            // Zero is the default id; the caller must set the id of the scale counter to load.
            this.Id = 0;
        }
    }
    #endregion

    #region  EditScaleCounterResponse

    /// <summary>
    /// Represents the services' response of a request to edit the DTO
    /// </summary>
    [TypeScriptMessage]
    public class EditScaleCounterResponse : EditResponse<ScaleCounterForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the DTO to edit
        /// </summary>
        public override ScaleCounterForEditionDTO Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public EditScaleCounterResponse()
        {
            // Starts with an empty DTO so Data is never null.
            this.Data = new ScaleCounterForEditionDTO();
        }
    }
    #endregion

    #region ValidateScaleCounterRequest

    /// <summary>
    /// Represents a request to validate the DTO 
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class ValidateScaleCounterRequest : ValidateRequest<ScaleCounterForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the DTO to validate
        /// </summary>
        public override ScaleCounterForEditionDTO Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public ValidateScaleCounterRequest() 
        {
            // Starts with an empty DTO; the caller replaces it with the scale counter to validate.
            this.Data = new ScaleCounterForEditionDTO();
        }
    }
    #endregion

    #region ValidateScaleCounterResponse

    /// <summary>
    /// Represents the services' response of a request to validate the DTO
    /// </summary>
    [TypeScriptMessage]
    public class ValidateScaleCounterResponse : ValidateResponse<ScaleCounterForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the notification generated if there is any error 
        /// </summary>
        public override NotificationDTO Notification { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public ValidateScaleCounterResponse()
        {
            // Starts with an empty notification so callers can read it without a null check.
            this.Notification = new NotificationDTO();
        }
    }
    #endregion
}
