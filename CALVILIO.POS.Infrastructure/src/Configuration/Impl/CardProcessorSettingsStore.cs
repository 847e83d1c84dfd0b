/*
 * Turns an XML settings string into card processor settings and keeps them in memory. Initialize
 * refuses to run when cardprocessor.settings.xml sits in the application folder. Otherwise it
 * reads the add elements under card-processor into a name/value map and requires a type entry.
 * GetSettings returns the stored result and expects Initialize to have run first.
 */
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.System;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
namespace CALVILIO.POS.Infrastructure.Configuration.Impl;
public class CardProcessorSettingsStore : ICardProcessorSettingsStore
{
    /// <summary>
    /// Stays null until Initialize succeeds; GetSettings checks this.
    /// </summary>
    private CardProcessorSettings settings;
    private readonly ISystemEnvironment environment;

    public CardProcessorSettingsStore(ISystemEnvironment environment)
    {
        this.environment = environment;
    }

    private CardProcessorSettings CreateCardProcessorSettings(XDocument doc)
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        // Dictionary.Add throws on a repeated key, so each add element needs its own name
        // attribute.
        doc.Descendants("card-processor").Elements("add").ToList().ForEach(x => values.Add(x.Attribute("name").Value, GetValue(x)));
        if (!values.ContainsKey("type"))
        {
            throw new ArgumentException("No se encuentra el elemento type con el tipo de máquina de pasarela de pago");
        }
        return new CardProcessorSettings(values);
    }

    public void Initialize(string xmlSettings)
    {
        if (File.Exists(Path.Combine(environment.ApplicationLocation, "cardprocessor.settings.xml")))
        {
            throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_CANNOT_CONFIGURE_CARD_PROCESSOR_WITH_SETTINGS_XML));
        }
        // The parsed result replaces any settings from an earlier Initialize call.
        settings = CreateCardProcessorSettings(XDocument.Parse(xmlSettings));
    }

    public CardProcessorSettings GetSettings()
    {
        CALVILIO.Common.DBC.Check.Require(settings != null, "Hay que llamar a Initialize antes de poder obtener la configuración.");
        return settings;
    }

    /// <summary>
    /// Non-blank element text wins and is trimmed; otherwise the value attribute is used. For
    /// example, &lt;add name="a"&gt; b &lt;/add&gt; gives "b" and &lt;add name="a" value="c"/&gt;
    /// gives "c".
    /// </summary>
    internal static string GetValue(XElement x)
    {
        if (string.IsNullOrWhiteSpace(x.Value))
        {
            return x.Attribute("value").Value;
        }
        return x.Value.Trim();
    }
}
