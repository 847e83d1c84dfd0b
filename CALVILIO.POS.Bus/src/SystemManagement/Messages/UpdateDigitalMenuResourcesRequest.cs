using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Request to update the reference language code, the languages and the items of the card's resources.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class UpdateDigitalMenuResourcesRequest : AbstractMessage
{
    /// <summary>
    /// Every field starts empty rather than null, so an unset request still serialises and
    /// iterates.
    /// </summary>
    public UpdateDigitalMenuResourcesRequest()
    {
        // Code of the reference language; empty until the sender sets it.
        ReferenceLanguageCode = "";
        // Languages and Items are sent together and describe the same resource set.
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
