/*
 * Bundles at most one payment platform configuration with four optional channel settings. A null
 * channel means that channel is disabled. The platform is kept in two typed private fields, and
 * the PlatformSettings property switches between them based on PlatformType. The constructor is
 * the only place that sets the channels and the invoice template id, and it enforces that a
 * template id comes with Scan&Pay or table ordering.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Restaurant;

public class SmartMenuPaymentSettings
{
    private UPaySettings uPaySettings;
    private AdyenSettings adyenSettings;

    public SmartMenuPaymentSettings()
    {
    }

    public SmartMenuPaymentSettings(IPaymentPlatformSettings platformSettings, 
        ScanAndPaySettings scanAndPaySettings, TableOrderSettings tableOrderSettings,
        DeliverySettings deliverySettings, TakeAwaySettings takeAwaySettings, int? downloadInvoiceTemplateId)
    {
        // Example: scanAndPaySettings set with a null downloadInvoiceTemplateId fails the check;
        // deliverySettings alone with a null template id passes, because only Scan&Pay and table
        // order need the template.
        Check.Require(downloadInvoiceTemplateId.HasValue || 
                      (scanAndPaySettings == null && tableOrderSettings == null), 
            "Si hay alguna configuración de Scan&Pay o Pedido en Mesa, hace falta indicar la plantilla de documentos");
        
        PlatformSettings = platformSettings;
        ScanAndPaySettings = scanAndPaySettings;
        DeliverySettings = deliverySettings;
        TakeAwaySettings = takeAwaySettings;
        TableOrderSettings = tableOrderSettings;
        DownloadInvoiceTemplateId = downloadInvoiceTemplateId;
    }

    public IPaymentPlatformSettings PlatformSettings
    {
        get
        {
            // The setter clears both fields before assigning one, so this check only guards the
            // fields against assignments made outside it.
            Check.Require(uPaySettings == null || adyenSettings == null, "Sólo podemos tener un platformSettings configurado");
            return uPaySettings ??(IPaymentPlatformSettings)adyenSettings;
        }
        set
        {
            // Clearing first means each assignment replaces the previous platform; a value whose
            // PlatformType is neither Adyen nor UPay leaves both fields null, so the getter then
            // returns null.
            uPaySettings = null;
            adyenSettings = null;
            if (value == null) return;
            
            if(value.PlatformType == PaymentPlatformType.Adyen) adyenSettings = value.As<AdyenSettings>();
            if(value.PlatformType == PaymentPlatformType.UPay) uPaySettings = value.As<UPaySettings>();

        }
    }

    private PaymentPlatformType? PlatformType => (uPaySettings ?? (IPaymentPlatformSettings)adyenSettings)?.PlatformType;

    public bool IsAnyEnabled => IsScanAndPayEnabled || IsDeliveryEnabled || IsTakeAwayEnabled || IsTableOrderEnabled;

    /// <summary>
    /// Only delivery and take-away count; a null channel counts as false, so Scan&amp;Pay or table
    /// order alone never require a license.
    /// </summary>
    public bool RequiresLicense => (DeliverySettings?.IsAnyPayModeEnabled ?? false) ||
                                   (TakeAwaySettings?.IsAnyPayModeEnabled ?? false);


    public virtual ScanAndPaySettings ScanAndPaySettings { get; private set; }
    public virtual DeliverySettings DeliverySettings { get; private set; }
    public virtual TakeAwaySettings TakeAwaySettings { get; private set; }
    public virtual TableOrderSettings TableOrderSettings { get; private set; }
    public virtual int? DownloadInvoiceTemplateId { get; private set; }

    
    public bool IsScanAndPayEnabled => ScanAndPaySettings != null;
    public bool IsDeliveryEnabled => DeliverySettings != null;
    public bool IsTakeAwayEnabled => TakeAwaySettings != null;

    public bool IsTableOrderEnabled => TableOrderSettings != null;

    /// <summary>
    /// Compares the platform and four channels but not DownloadInvoiceTemplateId, so instances that
    /// differ only in that id are equal. Reading PlatformSettings runs its single-platform check.
    /// </summary>
    protected bool Equals(SmartMenuPaymentSettings other)
    {
        return Equals(PlatformSettings, other.PlatformSettings) && Equals(ScanAndPaySettings, other.ScanAndPaySettings) && Equals(DeliverySettings, other.DeliverySettings) && Equals(TakeAwaySettings, other.TakeAwaySettings) && Equals(TableOrderSettings, other.TableOrderSettings);
    }

    public override bool Equals(object obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != GetType()) return false;
        return Equals((SmartMenuPaymentSettings) obj);
    }

    /// <summary>
    /// Hashes a subset of the fields Equals compares (TableOrderSettings is left out), so equal
    /// instances still get equal hashes.
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            var hashCode = (PlatformSettings != null ? PlatformSettings.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (ScanAndPaySettings != null ? ScanAndPaySettings.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (DeliverySettings != null ? DeliverySettings.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (TakeAwaySettings != null ? TakeAwaySettings.GetHashCode() : 0);
            return hashCode;
        }
    }
}
