/*
 * Strips offer, discount strategy, Verifactu, smart menu price list and category schedule data
 * from a DataSet, refusing with a SyncException when a workplace or print template still depends
 * on Verifactu. Steps run in the fixed order of ApplyTo, and each skips a table that is absent. A
 * refusal comes after earlier steps have already changed the data set, so a caller that catches it
 * holds partly downgraded data.
 */
using System.Data;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Downgrades
{
    public class Downgrade_820_0_0 : IDowngrade
    {
        public void ApplyTo(DataSet data)
        {
            RemoveMaxApplicationsPerTicketToOffer(data);

            RemoveTargetSelectionFromDiscountStrategy(data);

            RemoveVerifactu(data);

            RemovePriceListFromSmartMenuOrderSettings(data);

            RemoveCategorySchedule(data);
        }

        private void RemoveCategorySchedule(DataSet data)
        {
            if (data.Tables.Contains("CategorySchedules"))
            {
                data.RemoveTable("CategorySchedules");
            }
        }

        private void RemovePriceListFromSmartMenuOrderSettings(DataSet data)
        {
            if (data.Tables.Contains("SmartMenuOrderSettings"))
            {
                data.RemoveColumn("SmartMenuOrderSettings", "PriceListId");
            }
        }

        private void RemoveVerifactu(DataSet data)
        {
            if (data.Tables.Contains("Workplace"))
            {
                // Must run before the Verifactu columns are dropped, since it reads
                // EnableVerifactu; a DBNull value gives an empty string, which bool.Parse rejects
                // with a FormatException.
                data.Tables["Workplace"].GetRows().Each(r =>
                {
                    if (bool.Parse(r["EnableVerifactu"].ToString()))
                    {
                        throw new SyncException(SyncErrorCode.IncompatibleVersion, Localize.Text(Msg.MSG_CANNOT_DOWNLOAD_BECAUSE_WORKPLACE_VERSION_IS_NOT_SUPPORTED_FOR_VERIFACTU));
                    }
                });
            }

            // Reached only when no workplace row has Verifactu enabled; from here on the Verifactu
            // tables and columns are removed.
            RemoveVerifactuFromInvoice(data);

            RemoveVerifactuAndSifSettingsFromWorkplace(data);

            RemoveVerifactuData(data);

            RemoveSifSettings(data);

            RemoveVatType(data);

            // Runs after the removals above, so a template that references QrVerifactu aborts the
            // downgrade with the Verifactu data already stripped from the data set.
            CheckPrintTemplatesWithVerifactu(data);
        }

        private void CheckPrintTemplatesWithVerifactu(DataSet data)
        {
            if (data.Tables.Contains("RdlTemplate"))
            {
                data.Tables["RdlTemplate"].GetRows().Each(r =>
                {
                    // An ordinal, case-sensitive substring test on either content column; a DBNull
                    // value becomes an empty string and never matches.
                    if (r["HeaderContent"].ToString().Contains("QrVerifactu") || r["FooterContent"].ToString().Contains("QrVerifactu"))
                    {
                        throw new SyncException(SyncErrorCode.IncompatibleVersion, Localize.Text(Msg.MSG_CANNOT_DOWNLOAD_BECAUSE_TEMPLATE_IS_NOT_SUPPORTED_FOR_VERIFACTU));
                    }
                });
            }
        }

        private void RemoveVerifactuFromInvoice(DataSet data)
        {
            if (data.Tables.Contains("Invoice"))
            {
                data.RemoveColumn("Invoice", "VerifactuDataId");
            }
        }

        private void RemoveVerifactuAndSifSettingsFromWorkplace(DataSet data)
        {
            if (data.Tables.Contains("Workplace"))
            {
                data.RemoveColumn("Workplace", "SifSettingsId");
                data.RemoveColumn("Workplace", "EnableVerifactu");
            }
        }

        private void RemoveVerifactuData(DataSet data)
        {
            if (data.Tables.Contains("VerifactuData"))
            {
                data.RemoveTable("VerifactuData");
            }
        }

        private void RemoveSifSettings(DataSet data)
        {
            if (data.Tables.Contains("SifSettings"))
            {
                data.RemoveTable("SifSettings");
            }
        }

        private void RemoveTargetSelectionFromDiscountStrategy(DataSet data)
        {
            if (data.Tables.Contains("DiscountStrategy"))
            {
                data.RemoveColumn("DiscountStrategy", "TargetSelection");
            }
        }

        private void RemoveMaxApplicationsPerTicketToOffer(DataSet data)
        {
            if (data.Tables.Contains("Offer"))
            {
                data.RemoveColumn("Offer", "MaxApplicationsPerTicket");
            }
        }

        /// <summary>
        /// Called from RemoveVerifactu rather than from ApplyTo, so VatType is dropped only
        /// together with the Verifactu data.
        /// </summary>
        private void RemoveVatType(DataSet data)
        {
            if (data.Tables.Contains("Vat"))
            {
                data.RemoveColumn("Vat", "VatType");
            }
        }
    }
}
