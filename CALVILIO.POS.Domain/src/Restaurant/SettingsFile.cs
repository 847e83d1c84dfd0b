/*
 * Holds a named XML configuration document of a given SettingsFileType and reads values from it.
 * The entity compares by the base identity plus Name, Type and Content. It also offers sample
 * templates: a fixed `<table-payment>` document, and two builders that pass a type name with a
 * `<card-processor>` or `<cash-control>` template to F. SettingsFileExtensions re-parses Content
 * with XDocument on every call and finds `add` elements by their name attribute through XPath.
 * GetAdyenPrinterParams and ParseAdyenPrinterParams work as a pair: the first packs the whole
 * Content into a prefixed Base64 string, and the second unpacks three values from it.
 */
using System;
using System.Text;
using System.Xml.Linq;
using System.Xml.XPath;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Restaurant;

public class SettingsFile : Entity<SettingsFile>
{

    /// <summary>
    /// Starts with empty strings and the CashControl type, so a new instance has no null Name or
    /// Content; the public setters still accept null, which is why GetHashCode guards against it.
    /// </summary>
    public SettingsFile()
    {
        Name = "";
        Type = SettingsFileType.CashControl;
        Content = "";
    }

    public virtual string Name { get; set; }

    public virtual SettingsFileType Type { get; set; }

    public virtual string Content { get; set; }

    public override string ToString()
    {
        return $"Fichero de Configuración/{Id}: {Name}";
    }

    /// <summary>
    /// Adds a value comparison of the three settings to the base entity equality; string == is
    /// ordinal and case-sensitive, so contents that differ only in letter case are not equal.
    /// </summary>
    protected bool Equals(SettingsFile other)
    {
        return base.Equals(other) && Name == other.Name && Type == other.Type && Content == other.Content;
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // Requires the exact runtime type, so an instance of a derived type never equals a plain
        // SettingsFile even with identical values.
        if (obj.GetType() != this.GetType()) return false;
        return Equals((SettingsFile)obj);
    }

    public override int GetHashCode()
    {
        // unchecked lets the repeated multiply-by-397 wrap on overflow instead of throwing; a null
        // Name or Content contributes 0, matching the null-tolerant string == in Equals.
        unchecked
        {
            var hashCode = base.GetHashCode();
            hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (int)Type;
            hashCode = (hashCode * 397) ^ (Content != null ? Content.GetHashCode() : 0);
            return hashCode;
        }
    }
    
    /// <summary>
    /// Returned verbatim, with no type slot: the mappings are commented out except the card payment
    /// method, and only the type and listening-port entries are active.
    /// </summary>
    public const string SampleCardProcessorTablePaymentSettings =
        @"<table-payment>

	<!-- Asignación de TPVs de Ágora a cada datáfono del procesador de pagos -->
	<pos-mappings>
		<!-- <pos processorPosId=""1"" agoraPosId=""1""/> -->
	</pos-mappings>

	<!-- Asignación de formas de pago del datáfono a formas de pago de Ágora -->
	<payment-method-mappings>
		<card-payment-method processorPaymentMethodName=""TARJETA""/>
		<!-- <additional-payment-method processorPaymentMethodName=""EFECTIVO"" agoraPaymentMethodId=""1""/> -->
	</payment-method-mappings>


	<!-- Tipo de pasarela de pago: clearone -->
	<add name=""type"" value=""clearone""/>

	<!-- CLEARONE -->

	<!--Puerto para escuchar las transacciones realizadas por el datáfono que se usa para cobro en mesa-->
	<add name=""clearone.listening-port"" value=""2244""/>
	

</table-payment>";
    
