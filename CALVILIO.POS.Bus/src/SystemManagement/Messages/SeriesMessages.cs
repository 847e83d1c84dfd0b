using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{    
    #region GetAllSeriesRequest

    /// <summary>
    /// Represents a request to get all series
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class GetAllSeriesRequest : GetAllRequest<SerieInListDTO>
    {
        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public GetAllSeriesRequest() { }        
    }
    #endregion

    #region GetAllSeriesResponse

    /// <summary>
    /// Represents the services' response of a request to get all series
    /// </summary>
    [TypeScriptMessage]
    public class GetAllSeriesResponse : GetAllResponse<SerieInListDTO>
    {
        /// <summary>
        ///  Gets or sets a list of series
        /// </summary>
        public override SerieInListDTO[] All { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public GetAllSeriesResponse()
        {
            // Starts as an empty array so a response with no series still serializes as a list.
            this.All = new SerieInListDTO[] { };
        }
    }
    #endregion

    #region CreateSerieRequest

    /// <summary>
    /// Represents a request to create the serie for edition
    /// </summary>
    [TypeScriptMessage]
    public class CreateSerieRequest : CreateRequest<SerieForEditionDTO>
    {
        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public CreateSerieRequest() { }
    }
    #endregion

    #region CreateSerieResponse

    /// <summary>
    /// Represents the services' response of a request to create the serie 
    /// </summary>
    [TypeScriptMessage]
    public class CreateSerieResponse : CreateResponse<SerieForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the serie for edition
        /// </summary>
        public override SerieForEditionDTO Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public CreateSerieResponse()
        {
            // Starts with an empty DTO so Data is never null.
            this.Data = new SerieForEditionDTO();
        }
    }
    #endregion

    #region SaveSerieRequest

    /// <summary>
    /// Represents a request to save the serie
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class SaveSerieRequest : SaveRequest<SerieForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the serie save
        /// </summary>
        public override SerieForEditionDTO Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public SaveSerieRequest()
        {
            // Starts with an empty DTO; the caller replaces it with the serie to save.
            this.Data = new SerieForEditionDTO();            
        }        
    }
    #endregion

    #region SaveSerieResponse

    /// <summary>
    /// Represents the services' response of a request to save the serie
    /// </summary>    
    [TypeScriptMessage]
    public class SaveSerieResponse : SaveResponse<SerieForEditionDTO>
    {
        /// <summary>
        ///Initializes a new instance of the class
        /// </summary>
        public SaveSerieResponse() { }        
    }
    #endregion

    #region DuplicateSerieRequest

    /// <summary>
    /// Represents a request to duplicate the serie
    /// </summary>
    [TypeScriptMessage]
    public class DuplicateSerieRequest : DuplicateRequest<SerieForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the id for the new serie
        /// </summary>
        public override int Id { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public DuplicateSerieRequest() 
        {
            // Zero is the default id; the caller must set the id of the serie to copy.
            this.Id = 0;
        }
    }
    #endregion

    #region DuplicateSerieResponse

    /// <summary>
    /// Represents the services' response of a request to duplicate the serie
    /// </summary>
    [TypeScriptMessage]
    public class DuplicateSerieResponse : DuplicateResponse<SerieForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the new duplicated serie 
        /// </summary>
        public override SerieForEditionDTO Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public DuplicateSerieResponse()
        {
            // Starts with an empty DTO so Data is never null.
            this.Data = new SerieForEditionDTO();
        }
    }
    #endregion

    #region DeleteSerieRequest

    /// <summary>
    /// Represents a request to delete the serie
    /// </summary>    
    [TypeScriptMessage(IsBlocking = true)]
    public class DeleteSerieRequest : DeleteRequest<SerieInListDTO>
    {
        /// <summary>
        /// Gets or sets the id of the serie to delete
        /// </summary>
        public override int Id { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public DeleteSerieRequest() 
        {
            // Zero is the default id; the caller must set the id of the serie to delete.
            this.Id = 0;
        }
    }
    #endregion

    #region DeleteSerieResponse

    /// <summary>
    /// Represents the services' response of a request to delete the serie
    /// </summary>
    [TypeScriptMessage]
    public class DeleteSerieResponse : DeleteResponse<SerieInListDTO>
    {
        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public DeleteSerieResponse() { }
    }
    #endregion

    #region  EditSerieRequest

    /// <summary>
    /// Represents a request to edit the serie
    /// </summary>
    [TypeScriptMessage]
    public class EditSerieRequest : EditRequest<SerieForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the id of the serie to edit
        /// </summary>
        public override int Id { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public EditSerieRequest() 
        {
            // Zero is the default id; the caller must set the id of the serie to load.
            this.Id = 0;
        }
    }
    #endregion

    #region  EditSerieResponse

    /// <summary>
    /// Represents the services' response of a request to edit the serie
    /// </summary>
    [TypeScriptMessage]
    public class EditSerieResponse : EditResponse<SerieForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the serie to edit
        /// </summary>
        public override SerieForEditionDTO Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public EditSerieResponse()
        {
            // Starts with an empty DTO so Data is never null.
            this.Data = new SerieForEditionDTO();
        }
    }
    #endregion

    #region ValidateSerieRequest

    /// <summary>
    /// Represents a request to validate the serie 
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class ValidateSerieRequest : ValidateRequest<SerieForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the serie to validate
        /// </summary>
        public override SerieForEditionDTO Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public ValidateSerieRequest() 
        {
            // Starts with an empty DTO; the caller replaces it with the serie to validate.
            this.Data = new SerieForEditionDTO();
        }
    }
    #endregion

    #region ValidateSerieResponse

    /// <summary>
    /// Represents the services' response of a request to validate the serie
    /// </summary>
    [TypeScriptMessage]
    public class ValidateSerieResponse : ValidateResponse<SerieForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the notification generated if there is any error 
        /// </summary>
        public override NotificationDTO Notification { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public ValidateSerieResponse()
        {
            // Starts with an empty notification so callers can read it without a null check.
            this.Notification = new NotificationDTO();
        }
    }
    #endregion
}
