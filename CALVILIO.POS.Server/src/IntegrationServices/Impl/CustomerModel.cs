/*
 * Defines the shape of one imported customer and its nested offers and POS group assignment. Most
 * fields are optional wrappers, so the importer can tell an omitted field, which leaves the stored
 * value alone, from one that is given. XOptionalNullable fields can also carry an explicit null,
 * which the importer uses to clear a reference.
 */
using System;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    /// <summary>
    /// One offer for a customer, identified by Id. MaxApplicationsPerBusinessDay may be absent or
    /// null, and both reach the entity as a null limit.
    /// </summary>
    public class CustomerOfferModel
    {
        public int Id { get; set; }
        public XOptionalNullable<int> MaxApplicationsPerBusinessDay { get; set; }
    }

    [SerializeAs("Customer")]
    public class CustomerModel
    {
        #region Constructor

        /// <summary>
        /// Every optional field starts as NotFound, so a field the reader never fills counts as
        /// absent. The name passed for DocumentIdType is "DocumentType" and for TypeId is
        /// "CustomerTypeId", which differ from the property names. PosGroups is not initialized
        /// here.
        /// </summary>
        public CustomerModel()
        {
            this.BusinessName = XOptionalNullable<string>.NotFound(nameof(this.BusinessName));
            this.Cif = XOptionalNullable<string>.NotFound(nameof(this.Cif));
            this.DocumentIdType = XOptionalNullable<string>.NotFound("DocumentType");
            this.CountryCode = XOptionalNullable<string>.NotFound(nameof(this.CountryCode));
            this.Street = XOptionalNullable<string>.NotFound(nameof(this.Street));
            this.City = XOptionalNullable<string>.NotFound(nameof(this.City));
            this.Region = XOptionalNullable<string>.NotFound(nameof(this.Region));
            this.ZipCode = XOptionalNullable<string>.NotFound(nameof(this.ZipCode));
            this.ApplySurcharge = XOptionalNullable<bool>.NotFound(nameof(this.ApplySurcharge));
            this.DiscountRate = XOptionalNullable<decimal>.NotFound(nameof(this.DiscountRate));
            this.CardNumber = XOptionalNullable<string>.NotFound(nameof(this.CardNumber));
            this.RequireIdentificationCard = XOptionalNullable<bool>.NotFound(nameof(this.RequireIdentificationCard));
            this.AccountCode = XOptionalNullable<string>.NotFound(nameof(this.AccountCode));
            this.Telephone = XOptionalNullable<string>.NotFound(nameof(this.Telephone));
            this.Email = XOptionalNullable<string>.NotFound(nameof(this.Email));
            this.ContactPerson = XOptionalNullable<string>.NotFound(nameof(this.ContactPerson));
            this.SendMailing = XOptionalNullable<bool>.NotFound(nameof(this.SendMailing));
            this.Notes = XOptionalNullable<string>.NotFound(nameof(this.Notes));
            this.ShowNotes = XOptionalNullable<bool>.NotFound(nameof(this.ShowNotes));
            this.DeletionDate = XOptionalNullable<DateTime>.NotFound(nameof(this.DeletionDate));
            this.PriceListId = XOptionalNullable<int>.NotFound(nameof(this.PriceListId));
            this.TypeId = XOptionalNullable<int>.NotFound("CustomerTypeId");
            this.Offers = XOptionalNullable<CustomerOfferModel[]>.NotFound(nameof(this.Offers));
            this.ParentCustomerId = XOptionalNullable<int>.NotFound(nameof(this.ParentCustomerId));

        }

        #endregion

        /// <summary>
        /// Primary key. The importer looks the customer up by this id and, when it is not found,
        /// inserts the customer under the same id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Required and always overwritten on import; it also appears in error messages.
        /// </summary>
        public string FiscalName { get; set; }

        public XOptional<string> BusinessName { get; set; }
        /// <summary>
        /// When present, the value is also checked against the DNI, CIF or NIE validator for the
        /// default country.
        /// </summary>
        public XOptional<string> Cif { get; set; }
        public XOptional<string> CountryCode { get; set; }
        public XOptional<string> DocumentIdType { get; set; }

        public XOptional<string> Street { get; set; }
        public XOptional<string> City { get; set; }
        public XOptional<string> Region { get; set; }
        public XOptional<string> ZipCode { get; set; }

        public XOptional<string> AccountCode { get; set; }

        public XOptional<bool> ApplySurcharge { get; set; }
        public XOptional<decimal> DiscountRate { get; set; }

        public XOptional<string> CardNumber { get; set; }
        public XOptional<bool> RequireIdentificationCard { get; set; }

        public XOptional<string> Telephone { get; set; }
        public XOptional<string> Email { get; set; }
        public XOptional<string> ContactPerson { get; set; }
        public XOptional<bool> SendMailing { get; set; }

        public XOptional<string> Notes { get; set; }
        public XOptional<bool> ShowNotes { get; set; }

        /// <summary>
        /// The importer uses this to sort items and passes it to the entity when saving.
        /// </summary>
        public XOptionalNullable<DateTime> DeletionDate { get; set; }
        /// <summary>
        /// Absent keeps the current parent, explicit null removes it, and a value must be an
        /// existing customer that has no parent itself.
        /// </summary>
        public XOptionalNullable<int> ParentCustomerId { get; set; }

        public XOptionalNullable<int> PriceListId { get; set; }
        public XOptionalNullable<int> TypeId { get; set; }

        [SerializeAsArray(ElementName = "Offer")]
        public XOptional<CustomerOfferModel[]> Offers { get; set; }

        public XOptional<AssignedPosGroupsModel> PosGroups { get; set; }
    }

    /// <summary>
    /// A new instance is valid for all groups and has an empty group list.
    /// </summary>
    public class AssignedPosGroupsModel
    {
        public AssignedPosGroupsModel()
        {
            ValidForAll = true;
            ValidPosGroups = new AssignedPosGroup[0];
        }

        /// <summary>
        /// Copied to the customer as given. The listed groups are still checked and assigned
        /// whether this is true or false.
        /// </summary>
        public bool ValidForAll { get; set; }
        [SerializeAsArray(ElementName = "ValidPosGroup")]
        public AssignedPosGroup[] ValidPosGroups { get; set; }
    }

    public class AssignedPosGroup
    {
        public int PosGroupId { get; set; }
    }
}
