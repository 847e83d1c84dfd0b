/*
 * Assembles the parameters for producing TicketBAI data from the stored server settings, the
 * TicketBAI settings passed in and the machine identifier. Create loads the server settings once
 * and uses their TicketBAI environment with the fiscal region to pick licence, manufacturer, app
 * name and version. Two private helpers, both querying sale formats by category, supply the
 * surcharge sale format ids and the product-to-epigraph map. Either helper can throw a
 * DomainException, which stops Create before the machine id is generated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.TBAI.Impl;

public class CreateTicketBAIDataParamsFactory : ICreateTicketBAIDataParamsFactory
{
    private readonly IObjectPersister<ServerSettings> settingsStore;
    private readonly IMachineIdGenerator machineIdGenerator;
    private readonly ISaleFormatRepository saleFormatRepository;
    private readonly ICategoryRepository categoryRepository;
    private readonly ISystemEnvironment environment;

    public CreateTicketBAIDataParamsFactory(IObjectPersister<ServerSettings> settingsStore, IMachineIdGenerator machineIdGenerator, ISaleFormatRepository saleFormatRepository, ICategoryRepository categoryRepository, ISystemEnvironment environment)
    {
        this.settingsStore = settingsStore;
        this.machineIdGenerator = machineIdGenerator;
        this.saleFormatRepository = saleFormatRepository;
        this.categoryRepository = categoryRepository;
        this.environment = environment;
    }

    public TicketBAIDataParams Create(TicketBAISettings tbaiSettings)
    {
        var settings = settingsStore.Load();
        string license = tbaiSettings.FiscalRegion.GetTicketBAILicense(settings.TicketBAIEnvironment);
        string manufacturerCif = tbaiSettings.FiscalRegion.GetTicketBAIManufacturerCif(settings.TicketBAIEnvironment);
        string appName = tbaiSettings.FiscalRegion.GetTicketBAIAppName(settings.TicketBAIEnvironment);
        string appVersion = tbaiSettings.FiscalRegion.GetTicketBAIAppVersion(settings.TicketBAIEnvironment, environment.ApplicationVersion);
        string signatureIdentifier = tbaiSettings.FiscalRegion.GetTicketBAISignatureIdentifier();
        string signatureHash = tbaiSettings.FiscalRegion.GetTicketBAISignatureHash();
        int[] saleFormatIdsWithSurcharge = GetSaleFormatIdsWithSurcharge(tbaiSettings);
        IDictionary<int, string> epigraphs = GetProductEpigraphs(tbaiSettings);

        var machineId = machineIdGenerator.GenerateForTicketBAI();
        // Keeps at most the last 30 characters of the machine id: a 40-character id yields
        // characters 10 through 39, while an id of 30 or fewer characters is used whole because
        // Math.Max clamps the start at zero.
        var systemId = machineId.Substring(Math.Max(0, machineId.Length - 30));

        int decimalPlacesInQuantity = tbaiSettings.FiscalRegion.GetTicketBAIDecimalPlacesInQuantity();
        return new TicketBAIDataParams(systemId, appName, appVersion, license, signatureIdentifier, signatureHash, manufacturerCif, saleFormatIdsWithSurcharge, epigraphs, decimalPlacesInQuantity);
    }

    /// <summary>
    /// Only Guipuzcoa gets a map; every other region gets an empty dictionary.
    /// </summary>
    private IDictionary<int, string> GetProductEpigraphs(TicketBAISettings settings)
    {
        if (settings.FiscalRegion != TicketBAIFiscalRegion.Guipuzcoa)
        {
            return new Dictionary<int, string>();
        }

        // Used only to name each epigraph's category in the error text; a repeated Epigraph makes
        // ToDictionary throw ArgumentException.
        var epigraphsCategory = settings.AdditionalEpigraphs.ToDictionary(x => x.Epigraph, x => x.Category);

        // Flattens each epigraph's sale format ids into (productId, epigraph) pairs, so a product
        // found in two epigraph categories yields two pairs.
        var tuples = settings.AdditionalEpigraphs.ToDictionary(x => x.Epigraph, x => saleFormatRepository.FindIdsByCategory(x.Category))
            .SelectMany(kv => kv.Value.Select(productId => (productId, epigraph: kv.Key))).ToArray();

        // Finds products under more than one distinct epigraph, ordered by id; for example product
        // 7 listed under epigraphs A and B becomes (7, [A, B]) and makes the whole map fail.
        var rejectedPairs = (from @group in tuples.GroupBy(x => x.productId)
            where @group.Select(x => x.epigraph).Distinct().Count() > 1
            select (productId: @group.Key, epigraphs: @group.Select(x => x.epigraph).Distinct())).OrderBy(x => x.productId).ToArray();

        if (rejectedPairs.Any())
        {
            var builder = new StringBuilder();
            builder.AppendLine(Localize.Text(Msg.MSG_EPIGRAPHS_WITH_DUPLICATED_PRODUCTS));

            // Writes one line per conflicting product, with each epigraph followed by its category
            // name in parentheses, joined with commas.
            rejectedPairs.Each(x => builder.AppendLine(Localize.Text(Msg.MSG_DUPLICATED_PRODUCT_EPIGRAPH_DESCRIPTION, x.productId,
                x.epigraphs.Select(e => e + " (" + epigraphsCategory[e].Name + ")").Join(", "))));

            throw new DomainException(builder.ToString());
        }

        return tuples.ToDictionary(x => x.productId, x => x.epigraph);
    }

    private int[] GetSaleFormatIdsWithSurcharge(TicketBAISettings settings)
    {
        // Non-surcharge regimes need no ids, so the repositories are never queried for them.
        if (settings.TaxRegime != TicketBAITaxRegime.Surcharge)
        {
            return Array.Empty<int>();
        }

        // Under the surcharge regime the category id must be set; a null SurchargeCategoryId makes
        // .Value throw InvalidOperationException, not a DomainException.
        var surchargeCategory = categoryRepository.FindById(settings.SurchargeCategoryId.Value);
        if (surchargeCategory == null)
        {
            throw new DomainException(Localize.Text(Msg.MSG_SURCHARGE_CATEGORY_DOES_NOT_EXISTS, settings.SurchargeCategoryId.Value));
        }

        return saleFormatRepository.FindIdsByCategory(surchargeCategory);
    }
}
