using System;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.DTOs
{
    /// <summary>
    /// Informació de l'estat del SmartMenuPayment
    /// </summary>
    public class SmartMenuPaymentStatusDTO
    {
        /// <summary>
        /// Defaults describe a disabled, disconnected service: Sandbox environment, every channel
        /// Disabled, RejectReason 0, and LastActivity at DateTime.MinValue. PlatformType defaults
        /// to Adyen, yet both the UPay and Adyen settings objects are always created, so neither is
        /// null whichever platform is chosen. The per-sale-center list starts empty.
        /// </summary>
        public SmartMenuPaymentStatusDTO()
        {
            Enabled = false;
            Connected = false;
            Environment = SmartMenuPaymentEnvironment.Test;
            LastActivity = new DateTime();
            RejectReason = 0;
            ScanAndPayStatus = SmartMenuOrderCommStatus.Disabled;
            DeliveryStatus = SmartMenuOrderCommStatus.Disabled;
            TakeAwayStatus = SmartMenuOrderCommStatus.Disabled;
            TableOrderStatus = SmartMenuOrderCommStatus.Disabled;
            PlatformType = CALVILIO.POS.Common.Restaurant.PaymentPlatformType.Adyen;
            UPaySettings = new UPaySettingsDTO();
            AdyenSettings = new AdyenSettingsDTO();
            TableOrderSaleCenterStatus = new TableOrderSaleCenterStatusDTO[0];
        }

        /// <summary>
        /// Indica si l'aplicació SmartMenuPayment està activada per l'entorn la llicència
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Indica si l'aplicació està connectada en aquests moments
        /// </summary>
        public bool Connected { get; set; }

        /// <summary>
        /// Entorn de treball de SmartMenu Payment
        /// </summary>
        public SmartMenuPaymentEnvironment Environment { get; set; }

        /// <summary>
        /// Última activitat que s'ha registrat
        /// </summary>
        public DateTime LastActivity { get; set; }

        /// <summary>
        /// En el cas Connected == false, motiu del 
        /// rebuig de connexió (Codi del AbstractRejectCodeMessage)
        /// </summary>
        public int RejectReason { get; set; }

        /// <summary>
        /// Estat de la comunicació de l'scan and pay
        /// </summary>
        public SmartMenuOrderCommStatus ScanAndPayStatus { get; set; }
       
        /// <summary>
        /// Estat de la comunicació del delivery
        /// </summary>
        public SmartMenuOrderCommStatus DeliveryStatus { get; set; }
        
        /// <summary>
        /// Estat de la comunicació del take away
        /// </summary>
        public SmartMenuOrderCommStatus TakeAwayStatus { get; set; }

        /// <summary>
        /// Indica si el motor de referència per al pagament és Adyen o UPay
        /// </summary>
        public CALVILIO.POS.Common.Restaurant.PaymentPlatformType PlatformType { get; set; }

        /// <summary>
        /// Configuració del pagament UPay
        /// </summary>
        public UPaySettingsDTO UPaySettings { get; set; }

        /// <summary>
        /// Configuració del pagament Adyen
        /// </summary>
        public AdyenSettingsDTO AdyenSettings { get; set; }

        /// <summary>
        /// Estat de la comunicació de table order
        /// </summary>
        public SmartMenuOrderCommStatus TableOrderStatus { get; set; }

        /// <summary>
        /// Llista d'estats del Table order agrupats per sala de venda
        /// </summary>
        public TableOrderSaleCenterStatusDTO[] TableOrderSaleCenterStatus { get; set; }
    }
}
