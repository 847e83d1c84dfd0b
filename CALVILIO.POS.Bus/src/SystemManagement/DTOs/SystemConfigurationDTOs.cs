/*
 * Plain data carriers for system configuration screens: users and profiles, VAT rates, print
 * templates, translations, warehouses, training sessions and related lists. Most constructors set
 * strings to empty and arrays to empty arrays, so callers can read a new object without null
 * checks, though a few properties stay at their default. Several types have value equality. Equals
 * compares the listed fields, and GetHashCode folds the same fields by multiplying by 397 and
 * XORing, so equal objects get equal hashes. VatCollectionDTO's equality rests on VatDTO's and
 * TranslatableStringDTO's on TranslationDTO's, so changing an inner comparison changes the outer
 * one too.
 */
using System;
using CALVILIO.Common;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.TicketBAI.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Warehouse;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class TableSaleLocationDTO
{
    public TableSaleLocationDTO()
    {
        SaleCenterId = 0;
        SaleCenterName = "";
        SaleLocationName = "";
    }

    public int SaleCenterId { get; set; }
    public string SaleCenterName { get; set; }
    public string SaleLocationName { get; set; }
    /// <summary>
    /// The constructor does not set this one, so it stays null until filled, unlike the other three
    /// strings.
    /// </summary>
    public string SaleCenterFullName { get; set; }
}

/// <summary>
/// Carries lookup lists (ExistingProfiles, ExistingPosGroups, AvailableLanguages) next to the
/// chosen values, so one object holds both the selection and the choices to pick from.
/// </summary>
public class UserForEditionDTO : IWithIdentity, IStylableForEditionDTO, IAssignableDTOToPosGroups
{
    public UserForEditionDTO()
    {
        Id = 0;
        Name = string.Empty;
        Password = string.Empty;
        SmartphonePassword = string.Empty;
        WebAdminPassword = string.Empty;
        Style = new StyleForEditionDTO();
        CardNumber = string.Empty;
        Language = "";
        // Every array starts as an empty array rather than null, so enumerating any of them on a
        // fresh object works without a null check.
        AvailableLanguages = new string[0];
        ExistingProfiles = new UserProfileInListDTO[0];
        Profile = new UserProfileInListDTO();
        ShowInPos = false;
        ValidForAllPosGroups = false;
        ValidPosGroups = new PosGroupInListDTO[0];
        ExistingPosGroups = new PosGroupInListDTO[0];
        SocialSecurityNumber = string.Empty;
        Nif = string.Empty;
        Telephone = string.Empty;
        Email = string.Empty;
        Address = new AddressDTO();
        Fingerprints = new FingerprintDTO[0];
        Priority = 0;
        FullName = string.Empty;
        CompanyInfo = new UserCompanyInfoDTO();
        EnableAutoClockOutMaxHours = false;
        AutoClockOutMaxWorkedHours = DateTime.MinValue;
        IsDeliveryPerson = false;
        UseDeliveryPlatform = false;
        AssignOrderUrl = string.Empty;
        UnassignOrderUrl = string.Empty;
        CardNumber2 = string.Empty;
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public string Password { get; set; }
    public StyleForEditionDTO Style { get; set; }
    public UserProfileInListDTO Profile { get; set; }
    public UserProfileInListDTO[] ExistingProfiles { get; set; }
    public string CardNumber { get; set; }
    public string Language { get; set; }
    public string[] AvailableLanguages { get; set; }
    public bool ShowInPos { get; set; }
    public PosGroupInListDTO[] ValidPosGroups { get; set; }
    public bool ValidForAllPosGroups { get; set; }
    public PosGroupInListDTO[] ExistingPosGroups { get; set; }
    public string SocialSecurityNumber { get; set; }
    public string Nif { get; set; }
    public string Telephone { get; set; }
    public string Email { get; set; }
    public AddressDTO Address { get; set; }
    public FingerprintDTO[] Fingerprints { get; set; }
    /// <summary>
    /// The constructor does not assign ShowInClockings, so it starts at false through the default
    /// for bool.
    /// </summary>
    public bool ShowInClockings { get; set; }
    public int Priority { get; set; }
    public string FullName { get; set; }
    public UserCompanyInfoDTO CompanyInfo { get; set; }
    public DateTime AutoClockOutMaxWorkedHours { get; set; }
    public bool EnableAutoClockOutMaxHours { get; set; }
    public string SmartphonePassword { get; set; }
    public string WebAdminPassword { get; set; }
    public bool IsDeliveryPerson { get; set; }
    public bool UseDeliveryPlatform { get; set; }
    public string AssignOrderUrl { get; set; }
    public string UnassignOrderUrl { get; set; }
    public string CardNumber2 { get; set; }
}

public class UserCompanyInfoDTO
{
    public UserCompanyInfoDTO()
    {
        Name = "";
        Cif = "";
        CCC = "";
        UseInClockingReports = false;
    }

