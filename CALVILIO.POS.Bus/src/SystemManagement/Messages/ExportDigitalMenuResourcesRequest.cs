using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Request to export the card's resources to an Excel file.
/// </summary>
[TypeScriptMessage]
public class ExportDigitalMenuResourcesRequest : AbstractMessage
{
    /// <summary>
    /// Fields start empty rather than null; the sender passes the resource set to write to the
    /// file.
    /// </summary>
    public ExportDigitalMenuResourcesRequest()
    {
        // Code of the reference language; empty until the sender sets it.
        ReferenceLanguageCode = "";
        // Languages and Items together describe what is exported.
        Languages = [];
        Items = [];
    }
    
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