    /// <summary>
    /// Returns the `&lt;card-processor&gt;` template with processorType passed to F for the `type`
    /// element; the template lists keys for every processor kind named in its comment, whatever
    /// type is chosen. Its agorapay.useDevicePrinter is "false", so GetAdyenPrinterParams returns
    /// null for a freshly built file until that value is edited.
    /// </summary>
    public static string CreateSampleCashProcessorSettingsFor(string processorType)
    {
        return @"<card-processor>
	
	<!-- Tipo de Pasarela de pago. clearone, redsys, agorapay -->
	<add name=""type"" value=""{0}""/>

	<!-- Ágora Payments: Configuración Pinpad Cloud -->	
	<add name=""agorapay.apiKey""><![CDATA[]]></add>
	<add name=""agorapay.deviceSerial"" value=""S1EL-XXXXXXX""/>
	<add name=""agorapay.serviceUrl"" value=""https://terminal-api-live.adyen.com/sync""/>
	<add name=""agorapay.useDevicePrinter"" value=""false""/>
	<add name=""agorapay.currency"" value=""""/>

	<!-- CLEARONE: Configuración Pinpad USB -->	
	<add name=""clearone.config-file"" value=""c:\ClearOne\CoServiceEMV.cfg""/>

	<!-- CLEARONE: Configuración CM5 Itos -->	
	<add name=""clearone.cm5.ip"" value=""""/>
	<add name=""clearone.cm5.port"" value=""8890""/>
	<add name=""clearone.cm5.customer"" value=""""/>
	<add name=""clearone.cm5.shop"" value=""""/>
	<add name=""clearone.cm5.pos"" value=""""/>

	<!-- REDSYS: Configuración para TPVPC -->

	<!-- Entorno: test | production -->
	<add name=""redsys.tpvpc.environment"" value=""test""/>
	<!-- Número de comercio -->
	<add name=""redsys.tpvpc.business-code"" value=""""/>
	<!-- Clave de firma -->
	<add name=""redsys.tpvpc.signature-key"" value=""""/>
	<!-- Número terminal -->
	<add name=""redsys.tpvpc.terminal-code"" value=""""/>

	<!-- REDSYS: Configuración para mPOS  -->	

	<!-- Entorno: integration | certification | production -->
	<add name=""redsys.mpos.environment"" value=""integration""/>
	<!-- Usuario -->
	<add name=""redsys.mpos.user"" value=""""/>
	<!-- Contraseña -->
	<add name=""redsys.mpos.password"" value=""""/>
	<!-- Número de Comercio -->
	<add name=""redsys.mpos.business-code"" value=""""/>
	<!-- Número de Terminal -->
	<add name=""redsys.mpos.terminal-code"" value=""""/>
	<!-- Tipos de conexión: bluetooth | usb | wifi -->
	<add name=""redsys.mpos.pinpad-connection-type"" value=""wifi""/>
	<!-- Configuración de conexión wifi -->
	<add name=""redsys.mpos.pinpad-wifi-ip"" value=""""/>
	<add name=""redsys.mpos.pinpad-wifi-port"" value=""9876""/>
	<add name=""redsys.mpos.pinpad-bluetooth-serial-number"" value=""""/>

</card-processor>".F(processorType);
    }
    