    public string Name { get; set; }
    public string Cif { get; set; }
    public string CCC { get; set; }
    public bool UseInClockingReports { get; set; }
}

/// <summary>
/// List row for a user. Equality covers Id, Name, ProfileId, ProfileName and both summaries but not
/// Priority, so two rows that differ only in priority compare equal.
/// </summary>
public class UserInListDTO : IWithIdentity
{
    public UserInListDTO()
    {
        Id = 0;
        Name = string.Empty;
        ProfileId = 0;
        ProfileName = string.Empty;
        GroupsSummary = string.Empty;
        WorkplacesSummary = string.Empty;
        Priority = 0;
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public int ProfileId { get; set; }
    public string ProfileName { get; set; }
    public string GroupsSummary { get; set; }
    public string WorkplacesSummary { get; set; }
    public int Priority { get; set; }

    /// <summary>
    /// Expects a non-null other. The public override below filters out null and mismatched types
    /// before calling it.
    /// </summary>
    protected bool Equals(UserInListDTO other)
    {
        // The static string.Equals treats two nulls as equal and otherwise compares ordinally, so
        // a null Name or summary never throws here.
        return Id == other.Id && string.Equals(Name, other.Name) && ProfileId == other.ProfileId &&
               string.Equals(ProfileName, other.ProfileName) && string.Equals(GroupsSummary, other.GroupsSummary) &&
               string.Equals(WorkplacesSummary, other.WorkplacesSummary);
    }

    /// <summary>
    /// Checks run in order: null, then the same reference, then runtime type. The typed comparison
    /// is reached only when the cast is sure to succeed.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        // Comparing runtime types means a derived instance never equals a base instance, which
        // keeps Equals symmetric.
        if (obj.GetType() != GetType()) return false;
        return Equals((UserInListDTO)obj);
    }

    /// <summary>
    /// Hashes the same six fields that Equals uses and leaves out Priority, so rows that compare
    /// equal hash alike. unchecked lets the multiplications wrap on overflow instead of throwing in
    /// a checked build.
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            int hashCode = Id;
            // A null string adds 0 to the hash, matching string.Equals treating two nulls as
            // equal.
            hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ ProfileId;
            hashCode = (hashCode * 397) ^ (ProfileName != null ? ProfileName.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (GroupsSummary != null ? GroupsSummary.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (WorkplacesSummary != null ? WorkplacesSummary.GetHashCode() : 0);
            return hashCode;
        }
    }
}

public class UserProfileForEditionDTO : IWithIdentity
{
    public UserProfileForEditionDTO()
    {
        Id = 0;
        Name = string.Empty;
        Permissions = new PermissionDTO[0];
        ExistingPermissions = new PermissionDTO[0];
        IsAdmin = false;
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public bool IsAdmin { get; set; }
    public PermissionDTO[] Permissions { get; set; }
    public PermissionDTO[] ExistingPermissions { get; set; }
}

/// <summary>
/// Equality compares Id, Name and IsAdmin, so a profile picked from a list can be matched against
/// another instance with the same values.
/// </summary>
public class UserProfileInListDTO : IWithIdentity
{
    public UserProfileInListDTO()
    {
        Id = 0;
        Name = string.Empty;
        IsAdmin = false;
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public bool IsAdmin { get; set; }

    public bool Equals(UserProfileInListDTO other)
    {
        if (ReferenceEquals(null, other))
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // The static object.Equals used for Name returns true for two nulls and otherwise calls
        // string equality, so a null Name never throws.
        return other.Id == Id && Equals(other.Name, Name) && other.IsAdmin.Equals(IsAdmin);
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // The check is against the exact type rather than GetType(), so any subclass instance
        // passed here is rejected even when its fields match.
        if (obj.GetType() != typeof(UserProfileInListDTO))
        {
            return false;
        }

        return Equals((UserProfileInListDTO)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Example: Id 2, Name null and IsAdmin false give 2, then 2*397 ^ 0 = 794, then
            // 794*397 ^ 0 = 315218, because false hashes to 0.
            int result = Id;
            result = (result * 397) ^ (Name != null ? Name.GetHashCode() : 0);
            result = (result * 397) ^ IsAdmin.GetHashCode();
            return result;
        }
    }
}

public class UnitOfMeasurementDTO
{
    public UnitOfMeasurementDTO()
    {
        Id = 0;
        Name = string.Empty;
        // The factor defaults to one rather than zero, so a newly built unit leaves a quantity
        // unchanged when the factor is applied.
        UnitToBaseFactor = decimal.One;
        IsBase = false;
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public decimal UnitToBaseFactor { get; set; }
    public bool IsBase { get; set; }
}

/// <summary>
/// Fixed set of ten VAT slots plus an Id. Each slot holds a default VatDTO, so no slot is null on a
/// new object.
/// </summary>
public class VatCollectionDTO : IWithIdentity
{
    public VatCollectionDTO()
    {
        Vat1 = new VatDTO();
        Vat2 = new VatDTO();
        Vat3 = new VatDTO();
        Vat4 = new VatDTO();
        Vat5 = new VatDTO();
        Vat6 = new VatDTO();
        Vat7 = new VatDTO();
        Vat8 = new VatDTO();
        Vat9 = new VatDTO();
        Vat10 = new VatDTO();
    }

