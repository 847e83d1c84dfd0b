/*
 * Resolves TicketBAI settings from a fiscal region and, for most lookups, an environment. Each
 * method is an independent switch, so no call order or shared state matters beyond the constants
 * declared at the top. Where an environment is passed, the code compares it only against
 * Production and takes the test branch for anything else. An unknown region raises
 * ArgumentException whose message includes region.GetDescription(), except in the quantity
 * precision lookup.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.Extensions
{
    /// <summary>
    /// Per region and environment, these supply the endpoints and identifiers for TicketBAI. Every
    /// non-Production environment gets the test values.
    /// </summary>
    public static class TicketBAIExtensions
    {
        /// <summary>
        /// Alava and Gipuzkoa return this in both environments; Bizkaia returns it only in
        /// Production.
        /// </summary>
        public const string MANUFACTURER_CIF = "B00000000";
        /// <summary>
        /// Nothing in these lookups returns this name; it is exposed only as a public constant.
        /// </summary>
        public const string MANUFACTURER_FISCAL_NAME = "EXAMPLE SOFTWARE LTD";
        /// <summary>
        /// Production licence shared by all three regions.
        /// </summary>
        private const string TICKETBAI_LICENSE = "<TICKETBAI_LICENSE>";
        /// <summary>
        /// Alava and Gipuzkoa use this system name in both environments; it is returned without any
        /// version text.
        /// </summary>
        public const string APP_NAME = "Ágora";
        /// <summary>
        /// Format template; the version goes into {0}.
        /// </summary>
        public const string APP_VERSION = "Restaurant {0}";

        //código QR validación municipios
        public static string GetTicketBAIQrUrl(this TicketBAIFiscalRegion region, TicketBAIEnvironment environment)
        {
            // Every lookup below throws for a region it does not list, so a new region must be
            // added to each switch.
            switch (region)
            {
                case TicketBAIFiscalRegion.Alava:
                    // The condition tests for not Production, so the first branch is the test URL
                    // and the second the production one. The same ordering holds in every ternary
                    // in these methods.
                    return environment != TicketBAIEnvironment.Production
                               ? "https://pruebas-ticketbai.araba.eus/tbai/qrtbai/"
                               : "https://ticketbai.araba.eus/tbai/qrtbai/";
                // Bizkaia has a single QR URL, whatever the environment.
                case TicketBAIFiscalRegion.Vizcaya:
                    return "https://batuz.eus/QRTBAI/";

                case TicketBAIFiscalRegion.Guipuzcoa:
                    // Gipuzkoa keeps the same "/qr/" path in both environments and switches only
                    // the host, from the prep domain in test to the egoitza domain in production.
                    return environment != TicketBAIEnvironment.Production
                               ? "https://tbai.prep.gipuzkoa.eus/qr/"
                               : "https://tbai.egoitza.gipuzkoa.eus/qr/";

                default:
                    // The message text is Spanish and names the region through its description
                    // rather than its numeric value.
                    throw new ArgumentException("No se conoce la delegación {0}".F(region.GetDescription()));
            }
        }

        //URL de envío de facturas
        public static string GetTicketBAIUploadInvoiceUrl(this TicketBAIFiscalRegion region, TicketBAIEnvironment environment)
        {
            // Unlike the QR lookup, every region here has separate test and production upload
            // URLs, Bizkaia included.
            switch (region)
            {
                case TicketBAIFiscalRegion.Alava:
                    return environment != TicketBAIEnvironment.Production
                               ? "https://pruebas-ticketbai.araba.eus/TicketBAI/v1/facturas/"
                               : "https://ticketbai.araba.eus/TicketBAI/v1/facturas/";

                // Bizkaia's test and production upload URLs share the "N3B4000M/aurkezpena" path
                // and differ only in host.
                case TicketBAIFiscalRegion.Vizcaya:
                    return environment != TicketBAIEnvironment.Production
                               ? "https://pruesarrerak.bizkaia.eus/N3B4000M/aurkezpena"
                               : "https://sarrerak.bizkaia.eus/N3B4000M/aurkezpena";

                case TicketBAIFiscalRegion.Guipuzcoa:
                    return environment != TicketBAIEnvironment.Production
                               ? "https://tbai-z.prep.gipuzkoa.eus/sarrerak/alta"
                               : "https://tbai-z.egoitza.gipuzkoa.eus/sarrerak/alta";

                default:
                    throw new ArgumentException("No se conoce la delegación {0}".F(region.GetDescription()));
            }
        }

        /// <summary>
        /// Does not depend on the environment; the value is the same for test and production.
        /// </summary>
        public static string GetTicketBAISignatureIdentifier(this TicketBAIFiscalRegion region)
        {
            switch (region)
            {
                // These identifiers are fixed strings per region. Bizkaia's points at a PDF
                // document, while the other two are directory-style paths.
                case TicketBAIFiscalRegion.Alava:
                    return "https://ticketbai.araba.eus/tbai/sinadura/";

                case TicketBAIFiscalRegion.Vizcaya:
                    return "https://www.batuz.eus/fitxategiak/batuz/ticketbai/sinadura_elektronikoaren_zehaztapenak_especificaciones_de_la_firma_electronica_v1_0.pdf";

                case TicketBAIFiscalRegion.Guipuzcoa:
                    return "https://www.gipuzkoa.eus/ticketbai/sinadura";

                default:
                    throw new ArgumentException("No se conoce la delegación {0}".F(region.GetDescription()));
            }
        }

        /// <summary>
        /// Quantity precision per region: 2 decimals for Alava and Bizkaia, 8 for Gipuzkoa.
        /// </summary>
        public static int GetTicketBAIDecimalPlacesInQuantity(this TicketBAIFiscalRegion region)
        {
            switch (region)
            {
                case TicketBAIFiscalRegion.Alava:
                case TicketBAIFiscalRegion.Vizcaya:
                    return 2;
                case TicketBAIFiscalRegion.Guipuzcoa:
                    return 8;
                 default:
                    // The parameter name "region" and the offending value go into the exception,
                    // with a null message. Because ArgumentOutOfRangeException derives from
                    // ArgumentException, a caller catching ArgumentException for the other lookups
                    // also catches this one.
                    throw new ArgumentOutOfRangeException("region", region, null);
            }
        }

        //salidaHash
        public static string GetTicketBAISignatureHash(this TicketBAIFiscalRegion region)
        {
            // Each region maps to one fixed string with no environment input. The cases are listed
            // Alava, Gipuzkoa, Bizkaia here, but since every case returns, the order has no
            // effect.
            switch (region)
            {
                case TicketBAIFiscalRegion.Alava:
                    return "4Vk3uExj7tGn9DyUCPDsV9HRmK6KZfYdRiW3StOjcQA=";
                case TicketBAIFiscalRegion.Guipuzcoa:
                    return "vSe1CH7eAFVkGN0X2Y7Nl9XGUoBnziDA5BGUSsyt8mg=";
                case TicketBAIFiscalRegion.Vizcaya:
                    return "Quzn98x3PMbSHwbUzaj5f5KOpiH0u8bvmwbbbNkO9Es=";
                default:
                    throw new ArgumentException("No se conoce la delegación {0}".F(region.GetDescription()));
            }
        }

        //libroIntegracion
        public static string GetTicketBAILicense(this TicketBAIFiscalRegion region, TicketBAIEnvironment environment)
        {
            switch (region)
            {
                case TicketBAIFiscalRegion.Alava:
                    // Alava's test licence is its own, while production falls back to the single
                    // shared TICKETBAI_LICENSE. Changing that constant therefore changes
                    // production for all three regions at once.
                    return environment != TicketBAIEnvironment.Production
                               ? "<TICKETBAI_LICENSE_ALAVA_TEST>"
                               : TICKETBAI_LICENSE;

                case TicketBAIFiscalRegion.Guipuzcoa:
                    // Gipuzkoa likewise has a region-specific test licence and the shared
                    // production licence.
                    return environment != TicketBAIEnvironment.Production
                               ? "<TICKETBAI_LICENSE_GIPUZKOA_TEST>"
                               : TICKETBAI_LICENSE;

                // Bizkaia outside Production uses fixed test values here and in the manufacturer,
                // app name and version lookups below.
                case TicketBAIFiscalRegion.Vizcaya:
                    return environment != TicketBAIEnvironment.Production
                               ? "TBAIBI00000000PRUEBA"
                               : TICKETBAI_LICENSE;

                default:
                    throw new ArgumentException("No se conoce la delegación {0}".F(region.GetDescription()));
            }
        }

        //NIFFabricante
        public static string GetTicketBAIManufacturerCif(this TicketBAIFiscalRegion region, TicketBAIEnvironment environment)
        {
            switch (region)
            {
                // Alava and Gipuzkoa ignore the environment argument entirely and always report
                // the same manufacturer identifier.
                case TicketBAIFiscalRegion.Alava:
                    return MANUFACTURER_CIF;
                case TicketBAIFiscalRegion.Guipuzcoa:
                    return MANUFACTURER_CIF;
                case TicketBAIFiscalRegion.Vizcaya:
                    // Only this branch reads the environment; outside Production it swaps in a
                    // different fixed identifier.
                    return environment != TicketBAIEnvironment.Production
                               ? "A99800005"
                               : MANUFACTURER_CIF;
                default:
                    throw new ArgumentException("No se conoce la delegación {0}".F(region.GetDescription()));
            }
        }

        //nombreSistemaInformacion
        public static string GetTicketBAIAppName(this TicketBAIFiscalRegion region, TicketBAIEnvironment environment)
        {
            switch (region)
            {
                // The environment parameter matters only for Bizkaia; for these two regions any
                // environment value gives APP_NAME.
                case TicketBAIFiscalRegion.Alava:
                    return APP_NAME;
                case TicketBAIFiscalRegion.Guipuzcoa:
                    return APP_NAME;
                case TicketBAIFiscalRegion.Vizcaya:
                    return environment != TicketBAIEnvironment.Production
                               ? "SOFTWARE GARANTE TICKETBAI PRUEBA"
                               : APP_NAME;
                default:
                    throw new ArgumentException("No se conoce la delegación {0}".F(region.GetDescription()));
            }
        }

        //versionSistemaInformacion
        public static string GetTicketBAIAppVersion(this TicketBAIFiscalRegion region, TicketBAIEnvironment environment, string version)
        {
            switch (region)
            {
                case TicketBAIFiscalRegion.Alava:
                    // The version argument is placed into the APP_VERSION template for Alava and
                    // Gipuzkoa regardless of environment.
                    return APP_VERSION.F(version);
                case TicketBAIFiscalRegion.Guipuzcoa:
                    return APP_VERSION.F(version);
                case TicketBAIFiscalRegion.Vizcaya:
                    // On Bizkaia's test branch the version argument is not used at all, so the
                    // reported version stays fixed whatever the caller passes.
                    return environment != TicketBAIEnvironment.Production
                               ? "1.0"
                               : APP_VERSION.F(version);
                default:
                    // A region reaching this default throws even when the version is valid, so the
                    // version string is never checked on that path.
                    throw new ArgumentException("No se conoce la delegación {0}".F(region.GetDescription()));
            }
        }
    }
}