    /// <summary>
    /// Same pattern for `&lt;cash-control&gt;`: machineType goes with the template to F, and
    /// GetCashControlType later reads the resulting `type` element back.
    /// </summary>
    public static string CreateSampleCashControlSettingsFor(string machineType)
    {
        return @"<cash-control>
	
	<!-- Tipo de Máquina. cashlogy|cashkeeper|cashguard|cashdro|cashdrows|cashinfinity|cashprotect -->
	<add name=""type"" value=""{0}""/>

	<!-- Imprimir variación de caja cuando se realice una operación avanzada y descuadre con Ágora. true|false-->
	<add name=""print-discrepancy"" value=""false""/>
	
	<!-- CASHKEEPER -->
	
	<!-- Parámetros de conexión. Si el equipo no requiere IP, se puede dejar en blanco -->
	<add name=""cashkeeper.ip"" value=""""/>

	<!-- CASHLOGY -->
	
	<!-- Parámetros de conexión -->
	<add name=""cashlogy.ip"" value=""127.0.0.1""/>
	<add name=""cashlogy.port"" value=""8092""/>
	<add name=""cashlogy.connector-file-path"" value=""C:\Cashlogy\CashlogyConnector\CashlogyConnector.exe""/>
	<!-- Tiempo de espera para el arranque de CashlogyConnector en milisegundos -->
	<add name=""cashlogy.connector-start-wait-time"" value=""1000""/>
	<!-- Mostrar mensaje de aviso cuando los niveles de monedas son bajos -->
	<add name=""cashlogy.warn-on-low-levels"" value=""false""/>
	
	<!-- Comando para inicializar -->
	<add name=""cashlogy.init-command"" value=""#I#""/>
	<!-- Comando para finalizar CashlogyConnector -->
	<add name=""cashlogy.close-connector-command"" value=""#E#""/>
	<!-- Comando para cobrar -->
	<add name=""cashlogy.collect-command"" value=""#C#00001#1#{{0:F0}}#0#0#0#0#0#1#0#0#""/>
	<!-- Comando para dispensar -->
	<add name=""cashlogy.refund-command"" value=""#P#{{0:F0}}#1#1#0#""/>
	<!-- Comando para ver el estado de Cashlogy -->
	<add name=""cashlogy.status-command"" value=""#D#b#""/>
	<!-- Comando para obtener la cantidad total en efectivo de Cashlogy -->
	<add name=""cashlogy.total-command"" value=""#T#""/>
	<!-- Comando para añadir cambios -->
	<add name=""cashlogy.add-change-command"" value=""#A#1#""/>
	<!-- Comando para dar cambio -->
	<add name=""cashlogy.give-change-command"" value=""#H#1#""/>
	<!-- Comando para cierre/fondo de caja -->
	<add name=""cashlogy.close-day-command"" value=""#F#1#""/>
	<!-- Comando para Backoffice -->
	<add name=""cashlogy.backoffice-command"" value=""#G#0#0#0#1#1#1#1#1#1#1#1#1#1#""/>

	<!-- CASHPROTECT-->
	
	<!-- Parámetros de conexión -->
	<add name=""cashprotect.ip"" value=""127.0.0.1""/>
	<add name=""cashprotect.port"" value=""8082""/>
	<add name=""cashprotect.connector-file-path"" value=""C:\Cash Protect\CashConnector\CashConnector.exe""/>

	<!-- CASHGUARD -->
	
	<!-- Puerto COM al que se encuentra conectada la máquina -->
	<add name=""cashguard.com-port"" value=""COM3""/>

	<!-- Id de Cajero para informes que se puedan sacar desde el BackOffice o Store Manager -->
	<add name=""cashguard.cashier-id"" value=""""/>
	<!-- Id de Caja Registradora para informes que se puedan sacar desde el BackOffice o Store Manager -->
	<add name=""cashguard.cash-register-id"" value=""""/>

	<!-- CASHDRO -->

	<!-- Aplicación de enlace con CashDro (CashDroLink) para el enlace con ficheros -->
	<add name=""cashdro.connector-file-path"" value=""C:\Program Files (x86)\CashDro\CashDro.exe""/>
	<!-- Rutas de las carpetas para el intercambio de ficheros. Estas carpetas deben estar creadas previamente -->
	<add name=""cashdro.connector-request-path"" value=""""/>
	<add name=""cashdro.connector-response-path"" value=""""/>

	<!-- CASHDROWS (Servicios Web) -->

	<!-- IP de la máquina -->
	<add name=""cashdrows.ip"" value=""192.168.0.27""/>
	<!-- Usuario -->
	<add name=""cashdrows.user"" value=""admin""/>
	<!-- Clave -->
	<add name=""cashdrows.password"" value=""1""/>

	<!-- CASHINFINITY -->

	<!-- Modelo de máquina: ci10|ci5-->
	<add name=""cashinfinity.model"" value=""ci5""/>

	<!-- Ip de la máquina CashInfinity-->
	<add name=""cashinfinity.ip"" value=""""/>
	<!-- Ip en la red local del tpv -->
	<add name=""cashinfinity.pos-ip"" value=""""/>
	<!-- Puerto del tpv que recibe notificaciones de CashInfinity -->
	<add name=""cashinfinity.pos-port"" value=""55561""/>

	<!-- 
		Modo de arqueo: watermark | fixed. 

		El modo watermark mantendrá en los recicladores las cantidades de cada denominación indicada en la configuración
		de la máquina de control de efectivo.

		El modo fixed mantendrá en los recicladores una cantidad total fija que será usada como fondo de caja.
	-->
	<add name=""cashinfinity.collect-mode"" value=""watermark""/>
	<!-- 
		Importe a mantener cuando modo de arqueo es fixed. El formato debe utilizar . (punto) como separador de 
	    decimales. Si no se indica ningún valor, se pedirá cada vez que se realice un arqueo. 
	-->
	<add name=""cashinfinity.collect-mode.fixed-amount"" value=""100.00""/>
	
</cash-control>".F(machineType);
   }

}

public static class SettingsFileExtensions
{

    /// <summary>
    /// Trace: with `&lt;add name="agorapay.useDevicePrinter" value="True"/&gt;`, the lowered value
    /// is "true", so the method returns "AdyenPrinter:" followed by the Base64 of the UTF-8 bytes
    /// of the entire Content. A missing element or value attribute turns into null through the
    /// null-conditional chain, so the comparison is false and the result is null.
    /// </summary>
    public static string GetAdyenPrinterParams(this SettingsFile file)
    {
        var xml = XDocument.Parse(file.Content);
        var isPrinterActive = xml
            .XPathSelectElement("//card-processor/add[@name='agorapay.useDevicePrinter']")?.Attribute("value")?.Value.ToLower() == "true";

        if (!isPrinterActive)
            return null;

        return "AdyenPrinter:" + Convert.ToBase64String(Encoding.UTF8.GetBytes(file.Content));
    }

    /// <summary>
    /// Has no null-conditional, so the content needs a `cash-control` root with an `add
    /// name='type'` element that carries a value attribute, or the chained calls throw. The result
    /// is lowercased, so "TYPE" comes back as "type".
    /// </summary>
    public static string GetCashControlType(this SettingsFile settingsFile)
    {
        var xml = XDocument.Parse(settingsFile.Content);
        return xml.XPathSelectElement("//cash-control/add[@name='type']").Attribute("value").Value.ToLower();
    }

    public static string GetCardProcessorType(this SettingsFile settingsFile)
    {
        var xml = XDocument.Parse(settingsFile.Content);
        return xml.XPathSelectElement("//card-processor/add[@name='type']").Attribute("value").Value.ToLower();
    }

    /// <summary>
    /// Because GetCardProcessorType lowercases, any letter case of "agorapay" matches; content with
    /// no card-processor type element, such as a cash-control file, throws there instead of
    /// returning false.
    /// </summary>
    public static bool IsAgoraPay(this SettingsFile settingsFile)
    {
        return settingsFile.GetCardProcessorType() == "agorapay";
    }


    /// <summary>
    /// Checks for the same prefix that GetAdyenPrinterParams prepends.
    /// </summary>
    public static bool IsAdyenPrinterParams(string adyenPrinterParams) =>
        adyenPrinterParams.StartsWith("AdyenPrinter:");

    public static (string serviceUrl, string deviceSerialNumber, string apiKey) ParseAdyenPrinterParams(
        string adyenPrinterParams)
    {
        // Precondition: the argument must come from GetAdyenPrinterParams, not from raw XML or any
        // other string.
        Check.Require(IsAdyenPrinterParams(adyenPrinterParams),
            $"No se pueden obtener los parámetros porque {adyenPrinterParams} no es una impresora de adyen");

        // Splitting on ':' and taking index 1 yields the whole payload, because the Base64
        // alphabet has no colon; only the prefix's own colon splits the string.
        var xml = XDocument.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(adyenPrinterParams.Split(':')[1])));

        // Takes the element text when it is non-blank and trims it; otherwise it falls back to the
        // value attribute. This lets the templates' apiKey sit in a CDATA body while the URL and
        // serial sit in value attributes.
        string GetValue(XElement x)
        {
            if (string.IsNullOrWhiteSpace(x.Value))
                return x.Attribute("value").Value;
            else
                return x.Value.Trim();
        }

        // All three `add` elements must be present under card-processor; the tuple order is URL,
        // serial number, then key.
        var url = GetValue(xml.XPathSelectElement("//card-processor/add[@name='agorapay.serviceUrl']"));
        var serialNumber = GetValue(xml.XPathSelectElement("//card-processor/add[@name='agorapay.deviceSerial']"));
        var key = GetValue(xml.XPathSelectElement("//card-processor/add[@name='agorapay.apiKey']"));

        return (url, serialNumber, key);
    }
}