    public VatDTO Vat1 { get; set; }
    public VatDTO Vat2 { get; set; }
    public VatDTO Vat3 { get; set; }
    public VatDTO Vat4 { get; set; }
    public VatDTO Vat5 { get; set; }
    public VatDTO Vat6 { get; set; }
    public VatDTO Vat7 { get; set; }
    public VatDTO Vat8 { get; set; }
    public VatDTO Vat9 { get; set; }
    public VatDTO Vat10 { get; set; }

    public int Id { get; set; }

    public bool Equals(VatCollectionDTO obj)
    {
        if (ReferenceEquals(null, obj))
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Each slot goes through the static object.Equals, which calls VatDTO.Equals(object) and
        // so compares rates by value. Position matters: the same rates in different slots make the
        // collections unequal.
        return Equals(obj.Vat1, Vat1) && Equals(obj.Vat2, Vat2) && Equals(obj.Vat3, Vat3) && Equals(obj.Vat4, Vat4) &&
               Equals(obj.Vat5, Vat5) && Equals(obj.Vat6, Vat6) && Equals(obj.Vat7, Vat7) && Equals(obj.Vat8, Vat8) &&
               Equals(obj.Vat9, Vat9) && Equals(obj.Vat10, Vat10) && obj.Id == Id;
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj.GetType() != typeof(VatCollectionDTO))
        {
            return false;
        }

