using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Request to import the card's resources from an Excel file
/// </summary>
[TypeScriptMessage]
public class ImportDigitalMenuResourcesRequest : AbstractMessage
{
    /// <summary>
    /// All fields start empty rather than null; the file content and the current resource set are
    /// sent together.
    /// </summary>
    public ImportDigitalMenuResourcesRequest()
    {
        // Raw bytes of the uploaded Excel file; empty until the sender attaches it.
        ExcelContent = [];
        // Code of the reference language; empty until the sender sets it.
        ReferenceLanguageCode = "";
        Languages = [];
        Items = [];
    }
    
    /// <summary>
    /// Content of the Excel file with the items with its translations
    /// </summary>
    public byte[] ExcelContent { get; set; }
    
    /// <summary>
    /// The code of the language used as the text's reference.
    /// </summary>
    public string ReferenceLanguageCode { get; set; }

    /// <summary>
    /// List of languages in which then given menu's resources should be translated.
    /// </summary>
    public LanguageDTO[] Languages { get; set; }

    /// <summary>
    /// List of items of the menu's resources, each item containing the id and name of the item and its
    /// translations in each language.
    /// </summary>
    public DigitalMenuResourceItemForEditionDTO[] Items { get; set; }
}
