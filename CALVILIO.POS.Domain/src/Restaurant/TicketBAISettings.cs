/*
 * Holds the fiscal configuration for TicketBAI invoicing: taxpayer identity, certificate file and
 * password, fiscal region, certificate type, epigraph and tax regime, plus a replaceable set of
 * additional epigraphs. The full constructor validates the combination of values before storing
 * them, while the parameterless one produces empty defaults without those checks. Apart from the
 * epigraph set, all fields are readonly and exposed through getters. Equality and hashing cover
 * the scalar fields only, so certificate content and additional epigraphs do not affect them.
 */
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Restaurant;


namespace CALVILIO.POS.Domain.Restaurant;

public class TicketBAISettings {
    private readonly string cif;
    private readonly string fiscalName;
    private readonly string certFileName;
    private readonly byte[] certFileContent;
    private readonly string certPassword;
    private readonly TicketBAIFiscalRegion fiscalRegion;
    /// <summary>
    /// The parameterless constructor does not assign this field, so it keeps the enum's zero value;
    /// surchargeCategoryId likewise stays null.
    /// </summary>
    private readonly TicketBAICertType certType;
    private readonly string epigraph;
    private readonly bool skipCertVerification;
    private readonly TicketBAITaxRegime taxRegime;
    private readonly int? surchargeCategoryId;
    private readonly bool acceptPaymentCriteria;
    /// <summary>
    /// A HashSet, so epigraphs that compare equal under AdditionalEpigraph's equality are stored
    /// once.
    /// </summary>
    private readonly ISet<AdditionalEpigraph> additionalEpigraphs;

    public TicketBAISettings() {
        cif = "";
        fiscalName = "";
        certFileName = "";
        certFileContent = [];
        certPassword = "";
        fiscalRegion = TicketBAIFiscalRegion.Alava;
        epigraph = "";
        skipCertVerification = false;
        taxRegime = TicketBAITaxRegime.General;
        acceptPaymentCriteria = false ;
        additionalEpigraphs = new HashSet<AdditionalEpigraph>();
    }

    /// <summary>
    /// this() runs first, creating the epigraph set, which the body below does not replace; the
    /// body then overwrites the other defaults.
    /// </summary>
    public TicketBAISettings(string cif, string fiscalName, string certFileName, string certPassword,
        byte[] certFileContent, TicketBAIFiscalRegion fiscalRegion, TicketBAICertType certType,
        string epigraph, TicketBAITaxRegime taxRegime, int? surchargeCategoryId, bool skipCertVerification,
        bool acceptPaymentCriteria) : this() {
        Check.Require(!string.IsNullOrEmpty(cif), "Cif != null");
        Check.Require(!string.IsNullOrEmpty(fiscalName), "fiscalName != null");
        Check.Require(!string.IsNullOrEmpty(certFileName), "certFileName != null");
        // Only null is rejected here, so an empty password is accepted, unlike cif, fiscal name
        // and file name.
        Check.Require(certPassword != null, "certPassword != null");
        Check.Require(certFileContent != null, "El contenido del fichero del certificado no puede ser nulo");
        // Only LegalPerson may omit the epigraph; any other certificate type with a null or empty
        // epigraph fails.
        Check.Require(certType == TicketBAICertType.LegalPerson || !string.IsNullOrEmpty(epigraph),
            "Una persona física debe seleccionar el epigrafe");
        // Surcharge requires a category id; other regimes accept either null or a value.
        Check.Require(taxRegime != TicketBAITaxRegime.Surcharge || surchargeCategoryId.HasValue,
            "El regimen con recargo debe tener una categoría de productos con recargo");

        this.cif = cif;
        this.fiscalName = fiscalName;
        this.certFileName = certFileName;
        this.certFileContent = certFileContent;
        this.certPassword = certPassword;
        this.fiscalRegion = fiscalRegion;
        this.certType = certType;
        this.epigraph = epigraph;
        this.taxRegime = taxRegime;
        this.skipCertVerification = skipCertVerification;
        this.surchargeCategoryId = surchargeCategoryId;
        this.acceptPaymentCriteria = acceptPaymentCriteria;
    }

    public string Cif => cif;
    public string FiscalName => fiscalName;
    public string CertFileName => certFileName;
    public byte[] CertFileContent => certFileContent;
    public string CertPassword => certPassword;
    public TicketBAICertType CertType => certType;
    public bool SkipCertVerification => skipCertVerification;
    public string Epigraph => epigraph;
    public TicketBAIFiscalRegion FiscalRegion => fiscalRegion;
    public TicketBAITaxRegime TaxRegime => taxRegime;
    public int? SurchargeCategoryId => surchargeCategoryId;
    public bool AcceptPaymentCriteria => acceptPaymentCriteria;
    public IEnumerable<AdditionalEpigraph> AdditionalEpigraphs => additionalEpigraphs.AsEnumerable();

    /// <summary>
    /// Replaces the set instead of adding to it: it clears first, so passing an empty sequence
    /// leaves no additional epigraphs.
    /// </summary>
    public void AddAditionalEpigraph(IEnumerable<AdditionalEpigraph> additionalEpigraphs) {
        this.additionalEpigraphs.Clear();
        additionalEpigraphs.Each(x => this.additionalEpigraphs.Add(x));
    }

    protected bool Equals(TicketBAISettings other) {
        // certFileContent and additionalEpigraphs are not compared, so settings that differ only
        // in those are equal; GetHashCode leaves out the same two fields.
        return string.Equals(cif, other.cif) && string.Equals(fiscalName, other.fiscalName) &&
               string.Equals(certFileName, other.certFileName) && string.Equals(certPassword, other.certPassword) &&
               fiscalRegion == other.fiscalRegion && certType == other.certType && string.Equals(epigraph, other.epigraph) && skipCertVerification.Equals(other.skipCertVerification) && taxRegime == other.taxRegime && surchargeCategoryId == other.surchargeCategoryId && acceptPaymentCriteria == other.acceptPaymentCriteria;
    }

    public override bool Equals(object? obj) {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != GetType()) return false;
        return Equals((TicketBAISettings)obj);
    }

    public override int GetHashCode() {
        unchecked {
            int hashCode = (cif != null ? cif.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (fiscalName != null ? fiscalName.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (certFileName != null ? certFileName.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (certPassword != null ? certPassword.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (int)fiscalRegion;
            hashCode = (hashCode * 397) ^ (int)certType;
            hashCode = (hashCode * 397) ^ (epigraph != null ? epigraph.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ skipCertVerification.GetHashCode();
            hashCode = (hashCode * 397) ^ (int)taxRegime;
            // A Nullable<int> with no value hashes to 0, so a missing category contributes like
            // the number 0.
            hashCode = (hashCode * 397) ^ surchargeCategoryId.GetHashCode();
            hashCode = (hashCode * 397) ^ acceptPaymentCriteria.GetHashCode();
            return hashCode;
        }
    }
}