        return Equals((VatCollectionDTO)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Folds the ten slot hashes in order and then Id. A null slot adds 0, which matches
            // object.Equals treating two null slots as equal.
            int result = (Vat1 != null ? Vat1.GetHashCode() : 0);
            result = (result * 397) ^ (Vat2 != null ? Vat2.GetHashCode() : 0);
            result = (result * 397) ^ (Vat3 != null ? Vat3.GetHashCode() : 0);
            result = (result * 397) ^ (Vat4 != null ? Vat4.GetHashCode() : 0);
            result = (result * 397) ^ (Vat5 != null ? Vat5.GetHashCode() : 0);
            result = (result * 397) ^ (Vat6 != null ? Vat6.GetHashCode() : 0);
            result = (result * 397) ^ (Vat7 != null ? Vat7.GetHashCode() : 0);
            result = (result * 397) ^ (Vat8 != null ? Vat8.GetHashCode() : 0);
            result = (result * 397) ^ (Vat9 != null ? Vat9.GetHashCode() : 0);
            result = (result * 397) ^ (Vat10 != null ? Vat10.GetHashCode() : 0);
            result = (result * 397) ^ Id;
            return result;
        }
    }
}

public class VatDTO
{
    public VatDTO()
    {
        Id = 0;
        Name = string.Empty;
        VatPercentage = decimal.Zero;
        SurchargePercentage = decimal.Zero;
        Enabled = false;
        // The defaults are VatType.IVA, zero percentages and Enabled false, so a blank slot in
        // VatCollectionDTO is a disabled zero rate.
        VatType = VatType.IVA;
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public decimal VatPercentage { get; set; }
    public decimal SurchargePercentage { get; set; }
    public VatType VatType { get; set; }
    public bool Enabled { get; set; }

    protected bool Equals(VatDTO other)
    {
        // Decimals compare by numeric value, so 21 and 21.00 count as equal. decimal.GetHashCode
        // also gives equal values the same hash, which keeps Equals and GetHashCode consistent.
        return Id == other.Id && Name == other.Name && VatPercentage == other.VatPercentage &&
               SurchargePercentage == other.SurchargePercentage && VatType == other.VatType && Enabled == other.Enabled;
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // GetType() rather than typeof is used here, so a derived instance can only equal another
        // instance of the same derived type.
        if (obj.GetType() != GetType())
        {
            return false;
        }

        return Equals((VatDTO)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            int hashCode = Id;
            hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ VatPercentage.GetHashCode();
            hashCode = (hashCode * 397) ^ SurchargePercentage.GetHashCode();
            // The enum is cast to its underlying integer so it folds in like the int fields.
            hashCode = (hashCode * 397) ^ (int)VatType;
            hashCode = (hashCode * 397) ^ Enabled.GetHashCode();
            return hashCode;
        }
    }
}

public class TakeOutServiceDTO
{
    public TakeOutServiceDTO()
    {
        Name = "";
        StartTime = DateTime.MinValue;
        EndTime = DateTime.MinValue;
        MaxOrdersPerInterval = 0;
        Monday = false;
        Tuesday = false;
        Wednesday = false;
        Thursday = false;
        Friday = false;
        Saturday = false;
        Sunday = false;
    }

    public string Name { get; set; }
    public DateTime StartTime { get; set; }
    public DateTime EndTime { get; set; }
    public bool Monday { get; set; }
    public bool Tuesday { get; set; }
    public bool Wednesday { get; set; }
    public bool Thursday { get; set; }
    public bool Friday { get; set; }
    public bool Saturday { get; set; }
    public bool Sunday { get; set; }
    public int MaxOrdersPerInterval { get; set; }
}

public class TemplateConfigurationInListDTO
{
    public TemplateConfigurationInListDTO()
    {
        Id = Guid.Empty;
        Description = "";
        NumberOfColumns = 0;
    }

    public Guid Id { get; set; }
    public string Description { get; set; }
    public int NumberOfColumns { get; set; }

    public bool Equals(TemplateConfigurationInListDTO other)
    {
        if (other == null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Id uses Guid.Equals and Description uses the static object.Equals, so a null Description
        // equals only another null.
        return other.Id.Equals(Id) && Equals(other.Description, Description) && other.NumberOfColumns == NumberOfColumns;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // The exact-type check rejects subclasses, the same as UserProfileInListDTO.
        if (obj.GetType() != typeof(TemplateConfigurationInListDTO))
        {
            return false;
        }

        return Equals((TemplateConfigurationInListDTO)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Operator precedence makes this ((hash(Id)*397 ^ hash(Description)) * 397) ^
            // NumberOfColumns, the same fold as the other types written as one expression.
            return ((Id.GetHashCode() * 397) ^ (Description != null ? Description.GetHashCode() : 0)) * 397 ^
                   NumberOfColumns;
        }
    }
}

public class TemplateElementDTO
{
    public TemplateElementDTO()
    {
        Type = TemplateElementType.Text;
        Bold = false;
        Underlined = false;
        DoubleHeight = false;
        DoubleWidth = false;
        // The chained assignment sets both ImageData and Text to the empty string.
        Text = ImageData = "";
    }

    public TemplateElementType Type { get; set; }
    public bool Bold { get; set; }
    public bool Underlined { get; set; }
    public bool DoubleHeight { get; set; }
    public bool DoubleWidth { get; set; }
    public string ImageData { get; set; }
    public string Text { get; set; }

