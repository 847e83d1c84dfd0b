/*
 * Carries the fixed settings needed when building TicketBAI data: device, application and signing
 * identifiers, the manufacturer CIF and the quantity precision. It also holds per-sale-format
 * lookups for surcharge and epigraph. The constructor runs its Check.Require checks on every
 * string and on both collections before storing any value.
 */
using CALVILIO.Common.DBC;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Domain.Documents
{
    public class TicketBAIDataParams
    {
        public string DeviceId { get; }
        public string ApplicationName { get; }
        public string ApplicationVersion { get; }
        public string License { get; }
        public string SignatureIdentifier { get; }
        public string SignatureHash { get; }
        public string ManufacturerCif { get; }
        /// <summary>
        /// This value is taken as given: unlike the strings, no range is checked.
        /// </summary>
        public int DecimalPlacesInQuantity { get; }

        /// <summary>
        /// Both lookups keep the caller's array and dictionary by reference, so changes the caller
        /// makes later show through here.
        /// </summary>
        private readonly int[] saleFormatIdsWithSurcharge;
        private readonly IDictionary<int, string> saleFormatEpigraphs;

        public TicketBAIDataParams(string deviceId, string applicationName, string applicationVersion,
            string license, string signatureIdentifier, string signatureHash, string manufacturerCif, int[] saleFormatIdsWithSurcharge,
            IDictionary<int, string> saleFormatEpigraphs, int decimalPlacesInQuantity)
        {
            // The device id must be non-empty and at most 30 characters, so a 31-character id
            // fails the check.
            Check.Require(
                !string.IsNullOrEmpty(deviceId) && deviceId.Length <= 30,
                "El ID del dispositivo no puede ser nulo o vacío y debe tener como máximo 30 caracteres.");
            Check.Require(
                !string.IsNullOrEmpty(applicationName),
                "El nombre de la aplicación no puede ser nulo o vacío.");
            Check.Require(
                !string.IsNullOrEmpty(applicationVersion),
                "La versión de la aplicación no puede ser nula o vacía.");
            Check.Require(
                !string.IsNullOrEmpty(license),
                "La licencia no puede ser nula o vacía.");
            Check.Require(
                !string.IsNullOrEmpty(signatureIdentifier),
                "El identificador de firma no puede ser nulo o vacío.");
            Check.Require(
                !string.IsNullOrEmpty(signatureHash),
                "El hash de la firma no puede ser nulo o vacío.");
            Check.Require(
                !string.IsNullOrEmpty(manufacturerCif),
                "El CIF del fabricante no puede ser nulo o vacío.");
            Check.Require(
                saleFormatIdsWithSurcharge != null,
                "La lista de IDs de formato de venta con recargo no puede ser nula");
            Check.Require(
                saleFormatEpigraphs != null,
                "El diccionario de epígrafes de formato de venta no puede ser nulo");

            DeviceId = deviceId;
            ApplicationName = applicationName;
            ApplicationVersion = applicationVersion;
            License = license;
            SignatureIdentifier = signatureIdentifier;
            SignatureHash = signatureHash;
            ManufacturerCif = manufacturerCif;
            DecimalPlacesInQuantity = decimalPlacesInQuantity;

            this.saleFormatIdsWithSurcharge = saleFormatIdsWithSurcharge;
            this.saleFormatEpigraphs = saleFormatEpigraphs;
        }

        /// <summary>
        /// Scans the array linearly: with ids [2, 5], format 5 has a surcharge and format 3 has
        /// none.
        /// </summary>
        public bool SaleFormatHasSurcharge(int saleFormatId) =>
            saleFormatIdsWithSurcharge.Contains(saleFormatId);

        /// <summary>
        /// Falls back to the given default, which is "Default" unless supplied, when the sale
        /// format has no entry; with {1: "A"}, id 1 gives "A" and id 2 gives "Default".
        /// </summary>
        public string GetSaleFormatEpigraph(int saleFormatId, string defaulEpigrah = "Default") =>
            !saleFormatEpigraphs.ContainsKey(saleFormatId)
                ? defaulEpigrah
                : saleFormatEpigraphs[saleFormatId];
    }
}
