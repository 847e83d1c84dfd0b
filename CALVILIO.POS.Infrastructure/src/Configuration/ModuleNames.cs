/*
 * Maps module identifiers to display names through a fixed lookup table and falls back to the
 * identifier itself when it has no entry.
 */
using System.Collections.Generic;

namespace CALVILIO.POS.Infrastructure.Configuration
{
    /// <summary>
    /// Readable names of the module identifiers that ServerSettings.GetEnabledModules returns, as
    /// the server's module summary writes them. An identifier with no entry is returned as it is.
    /// </summary>
    public static class ModuleNames
    {
        /// <summary>
        /// Keys use the default ordinal, case-sensitive comparer, so "hub" does not match "Hub".
        /// Several modules map to themselves, which gives the same result as having no entry.
        /// </summary>
        private static readonly IDictionary<string, string> descriptions = new Dictionary<string, string>
        {
            { "CashControl", "CashControl" },
            { "CCTV", "CCTV" },
            { "IntegrationServices", "Servicios de Integración" },
            { "SaleFormats", "Formatos de Venta" },
            { "KitchenDisplays", "Monitores de Cocina" },
            { "PurchasesAndStock", "Compras y Stock" },
            { "PriceListScheduler", "Programador de Tarifas" },
            { "Emailing", "Emailing" },
            { "OnlineReservations", "Reservas Online" },
            { "Hub", "Centralización" },
            { "HubClient", "Cliente de Centralización" },
            { "CardProcessor", "Pasarela de Pago" },
            { "CardProcessorTablePayment", "Pago en Mesa" },
            { "GStock", "GStock" },
            { "Attendance", "Fichajes" },
            { "SmartMenu", "SmartMenu" },
            { "Traceability", "Trazabilidad" },
            { "TicketBAI", "Ticket BAI" },
            { "Delivery", "Delivery" },
            { "ScaleSystem", "Balanzas Autónomas" },
            { "SizingAndColors", "Tallas y Colores" },
        };

        public static string GetDescription(string module)
        {
            string description;
            // The null check comes first because Dictionary.TryGetValue throws
            // ArgumentNullException on a null key, so a null module returns null. For example,
            // "Hub" gives "Centralización", and an unknown "Reports" comes back as "Reports".
            return module != null && descriptions.TryGetValue(module, out description) ? description : module;
        }
    }
}