    public bool Equals(TemplateElementDTO obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // The nested checks add up to one AND over all seven properties, and any mismatch falls
        // through to return false. Type goes through the static object.Equals, which boxes both
        // enum values but still compares them by value.
        if (Equals(obj.Type, Type))
        {
            if (obj.Bold.Equals(Bold))
            {
                if (obj.Underlined.Equals(Underlined))
                {
                    if (obj.DoubleHeight.Equals(DoubleHeight))
                    {
                        if (obj.DoubleWidth.Equals(DoubleWidth) && Equals(obj.ImageData, ImageData))
                        {
                            return Equals(obj.Text, Text);
                        }
                    }
                }
            }
        }

        return false;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj.GetType() != typeof(TemplateElementDTO))
        {
            return false;
        }

        return Equals((TemplateElementDTO)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Folds all seven fields in declaration order, the same ones Equals checks, with a
            // null string adding 0.
            int hashCode = Type.GetHashCode();
            hashCode = (hashCode * 397) ^ Bold.GetHashCode();
            hashCode = (hashCode * 397) ^ Underlined.GetHashCode();
            hashCode = (hashCode * 397) ^ DoubleHeight.GetHashCode();
            hashCode = (hashCode * 397) ^ DoubleWidth.GetHashCode();
            hashCode = (hashCode * 397) ^ (ImageData != null ? ImageData.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (Text != null ? Text.GetHashCode() : 0);
            return hashCode;
        }
    }
}

/// <summary>
/// The constructor gives every reference-typed property a non-null start value, so a new settings
/// object can be read field by field without null checks.
/// </summary>
public class TicketBAISettingsDTO
{
    public TicketBAISettingsDTO()
    {
        Cif = "";
        FiscalName = "";
        CertPassword = "";
        CertFile = new FileContentDTO();
        FiscalRegion = TicketBAIFiscalRegion.Guipuzcoa;
        CertInfo = new CertificateInfoDTO();
        CertType = TicketBAICertType.PhysicalPerson;
        Epigraph = string.Empty;
        SkipCertValidation = false;
        TaxRegime = TicketBAITaxRegime.General;
        SurchargeCategory = new CategoryInListDTO();
        AcceptPaymentCriteria = false;
        AdditionalEpigraphs = new AdditionalEpigraphDTO[0];
    }

    public string Cif { get; set; }
    public string FiscalName { get; set; }
    public FileContentDTO CertFile { get; set; }
    public string CertPassword { get; set; }
    public TicketBAIFiscalRegion FiscalRegion { get; set; }
    public CertificateInfoDTO CertInfo { get; set; }
    public TicketBAICertType CertType { get; set; }
    public string Epigraph { get; set; }
    public bool SkipCertValidation { get; set; }
    public TicketBAITaxRegime TaxRegime { get; set; }
    public CategoryInListDTO SurchargeCategory { get; set; }

    public bool AcceptPaymentCriteria { get; set; }

    public AdditionalEpigraphDTO[] AdditionalEpigraphs { get; set; }
}

public class TimeFrameGroupForEditionDTO : IWithIdentity
{
    public TimeFrameGroupForEditionDTO()
    {
        Id = 0;
        Name = string.Empty;
        TimeFrames = new TimeFrameDTO[0];
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public TimeFrameDTO[] TimeFrames { get; set; }
}

public class TimeFrameGroupInListDTO : IWithIdentity
{
    public TimeFrameGroupInListDTO()
    {
        Id = 0;
        Name = string.Empty;
    }

    public int Id { get; set; }
    public string Name { get; set; }
}

public class TrainingSessionDTO
{
    public TrainingSessionDTO()
    {
        Id = 0;
        BusinessDay = DateTime.MinValue;
        OpenDate = DateTime.MinValue;
        CloseDate = DateTime.MinValue;
        TotalPayments = decimal.Zero;
        Preview = new PrintPreviewDTO();
        PosName = string.Empty;
    }

    public int Id { get; set; }
    public DateTime BusinessDay { get; set; }
    public DateTime OpenDate { get; set; }
    public DateTime CloseDate { get; set; }
    public decimal TotalPayments { get; set; }
    public PrintPreviewDTO Preview { get; set; }
    public string PosName { get; set; }

    /// <summary>
    /// TotalDocuments is left out of the constructor, so it starts at 0.
    /// </summary>
    public int TotalDocuments { get; set; }
}

/// <summary>
/// Both arrays hold UserInListDTO, which has value equality, so a user from one array can be found
/// in the other with Equals even when the two are different instances.
/// </summary>
public class TrainingSettingsDTO
{
    public TrainingSettingsDTO()
    {
        ExistingUsers = new UserInListDTO[0];
        TrainingUsers = new UserInListDTO[0];
    }

    public UserInListDTO[] ExistingUsers { get; set; }

    public UserInListDTO[] TrainingUsers { get; set; }
}

public class TranslatableStringDTO
{
    public TranslatableStringDTO()
    {
        DefaultValue = "";
        // Array.Empty returns a shared instance. Sharing it causes no harm because an empty array
        // has no elements to change.
        Translations = Array.Empty<TranslationDTO>();
    }

    public string DefaultValue { get; set; }
    public TranslationDTO[] Translations { get; set; }

    protected bool Equals(TranslatableStringDTO other)
    {
        // SequenceEqual compares element by element in order using TranslationDTO.Equals, so the
        // same translations in a different order are unequal. Both Translations arrays must be
        // non-null here; the constructor makes this so for new objects.
        return DefaultValue == other.DefaultValue && Translations.SequenceEqual(other.Translations);
    }

    public override bool Equals(object obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // The && only evaluates the cast after the type test succeeds, so the cast cannot throw.
        return obj.GetType() == GetType() && Equals((TranslatableStringDTO)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // DefaultValue's hash is multiplied by 397 before the loop, and then each translation
            // is folded in order, matching the ordered comparison in Equals. A null array adds
            // nothing.
            int hashCode = (DefaultValue != null ? DefaultValue.GetHashCode() : 0) * 397;
            if (Translations != null)
            {
                foreach (var translation in Translations)
                    hashCode = (hashCode * 397) ^ (translation != null ? translation.GetHashCode() : 0);
            }

            return hashCode;
        }
    }
}

public class TranslationDTO
{
    public TranslationDTO()
    {
        LanguageCode = "";
        Translation = "";
    }

    public string LanguageCode { get; set; }
    public string Translation { get; set; }

    protected bool Equals(TranslationDTO other)
    {
        return LanguageCode == other.LanguageCode && Translation == other.Translation;
    }

    public override bool Equals(object obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Same pattern as TranslatableStringDTO: runtime type must match before the fields are
        // compared with ordinal string equality.
        return obj.GetType() == GetType() && Equals((TranslationDTO)obj);
    }

    public override int GetHashCode()
    {
        // Combines both strings with the multiply-by-397 step, and a null string counts as 0.
        return ((LanguageCode != null ? LanguageCode.GetHashCode() : 0) * 397) ^
               (Translation != null ? Translation.GetHashCode() : 0);
    }
}

public class UpcomingDeliveryDTO
{
    public UpcomingDeliveryDTO()
    {
        Supplier = string.Empty;
        Warehouse = string.Empty;
        SupplierDocumentNumber = string.Empty;
        OrderDate = DateTime.MinValue;
        // DeliveryDate is nullable and starts null, unlike OrderDate, which starts at
        // DateTime.MinValue.
        DeliveryDate = null;
        Quantity = decimal.Zero;
        Serie = "";
        Number = 0;
        SizeId = 0;
        SizeName = string.Empty;
        ColorId = 0;
        ColorName = string.Empty;
    }

    public string Supplier { get; set; }
    public string Warehouse { get; set; }
    public string SupplierDocumentNumber { get; set; }
    public DateTime OrderDate { get; set; }
    public DateTime? DeliveryDate { get; set; }
    public decimal Quantity { get; set; }
    public string Serie { get; set; }
    public int Number { get; set; }
    public int SizeId { get; set; }
    public string SizeName { get; set; }
    public int ColorId { get; set; }
    public string ColorName { get; set; }
}

public class UpdatedProductPriceDTO
{
    public UpdatedProductPriceDTO()
    {
        Id = 0;
        Name = "";
        // The three prices are nullable and start null, so a price that was not given can be told
        // apart from a price of zero.
        MainPrice = null;
        AddinPrice = null;
        MenuItemPrice = null;
        UpdatedAt = DateTime.MinValue;
        Family = "";
        BarcodeSummary = "";
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public string BarcodeSummary { get; set; }
    public decimal? MainPrice { get; set; }
    public decimal? AddinPrice { get; set; }
    public decimal? MenuItemPrice { get; set; }
    public DateTime UpdatedAt { get; set; }
    public string Family { get; set; }
}

public class SystemOfMeasurementInListDTO : IWithIdentity
{
    public SystemOfMeasurementInListDTO()
    {
        Id = 0;
        Name = string.Empty;
        BaseUnit = string.Empty;
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public string BaseUnit { get; set; }
}

public class WarehouseForEditionDTO : IWithIdentity, IAssignableDTOToPosGroups
{
    public WarehouseForEditionDTO()
    {
        Id = 0;
        Name = string.Empty;
        Address = new AddressDTO();
        ValidForAllPosGroups = false;
        ExistingPosGroups = Array.Empty<PosGroupInListDTO>();
        ValidPosGroups = Array.Empty<PosGroupInListDTO>();
        PurchaseOrderSerie = new SerieInListDTO();
        IncomingDeliveryNoteSerie = new SerieInListDTO();
        PurchaseInvoiceSerie = new SerieInListDTO();
        ExistingSeries = Array.Empty<SerieInListDTO>();
        PurchaseCostPricePolicy = PurchaseCostPricePolicy.PurchasePrice;
        ExistingEmailAccounts = Array.Empty<Mailing.DTOs.EmailAccountInListDTO>();
        // Target-typed new creates an EmailAccountInListDTO, the declared type of the property.
        EmailAccount = new();
        TransferCostPricePolicy = TransferCostPricePolicy.WeightedAvgCostPrice;
        ProductionCostPricePolicy = ProductionCostPricePolicy.ProductionCost;
        RestockSupplierSearchMode = SupplierSearchMode.Default;
        Notes = string.Empty;
        SupplierNotes = Array.Empty<SupplierNotesDTO>();
        ExistingSuppliers = Array.Empty<SupplierInListDTO>();
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public AddressDTO Address { get; set; }
    public PosGroupInListDTO[] ValidPosGroups { get; set; }
    public bool ValidForAllPosGroups { get; set; }
    public PosGroupInListDTO[] ExistingPosGroups { get; set; }
    /// <summary>
    /// FiscalName and Cif are not set in the constructor, so they start null, while the other
    /// strings start empty.
    /// </summary>
    public string FiscalName { get; set; }
    public string Cif { get; set; }
    public bool UseFiscalInfoInDocuments { get; set; }
    public SerieInListDTO PurchaseOrderSerie { get; set; }
    public SerieInListDTO IncomingDeliveryNoteSerie { get; set; }
    public SerieInListDTO PurchaseInvoiceSerie { get; set; }
    public SerieInListDTO[] ExistingSeries { get; set; }

    public PurchaseCostPricePolicy PurchaseCostPricePolicy { get; set; }
    public Mailing.DTOs.EmailAccountInListDTO[] ExistingEmailAccounts { get; set; }
    public Mailing.DTOs.EmailAccountInListDTO EmailAccount { get; set; }

    public TransferCostPricePolicy TransferCostPricePolicy { get; set; }

    public ProductionCostPricePolicy ProductionCostPricePolicy { get; set; }

    public SupplierSearchMode RestockSupplierSearchMode { get; set; }

    public string Notes { get; set; }

    public SupplierNotesDTO[] SupplierNotes { get; set; }

    public SupplierInListDTO[] ExistingSuppliers { get; set; }

    /// <summary>
    /// SupplierNotesDTO has no constructor, so Supplier and Note start null until assigned.
    /// </summary>
    public class SupplierNotesDTO
    {
        public SupplierInListDTO Supplier { get; set; }
        public string Note { get; set; }
    }
}

public class TablePaymentReferenceDTO
{
    public TablePaymentReferenceDTO()
    {
        TicketId = 0;
        PendingAmount = decimal.Zero;
        PosId = 0;
        PosName = "";
        UserId = 0;
        UserName = "";
        UseCashControl = false;
    }

    public int TicketId { get; set; }
    public decimal PendingAmount { get; set; }
    public int PosId { get; set; }
    public string PosName { get; set; }
    public int UserId { get; set; }
    public string UserName { get; set; }
    public bool UseCashControl { get; set; }
}
