/*
 * Turns a database failure on a single DataRow during sync import into a SyncException whose
 * message is built from the row's values for the constraint named in the error. The constructor
 * fills an ordered list of pattern and formatter pairs once. Create then flattens the exception
 * chain into one lower-cased text, picks the first pattern that text contains and runs that
 * pattern's formatter against the row. Both outcomes carry ClientImportError and wrap the original
 * exception. If the search or the chosen formatter throws, the error is logged through the
 * injected ILog and a generic message listing all column values is used instead.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl
{
    /// <summary>
    /// Maps a database error raised while writing one DataRow to a SyncException with a readable
    /// message. It matches known constraint names against the text of the whole exception chain.
    /// Formatters are tried in the order they were registered and the first match wins. An empty
    /// pattern registered last catches everything else.
    /// </summary>
    public class SyncExceptionFactory : ISyncExceptionFactory
    {
        /// <summary>
        /// Written to only in the catch branch of Create, when the search or a formatter fails;
        /// successful mappings log nothing. It is stored as given, so a null ILog would only
        /// surface when that branch runs.
        /// </summary>
        readonly ILog log;
        /// <summary>
        /// Create searches this list from front to back. It is filled once in the constructor
        /// through Add and never changed afterwards, so the order of the Add calls in Configure is
        /// the matching order for the life of the instance.
        /// </summary>
        readonly IList<SyncExceptionFormatter> formatters;

        /// <summary>
        /// Registers one formatter per constraint name. Order is significant: Create takes the
        /// first pattern found anywhere in the messages. If one pattern is a substring of another,
        /// the longer one must be registered first, or the shorter one will claim its errors. The
        /// arguments passed to Localize.Text are positional, so their order must follow the
        /// placeholders of the resource string. Each row["..."] lookup needs the failing row's
        /// table to have that column. Otherwise the DataRow indexer throws and Create falls back to
        /// the generic message.
        /// </summary>
        private void Configure()
        {
            // Matching ignores case, so constraint names in mixed case, like the later ones, match
            // the same way as the upper-case ones.
            Add("FK_DELIVERYAREA_SETTINGSID_SMARTMENUORDERSETTINGS",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_DELIVERYAREA_SETTINGSID_SMARTMENUORDERSETTINGS, row["Id"], row["SettingsId"]));
            // Coordinate rows are identified here by their CoordinateIndex within the delivery
            // area rather than by an Id, so the message shows that index and the DeliveryAreaId it
            // points to.
            Add("FK_DELIVERYAREACOORDINATES_DELIVERYAREAID_DELIVERYAREA",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_DELIVERYAREACOORDINATES_DELIVERYAREAID_DELIVERYAREA, row["CoordinateIndex"], row["DeliveryAreaId"]));
            // Most entries follow this shape: the row's own Id, a display column such as Name,
            // then the foreign-key column named in the constraint. For a row with Id 7, Name Web
            // and EmailAccountId 3, the resource string receives 7, Web and 3 in that order.
            Add("FK_SMARTMENUORDERSETTINGS_EMAILACCOUNTID_EMAILACCOUNT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_SMARTMENUORDERSETTINGS_EMAILACCOUNTID_EMAILACCOUNT, row["Id"], row["Name"], row["EmailAccountId"]));
            Add("FK_SMARTMENUORDERSETTINGS_NEWCUSTOMERTYPEID_CUSTOMERTYPE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_SMARTMENUORDERSETTINGS_NEWCUSTOMERTYPEID_CUSTOMERTYPE, row["Id"], row["Name"], row["NewCustomerTypeId"]));
            // Service rows are identified by ServiceIndex instead of Id, so ServiceIndex fills the
            // first placeholder while Name and the settings reference follow.
            Add("FK_TAKEOUTSETTINGSSERVICE_SMARTMENUORDERSETTINGSID_SMARTMENUORDERSETTINGS",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_TAKEOUTSETTINGSSERVICE_SMARTMENUORDERSETTINGSID_SMARTMENUORDERSETTINGS, row["ServiceIndex"], row["Name"], row["SmartMenuOrderSettingsId"]));
            // The four Workplace entries that point to SmartMenuOrderSettings differ in the third
            // value. Each reads the column its own constraint covers: DeliverySettingsId,
            // ScanAndPaySettingsId, TableOrderSettingsId or TakeAwaySettingsId.
            Add("FK_WORKPLACE_DELIVERYSETTINGSID_SMARTMENUORDERSETTINGS",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACE_DELIVERYSETTINGSID_SMARTMENUORDERSETTINGS, row["Id"], row["Name"], row["DeliverySettingsId"]));
            Add("FK_WORKPLACE_SCANANDPAYSETTINGSID_SMARTMENUORDERSETTINGS",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACE_DELIVERYSETTINGSID_SMARTMENUORDERSETTINGS, row["Id"], row["Name"], row["ScanAndPaySettingsId"]));
            Add("FK_WORKPLACE_TABLEORDERSETTINGSID_SMARTMENUORDERSETTINGS",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACE_DELIVERYSETTINGSID_TABLEORDERSETTINGS, row["Id"], row["Name"], row["TableOrderSettingsId"]));
            Add("FK_WORKPLACE_TAKEAWAYSETTINGSID_SMARTMENUORDERSETTINGS",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACE_DELIVERYSETTINGSID_SMARTMENUORDERSETTINGS, row["Id"], row["Name"], row["TakeAwaySettingsId"]));
            Add("FK_PRODUCT_PREPARATIONTYPEID_PREPARATIONTYPE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRODUCT_PREPARATIONTYPEID_PREPARATIONTYPE, row["Id"], row["Name"], row["PreparationTypeId"]));
            // An add-in role row is described by its Id, its Name and the SaleFormatId it
            // references.
            Add("FK_ADDINROLE_SALEFORMATID_SALEFORMAT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_ADDINROLE_SALEFORMATID_SALEFORMAT, row["Id"], row["Name"], row["SaleFormatId"]));
            // Both AddinRoleAddin entries pass AddinId and then AddinRoleId, whichever key failed,
            // so the two messages can differ only in the resource text chosen. This row is not
            // described by an Id column.
            Add("FK_ADDINROLEADDIN_ADDINID_SALEFORMAT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_ADDINROLEADDIN_ADDINID_SALEFORMAT, row["AddinId"], row["AddinRoleId"]));
            Add("FK_ADDINROLEADDIN_ADDINROLEID_ADDINROLE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_ADDINROLEADDIN_ADDINROLEID_ADDINROLE, row["AddinId"], row["AddinRoleId"]));
            // Join tables ending in POSGROUPS get two entries, one for each side of the link. Both
            // entries of a pair read the same two columns, so the row must have both the entity
            // key and PosGroupId even when only one of them broke the constraint.
            Add("FK_CATEGORYPOSGROUPS_CATEGORYID_CATEGORY",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_CATEGORYPOSGROUPS_CATEGORYID_CATEGORY, row["CategoryId"], row["PosGroupId"]));
            Add("FK_CATEGORYPOSGROUPS_POSGROUPID_POSGROUP",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_CATEGORYPOSGROUPS_POSGROUPID_POSGROUP, row["CategoryId"], row["PosGroupId"]));
            Add("FK_CATEGORY_PARENTCATEGORYID_CATEGORY",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_CATEGORY_PARENTCATEGORYID_CATEGORY, row["Id"], row["Name"], row["ParentCategoryId"]));
            // Unlike most three-value entries, the referenced PriceListId comes first here, ahead
            // of Id and FiscalName. The resource string must expect that order.
            Add("FK_CUSTOMER_PRICELISTID_PRICELIST",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_CUSTOMER_PRICELISTID_PRICELIST, row["PriceListId"], row["Id"], row["FiscalName"]));
            Add("FK_PAYMENTMETHOD_REQUIREDCUSTOMERTYPEID_CUSTOMERTYPE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PAYMENTMETHOD_REQUIREDCUSTOMERTYPEID_CUSTOMERTYPE, row["Id"], row["Name"], row["TypeId"]));
            // Customer rows are named by FiscalName rather than Name, so this entry and the other
            // Customer entries read that column for the display value.
            Add("FK_CUSTOMER_TYPEID_CUSTOMERTYPE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_CUSTOMER_TYPEID_CUSTOMERTYPE, row["Id"], row["FiscalName"], row["TypeId"]));
            // Both CustomerOffer entries pass OfferId and then CustomerId, whichever side of the
            // link failed.
            Add("FK_CUSTOMEROFFER_CUSTOMERID_CUSTOMER",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_CUSTOMEROFFER_CUSTOMERID_CUSTOMER, row["OfferId"], row["CustomerId"]));
            Add("FK_CUSTOMEROFFER_OFFERID_OFFER",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_CUSTOMEROFFER_OFFERID_OFFER, row["OfferId"], row["CustomerId"]));
            // Discount strategy links are shown by the SaleFormatId and the DiscountStrategyId
            // they join.
            Add("FK_DISCOUNTSTRATEGYSALEFORMAT_DISCOUNTSTRATEGYID_DISCOUNTSTRATEGY",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_DISCOUNTSTRATEGYSALEFORMAT_DISCOUNTSTRATEGYID_DISCOUNTSTRATEGY, row["SaleFormatId"], row["DiscountStrategyId"]));
            // The four display-profile action tables are keyed by Position within a profile. Each
            // message therefore reports the Position and the DisplayProfileId rather than an Id.
            Add("FK_DISPLAYPROFILECOMMONACTION_DISPLAYPROFILEID_DISPLAYPROFILE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_DISPLAYPROFILECOMMONACTION_DISPLAYPROFILEID_DISPLAYPROFILE, row["Position"], row["DisplayProfileId"]));
            Add("FK_DISPLAYPROFILEOTHERACTION_DISPLAYPROFILEID_DISPLAYPROFILE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_DISPLAYPROFILEOTHERACTION_DISPLAYPROFILEID_DISPLAYPROFILE, row["Position"], row["DisplayProfileId"]));
            Add("FK_DISPLAYPROFILESELECTLOCATIONACTION_DISPLAYPROFILEID_DISPLAYPROFILE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_DISPLAYPROFILESELECTLOCATIONACTION_DISPLAYPROFILEID_DISPLAYPROFILE, row["Position"], row["DisplayProfileId"]));
            Add("FK_DISPLAYPROFILEQUICKACTION_DISPLAYPROFILEID_DISPLAYPROFILE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_DISPLAYPROFILEQUICKACTION_DISPLAYPROFILEID_DISPLAYPROFILE, row["Position"], row["DisplayProfileId"]));
            // Only PrintTemplateId is passed. The row needs no other column for its message, so
            // this entry does not depend on the table having Id or Name.
            Add("FK_ESCPOSTEMPLATE_PRINTTEMPLATEID_PRINTTEMPLATE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_ESCPOSTEMPLATE_PRINTTEMPLATEID_PRINTTEMPLATE, row["PrintTemplateId"]));
            // Template elements are located by their index within the header or footer. The header
            // and footer entries each pass their own index column together with the matching
            // template id.
            Add("FK_ESCPOSTEMPLATEELEMENT_TEMPLATEFOOTERID_ESCPOSTEMPLATE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_ESCPOSTEMPLATEELEMENT_TEMPLATEFOOTERID_ESCPOSTEMPLATE, row["TemplateFooterIndex"], row["TemplateFooterId"]));
            Add("FK_ESCPOSTEMPLATEELEMENT_TEMPLATEHEADERID_ESCPOSTEMPLATE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_ESCPOSTEMPLATEELEMENT_TEMPLATEHEADERID_ESCPOSTEMPLATE, row["TemplateHeaderIndex"], row["TemplateHeaderId"]));
            Add("FK_FAMILY_MAJORGROUPID_MAJORGROUP",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_FAMILY_MAJORGROUPID_MAJORGROUP, row["Id"], row["Name"], row["MajorGroupId"]));
            // ParentFamilyId points back into the same Family table. The third value is the parent
            // reference held by the row, shown after the row's own Id and Name.
            Add("FK_FAMILY_PARENTFAMILYID_FAMILY",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_FAMILY_PARENTFAMILYID_FAMILY, row["Id"], row["Name"], row["ParentFamilyId"]));
            Add("FK_FAMILYPOSGROUPS_FAMILYID_FAMILY",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_FAMILYPOSGROUPS_FAMILYID_FAMILY, row["FamilyId"], row["PosGroupId"]));
            Add("FK_FAMILYPOSGROUPS_POSGROUPID_POSGROUP",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_FAMILYPOSGROUPS_POSGROUPID_POSGROUP, row["FamilyId"], row["PosGroupId"]));
            Add("FK_PAYMENTMETHODPOSGROUPS_PAYMENTMETHODID_PAYMENTMETHOD",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PAYMENTMETHODPOSGROUPS_PAYMENTMETHODID_PAYMENTMETHOD, row["PaymentMethodId"], row["PosGroupId"]));
            Add("FK_PAYMENTMETHODPOSGROUPS_POSGROUPID_POSGROUP",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PAYMENTMETHODPOSGROUPS_PAYMENTMETHODID_PAYMENTMETHOD, row["PaymentMethodId"], row["PosGroupId"]));
            // Price-by-list rows are not described by an Id. The message combines the Price value
            // with the strategy and price list keys of the row, in that order.
            Add("FK_FIXEDPRICESBYPRICELIST_FIXEDPRICESTRATEGYID_FIXEDPRICESTRATEGY",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_FIXEDPRICESBYPRICELIST_FIXEDPRICESTRATEGYID_FIXEDPRICESTRATEGY, row["Price"], row["FixedPriceStrategyId"], row["PriceListId"]));
            Add("FK_FIXEDPRICESTRATEGYSALEFORMAT_FIXEDPRICESTRATEGYID_FIXEDPRICESTRATEGY",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_FIXEDPRICESTRATEGYSALEFORMAT_FIXEDPRICESTRATEGYID_FIXEDPRICESTRATEGY, row["SaleFormatId"], row["FixedPriceStrategyId"]));
            // Only the row's Id is passed for image elements.
            Add("FK_IMAGEELEMENT_ID_ESCPOSTEMPLATEELEMENT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_IMAGEELEMENT_ID_ESCPOSTEMPLATEELEMENT, row["Id"]));
            // Index items are identified by the pair EntityTypeName and EntityId, followed by the
            // IndexedGroupId they belong to.
            Add("FK_INDEXITEM_INDEXEDGROUPID_INDEXEDGROUP",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_INDEXITEM_INDEXEDGROUPID_INDEXEDGROUP, row["EntityTypeName"], row["EntityId"], row["IndexedGroupId"]));
            // The kitchen display join entries below come in pairs that read the same columns in
            // the same order, for example PosId then KitchenDisplayId here and in the next entry.
            Add("FK_KITCHENDISPLAYPOINTOFSALE_KITCHENDISPLAYID_KITCHENDISPLAY",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_KITCHENDISPLAYPOINTOFSALE_KITCHENDISPLAYID_KITCHENDISPLAY, row["PosId"], row["KitchenDisplayId"]));
            Add("FK_KITCHENDISPLAYPOINTOFSALE_POSID_POS",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_KITCHENDISPLAYPOINTOFSALE_POSID_POS, row["PosId"], row["KitchenDisplayId"]));
            Add("FK_KITCHENDISPLAYPREPARATIONTYPE_KITCHENDISPLAYID_KITCHENDISPLAY",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_KITCHENDISPLAYPREPARATIONTYPE_KITCHENDISPLAYID_KITCHENDISPLAY, row["PreparationTypeId"], row["KitchenDisplayId"]));
            Add("FK_KITCHENDISPLAYPREPARATIONTYPE_PREPARATIONTYPEID_PREPARATIONTYPE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_KITCHENDISPLAYPREPARATIONTYPE_PREPARATIONTYPEID_PREPARATIONTYPE, row["PreparationTypeId"], row["KitchenDisplayId"]));
            Add("FK_KITCHENDISPLAYPREPARATIONORDER_KITCHENDISPLAYID_KITCHENDISPLAY",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_KITCHENDISPLAYPREPARATIONORDER_KITCHENDISPLAYID_KITCHENDISPLAY, row["PreparationOrderId"], row["KitchenDisplayId"]));
            Add("FK_KITCHENDISPLAYPREPARATIONORDER_PREPARATIONORDERID_PREPARATIONORDER",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_KITCHENDISPLAYPREPARATIONORDER_PREPARATIONORDERID_PREPARATIONORDER, row["PreparationOrderId"], row["KitchenDisplayId"]));
            // Kitchen printers are described by Name and SystemPrinter instead of an Id, followed
            // by the PosId they belong to.
            Add("FK_KITCHENPRINTER_POSID_POS",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_KITCHENPRINTER_POSID_POS, row["Name"], row["SystemPrinter"], row["PosId"]));
            Add("FK_KITCHENPRINTERPREPARATIONTYPE_KITCHENPRINTERID_KITCHENPRINTER",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_KITCHENPRINTERPREPARATIONTYPE_KITCHENPRINTERID_KITCHENPRINTER, row["PreparationTypeId"], row["KitchenPrinterId"]));
            Add("FK_KITCHENPRINTERPREPARATIONTYPE_PREPARATIONTYPEID_PREPARATIONTYPE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_KITCHENPRINTERPREPARATIONTYPE_PREPARATIONTYPEID_PREPARATIONTYPE, row["PreparationTypeId"], row["KitchenPrinterId"]));
            Add("FK_KITCHENPRINTERSALECENTER_KITCHENPRINTERID_KITCHENPRINTER",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_KITCHENPRINTERSALECENTER_KITCHENPRINTERID_KITCHENPRINTER, row["KitchenPrinterId"], row["SaleCenterId"]));
            Add("FK_KITCHENPRINTERSALECENTER_SALECENTERID_SALECENTER",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_KITCHENPRINTERSALECENTER_SALECENTERID_SALECENTER, row["KitchenPrinterId"], row["SaleCenterId"]));
            Add("FK_MAPPOSGROUPS_MAPID_MAP",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_MAPPOSGROUPS_MAPID_MAP, row["MapId"], row["PosGroupId"]));
            Add("FK_MAPPOSGROUPS_POSGROUPID_POSGROUP",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_MAPPOSGROUPS_POSGROUPID_POSGROUP, row["MapId"], row["PosGroupId"]));
            // Menu group rows are identified by Name together with ProductId. The two entries that
            // reference other tables add the failing reference as a third value.
            Add("FK_MENUGROUP_ITEMSCATEGORYID_CATEGORY",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_MENUGROUP_ITEMSCATEGORYID_CATEGORY, row["Name"], row["ProductId"], row["ItemsCategoryId"]));
            Add("FK_MENUGROUP_PREPARATIONORDERID_PREPARATIONORDER",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_MENUGROUP_PREPARATIONORDERID_PREPARATIONORDER, row["Name"], row["ProductId"], row["PreparationOrderId"]));
            // When the product link itself fails, ProductId is already among the identifying
            // values, so only Name and ProductId are passed.
            Add("FK_MENUGROUP_PRODUCTID_PRODUCT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_MENUGROUP_PREPARATIONORDERID_PREPARATIONORDER, row["Name"], row["ProductId"]));
            Add("FK_NAMEDDISCOUNT_PERMISSIONID_CUSTOMPERMISSION",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_NAMEDDISCOUNT_PERMISSIONID_CUSTOMPERMISSION, row["Id"], row["Name"], row["PermissionId"]));
            Add("FK_NAMEDDISCOUNTPOSGROUPS_NAMEDDISCOUNTID_NAMEDDISCOUNT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_NAMEDDISCOUNTPOSGROUPS_NAMEDDISCOUNTID_NAMEDDISCOUNT, row["NamedDiscountId"], row["PosGroupId"]));
            Add("FK_NAMEDDISCOUNTPOSGROUPS_POSGROUPID_POSGROUP",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_NAMEDDISCOUNTPOSGROUPS_POSGROUPID_POSGROUP, row["NamedDiscountId"], row["PosGroupId"]));
            Add("FK_OFFERPOSGROUPS_OFFERID_OFFER",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_OFFERPOSGROUPS_OFFERID_OFFER, row["OfferId"], row["PosGroupId"]));
            Add("FK_OFFERPOSGROUPS_POSGROUPID_POSGROUP",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_OFFERPOSGROUPS_POSGROUPID_POSGROUP, row["OfferId"], row["PosGroupId"]));
            Add("FK_PACKSTRATEGYSOURCESALEFORMAT_PACKSTRATEGYID_PACKSTRATEGY",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PACKSTRATEGYSOURCESALEFORMAT_PACKSTRATEGYID_PACKSTRATEGY, row["SaleFormatId"], row["PackStrategyId"]));
            Add("FK_PACKSTRATEGYTARGETSALEFORMAT_PACKSTRATEGYID_PACKSTRATEGY",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PACKSTRATEGYTARGETSALEFORMAT_PACKSTRATEGYID_PACKSTRATEGY, row["SaleFormatId"], row["PackStrategyId"]));
            Add("FK_WORKPLACEADDITIONALSERIES_SERIEID_SERIE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACEADDITIONALSERIES_SERIEID_SERIE, row["SerieId"], row["WorkplaceId"]));
            Add("FK_WORKPLACEADDITIONALSERIES_WORKPLACEID_WORKPLACE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACEADDITIONALSERIES_WORKPLACEID_WORKPLACE, row["SerieId"], row["WorkplaceId"]));
            // The permission entries differ in their first column: PermissionId,
            // UserDeletionPermissionId, UserEditionPermissionId or Permission. Each is paired with
            // ProfileId as the second value.
            Add("FK_PROFILECUSTOMPERMISSION_PERMISSIONID_CUSTOMPERMISSION",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PROFILECUSTOMPERMISSION_PERMISSIONID_CUSTOMPERMISSION, row["PermissionId"], row["ProfileId"]));
            Add("FK_USERPROFILE_DELETIONID_CUSTOMPERMISSION",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_USERPROFILE_DELETIONID_CUSTOMPERMISSION, row["UserDeletionPermissionId"], row["ProfileId"]));
            Add("FK_USERPROFILE_USEREDITIONPERMISSIONID_CUSTOMPERMISSION",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_USERPROFILE_USEREDITIONPERMISSION_CUSTOMPERMISSION, row["UserEditionPermissionId"], row["ProfileId"]));
            Add("FK_PROFILECUSTOMPERMISSION_PROFILEID_USERPROFILE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PROFILECUSTOMPERMISSION_PROFILEID_USERPROFILE, row["PermissionId"], row["ProfileId"]));
            Add("FK_PROFILEPERMISSION_PROFILEID_USERPROFILE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PROFILEPERMISSION_PROFILEID_USERPROFILE, row["Permission"], row["ProfileId"]));
            Add("FK_RDLTEMPLATE_PRINTTEMPLATEID_PRINTTEMPLATE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_RDLTEMPLATE_PRINTTEMPLATEID_PRINTTEMPLATE, row["PrintTemplateId"]));
            // The sale center entries use the Id, Name, reference shape. The third value is the
            // price list, guest fee, warehouse or pos group column that each constraint covers.
            Add("FK_SALECENTER_CURRENTPRICELISTID_PRICELIST",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_SALECENTER_CURRENTPRICELISTID_PRICELIST, row["Id"], row["Name"], row["CurrentPriceListId"]));
            Add("FK_SALECENTER_DEFAULTPRICELISTID_PRICELIST",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_SALECENTER_DEFAULTPRICELISTID_PRICELIST, row["Id"], row["Name"], row["DefaultPriceListId"]));
            Add("FK_SALECENTER_GUESTFEEID_SALEFORMAT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_SALECENTER_GUESTFEEID_SALEFORMAT, row["Id"], row["Name"], row["GuestFeeId"]));
            Add("FK_SALECENTER_WAREHOUSEID_WAREHOUSE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_SALECENTER_WAREHOUSEID_WAREHOUSE, row["Id"], row["Name"], row["WarehouseId"]));
            Add("FK_SALECENTERPOSGROUPS_POSGROUPID_POSGROUP",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_SALECENTERPOSGROUPS_POSGROUPID_POSGROUP, row["SaleCenterId"], row["PosGroupId"]));
            Add("FK_SALECENTERPOSGROUPS_SALECENTERID_SALECENTER",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_SALECENTERPOSGROUPS_SALECENTERID_SALECENTER, row["SaleCenterId"], row["PosGroupId"]));
            // A sale format row is described by Id, Name and the ProductId it belongs to.
            Add("FK_SALEFORMAT_PRODUCTID_PRODUCT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_SALEFORMAT_PRODUCTID_PRODUCT, row["Id"], row["Name"], row["ProductId"]));
            Add("FK_SALEFORMATPRICE_PRICELISTID_PRICELIST",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_SALEFORMATPRICE_PRICELISTID_PRICELIST, row["SaleFormatId"], row["PriceListId"]));
            // Sale locations are shown by Name and the SaleCenterId they reference, with no Id.
            Add("FK_SALELOCATION_SALECENTERID_SALECENTER",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_SALELOCATION_SALECENTERID_SALECENTER, row["Name"], row["SaleCenterId"]));
            // StorageOptions rows are identified by the ProductId and WarehouseId pair. The color
            // and size entries further down add a third value to it.
            Add("FK_STORAGEOPTIONS_PRODUCTID_PRODUCT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_STORAGEOPTIONS_PRODUCTID_PRODUCT, row["ProductId"], row["WarehouseId"]));
            Add("FK_STORAGEOPTIONS_WAREHOUSEID_WAREHOUSE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_STORAGEOPTIONS_WAREHOUSEID_WAREHOUSE, row["ProductId"], row["WarehouseId"]));
            Add("FK_SUPPLIERPOSGROUPS_POSGROUPID_POSGROUP",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_SUPPLIERPOSGROUPS_POSGROUPID_POSGROUP, row["SupplierId"], row["PosGroupId"]));
            Add("FK_SUPPLIERPOSGROUPS_SUPPLIERID_SUPPLIER",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_SUPPLIERPOSGROUPS_SUPPLIERID_SUPPLIER, row["SupplierId"], row["PosGroupId"]));
            // Closeouts are identified by their Number, paired with the user or workplace
            // reference that the constraint covers.
            Add("FK_SYSTEMCLOSEOUT_OPENERUSERID_USER",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_SYSTEMCLOSEOUT_OPENERUSERID_USER, row["Number"], row["OpenerUserId"]));
            Add("FK_SYSTEMCLOSEOUT_CLOSERUSERID_USER",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_SYSTEMCLOSEOUT_CLOSERUSERID_USER, row["Number"], row["CloserUserId"]));
            Add("FK_SYSTEMCLOSEOUT_WORKPLACEID_WORKPLACE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_SYSTEMCLOSEOUT_WORKPLACEID_WORKPLACE, row["Number"], row["WorkplaceId"]));
            Add("FK_USER_PROFILEID_USERPROFILE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_USER_PROFILEID_USERPROFILE, row["Id"], row["Name"], row["ProfileId"]));
            // The element's Text is passed first and its Id second.
            Add("FK_TEXTELEMENT_ID_ESCPOSTEMPLATEELEMENT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_TEXTELEMENT_ID_ESCPOSTEMPLATEELEMENT, row["Text"], row["Id"]));
            Add("FK_USERPOSGROUPS_POSGROUPID_POSGROUP",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_USERPOSGROUPS_POSGROUPID_POSGROUP, row["UserId"], row["PosGroupId"]));
            Add("FK_USERPOSGROUPS_USERID_USER",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_USERPOSGROUPS_USERID_USER, row["UserId"], row["PosGroupId"]));
            // Fingerprints are identified by Position and the owning UserId.
            Add("FK_FINGERPRINT_USERID_USER",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_FINGERPRINT_USERID_USER, row["Position"], row["UserId"]));
            Add("FK_WAREHOUSEPOSGROUPS_POSGROUPID_POSGROUP",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WAREHOUSEPOSGROUPS_POSGROUPID_POSGROUP, row["WarehouseId"], row["PosGroupId"]));
            Add("FK_WAREHOUSEPOSGROUPS_WAREHOUSEID_WAREHOUSE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WAREHOUSEPOSGROUPS_WAREHOUSEID_WAREHOUSE, row["WarehouseId"], row["PosGroupId"]));
            // The Workplace entries that follow share the Id, Name, reference shape. The basic,
            // web and training variants of each series column have separate constraints, and each
            // entry reads its own variant's column, such as WebBasicInvoiceSerieId further down.
            Add("FK_WORKPLACE_KITCHENPRINTTEMPLATEID_KITCHENPRINTTEMPLATE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACE_KITCHENPRINTTEMPLATEID_KITCHENPRINTTEMPLATE, row["Id"], row["Name"], row["KitchenPrintTemplateId"]));
            Add("FK_WORKPLACE_BASICINVOICESERIEID_SERIE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACE_BASICINVOICESERIEID_SERIE, row["Id"], row["Name"], row["BasicInvoiceSerieId"]));
            Add("FK_WORKPLACE_BASICREFUNDSERIEID_SERIE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACE_BASICREFUNDSERIEID_SERIE, row["Id"], row["Name"], row["BasicRefundSerieId"]));
            Add("FK_WORKPLACE_DELIVERYNOTESERIEID_SERIE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACE_DELIVERYNOTESERIEID_SERIE, row["Id"], row["Name"], row["DeliveryNoteSerieId"]));
            Add("FK_WORKPLACE_SALESORDERSERIEID_SERIE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACE_SALESORDERSERIEID_SERIE, row["Id"], row["Name"], row["SalesOrderSerieId"]));
            Add("FK_WORKPLACE_STANDARDINVOICESERIEID_SERIE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACE_STANDARDINVOICESERIEID_SERIE, row["Id"], row["Name"], row["StandardInvoiceSerieId"]));
            Add("FK_WORKPLACE_STANDARDREFUNDSERIEID_SERIE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACE_STANDARDREFUNDSERIEID_SERIE, row["Id"], row["Name"], row["StandardRefundSerieId"]));
            Add("FK_WORKPLACE_WEBBASICINVOICESERIEID_SERIE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACE_BASICINVOICESERIEID_SERIE, row["Id"], row["Name"], row["WebBasicInvoiceSerieId"]));
            Add("FK_WORKPLACE_WEBBASICREFUNDSERIEID_SERIE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACE_BASICREFUNDSERIEID_SERIE, row["Id"], row["Name"], row["WebBasicRefundSerieId"]));
            Add("FK_WORKPLACE_WEBDELIVERYNOTESERIEID_SERIE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACE_DELIVERYNOTESERIEID_SERIE, row["Id"], row["Name"], row["WebDeliveryNoteSerieId"]));
            Add("FK_WORKPLACE_WEBSALESORDERSERIEID_SERIE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACE_WEBSALESORDERSERIEID_SERIE, row["Id"], row["Name"], row["WebSalesOrderSerieId"]));
            Add("FK_WORKPLACE_WEBSTANDARDINVOICESERIEID_SERIE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACE_STANDARDINVOICESERIEID_SERIE, row["Id"], row["Name"], row["WebStandardInvoiceSerieId"]));
            Add("FK_WORKPLACE_WEBSTANDARDREFUNDSERIEID_SERIE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACE_STANDARDREFUNDSERIEID_SERIE, row["Id"], row["Name"], row["WebStandardRefundSerieId"]));
            Add("FK_WORKPLACE_EMAILACCOUNTID_EMAILACCOUNT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACE_EMAILACCOUNTID_EMAILACCOUNT, row["Id"], row["Name"], row["EmailAccountId"]));
            // The tip and service charge entries pass the Workplace row's Id and Name, with a VAT
            // reference column as the third value.
            Add("FK_WORKPLACE_FIXEDTIPVATID_VAT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACE_FIXEDTIPVATID_VAT, row["Id"], row["Name"], row["TipVatId"]));
            Add("FK_WORKPLACE_SERVICECHARGEVATID_VAT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACE_SERVICECHARGEVATID_VAT, row["Id"], row["Name"], row["ServiceChargeVatId"]));
            Add("FK_WORKPLACE_TRAININGBASICINVOICESERIEID_SERIE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACE_TRAININGBASICINVOICESERIEID_SERIE, row["Id"], row["Name"], row["TrainingBasicInvoiceSerieId"]));
            Add("FK_WORKPLACE_TRAININGBASICREFUNDSERIEID_SERIE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACE_TRAININGBASICREFUNDSERIEID_SERIE, row["Id"], row["Name"], row["TrainingBasicRefundSerieId"]));
            Add("FK_WORKPLACE_TRAININGDELIVERYNOTESERIEID_SERIE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACE_TRAININGDELIVERYNOTESERIEID_SERIE, row["Id"], row["Name"], row["TrainingDeliveryNoteSerieId"]));
            Add("FK_WORKPLACE_TRAININGSALESORDERSERIEID_SERIE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACE_TRAININGSALESORDERSERIEID_SERIE, row["Id"], row["Name"], row["TrainingSalesOrderSerieId"]));
            Add("FK_WORKPLACE_TRAININGSTANDARDINVOICESERIEID_SERIE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACE_TRAININGSTANDARDINVOICESERIEID_SERIE, row["Id"], row["Name"], row["TrainingStandardInvoiceSerieId"]));
            // Coupon settings rows are shown by Id plus the one reference that failed. No Name
            // column is read.
            Add("FK_COUPONSETTINGS_CONSUMEDBYSALEFORMATID_SALEFORMAT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_COUPONSETTINGS_CONSUMEDBYSALEFORMATID_SALEFORMAT, row["Id"], row["ConsumedBySaleFormatId"]));
            Add("FK_COUPONSETTINGS_CREATEDBYSALEFORMATID_SALEFORMAT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_COUPONSETTINGS_CREATEDBYSALEFORMATID_SALEFORMAT, row["Id"], row["CreatedBySaleFormatId"]));
            Add("FK_COUPONSETTINGSPOSGROUPS_COUPONSETTINGSID_COUPONSETTINGS",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_COUPONSETTINGSPOSGROUPS_COUPONSETTINGSID_COUPONSETTINGS, row["CouponSettingsId"], row["PosGroupId"]));
            Add("FK_COUPONSETTINGSPOSGROUPS_POSGROUPID_POSGROUP",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_COUPONSETTINGSPOSGROUPS_POSGROUPID_POSGROUP, row["CouponSettingsId"], row["PosGroupId"]));
            Add("FK_COUPONSETTINGS_PRINTTEMPLATEID_COUPONPRINTTEMPLATE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_COUPONSETTINGS_PRINTTEMPLATEID_COUPONPRINTTEMPLATE, row["Id"], row["PrintTemplateId"]));
            // Coupon template elements mirror the header and footer elements: their index inside
            // the coupon template, followed by the template id.
            Add("FK_ESCPOSTEMPLATEELEMENT_COUPONPRINTTEMPLATEID_COUPONPRINTTEMPLATE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_ESCPOSTEMPLATEELEMENT_COUPONPRINTTEMPLATEID_COUPONPRINTTEMPLATE, row["CouponPrintTemplateIndex"], row["CouponPrintTemplateId"]));
            // Point-of-sale entries read Id, Name and the reference column. The print template
            // entries differ only in which template column they pass.
            Add("FK_POS_ACTIONDISPLAYPROFILEID_DISPLAYPROFILE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_POS_ACTIONDISPLAYPROFILEID_DISPLAYPROFILE, row["Id"], row["Name"], row["ActionDisplayProfileId"]));
            Add("FK_POS_BASICINVOICEPRINTTEMPLATEID_PRINTTEMPLATE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_POS_BASICINVOICEPRINTTEMPLATEID_PRINTTEMPLATE, row["Id"], row["Name"], row["BasicInvoicePrintTemplateId"]));
            Add("FK_POS_DELIVERYNOTEPRINTTEMPLATEID_PRINTTEMPLATE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_POS_DELIVERYNOTEPRINTTEMPLATEID_PRINTTEMPLATE, row["Id"], row["Name"], row["DeliveryNotePrintTemplateId"]));
            Add("FK_POS_GROUPID_POSGROUP",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_POS_GROUPID_POSGROUP, row["Id"], row["Name"], row["GroupId"]));
            Add("FK_POS_OPENERUSERID_USER",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_POS_OPENERUSERID_USER, row["Id"], row["Name"], row["OpenerUserId"]));
            Add("FK_POS_STANDARDINVOICEPRINTTEMPLATEID_PRINTTEMPLATE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_POS_STANDARDINVOICEPRINTTEMPLATEID_PRINTTEMPLATE, row["Id"], row["Name"], row["StandardInvoicePrintTemplateId"]));
            Add("FK_POS_TICKETPRINTTEMPLATEID_PRINTTEMPLATE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_POS_TICKETPRINTTEMPLATEID_PRINTTEMPLATE, row["Id"], row["Name"], row["TicketPrintTemplateId"]));
            Add("FK_POS_WAREHOUSEID_WAREHOUSE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_POS_WAREHOUSEID_WAREHOUSE, row["Id"], row["Name"], row["WarehouseId"]));
            // A POS group is described by its Id, its Name and its WorkplaceId.
            Add("FK_POSGROUP_WORKPLACEID_WORKPLACE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_POSGROUP_WORKPLACEID_WORKPLACE, row["Id"], row["Name"], row["WorkplaceId"]));
            // The link is shown as ProductGroupId and then PredefinedNoteId.
            Add("FK_PREDEFINEDNOTESGROUP_PREDEFINEDNOTEID_PREDEFINEDNOTE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PREDEFINEDNOTESGROUP_PREDEFINEDNOTEID_PREDEFINEDNOTE, row["ProductGroupId"], row["PredefinedNoteId"]));
            Add("FK_PRICELISTPOSGROUPS_POSGROUPID_POSGROUP",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRICELISTPOSGROUPS_POSGROUPID_POSGROUP, row["PriceListId"], row["PosGroupId"]));
            // This entry lists PosGroupId before PriceListId, the reverse of the previous one, so
            // the referenced key comes last. The resource string for each side must match its own
            // order.
            Add("FK_PRICELISTPOSGROUPS_PRICELISTID_PRICELIST",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRICELISTPOSGROUPS_PRICELISTID_PRICELIST, row["PosGroupId"], row["PriceListId"]));
            // Schedules pass their own Id and the one reference that failed, either the price list
            // or the sale center.
            Add("FK_PRICELISTSCHEDULE_PRICELISTID_PRICELIST",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRICELISTSCHEDULE_PRICELISTID_PRICELIST, row["Id"], row["PriceListId"]));
            Add("FK_PRICELISTSCHEDULE_SALECENTERID_SALECENTER",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRICELISTSCHEDULE_SALECENTERID_SALECENTER, row["Id"], row["SaleCenterId"]));
            // The Product entries keep the Id, Name, reference shape for the family, preparation
            // order, VAT and unit columns.
            Add("FK_PRODUCT_FAMILYID_FAMILY",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRODUCT_FAMILYID_FAMILY, row["Id"], row["Name"], row["FamilyId"]));
            Add("FK_PRODUCT_PREPARATIONORDERID_PREPARATIONORDER",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRODUCT_PREPARATIONORDERID_PREPARATIONORDER, row["Id"], row["Name"], row["PreparationOrderId"]));
            Add("FK_PRODUCT_PURCHASEVATID_VAT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRODUCT_PURCHASEVATID_VAT, row["Id"], row["Name"], row["PurchaseVatId"]));
            Add("FK_PRODUCT_VATID_VAT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRODUCT_VATID_VAT, row["Id"], row["Name"], row["VatId"]));
            Add("FK_PRODUCT_PURCHASEUNITID_UNITOFMEASUREMENT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRODUCT_PURCHASEUNITID_UNITOFMEASUREMENT, row["Id"], row["Name"], row["PurchaseUnitId"]));
            Add("FK_PRODUCT_STOCKUNITID_UNITOFMEASUREMENT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRODUCT_STOCKUNITID_UNITOFMEASUREMENT, row["Id"], row["Name"], row["StockUnitId"]));
            Add("FK_PRODUCT_PRODUCTIONUNITID_UNITOFMEASUREMENT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRODUCT_PRODUCTIONUNITID_UNITOFMEASUREMENT, row["Id"], row["Name"], row["ProductionUnitId"]));
            // Barcodes are located by BarcodeIndex within the product instead of by an Id.
            Add("FK_PRODUCTBARCODE_PRODUCTID_PRODUCT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRODUCTBARCODE_PRODUCTID_PRODUCT, row["BarcodeIndex"], row["ProductId"]));
            // In the product link tables that follow, each pair swaps its two columns so that the
            // referenced key comes last. Here CategoryId is last because the category is the
            // referenced side; in the next entry ProductId is last.
            Add("FK_PRODUCTCATEGORY_CATEGORYID_CATEGORY",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRODUCTCATEGORY_CATEGORYID_CATEGORY, row["ProductId"], row["CategoryId"]));
            Add("FK_PRODUCTCATEGORY_PRODUCTID_PRODUCT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRODUCTCATEGORY_PRODUCTID_PRODUCT, row["CategoryId"], row["ProductId"]));
            Add("FK_PRODUCTALLERGEN_ALLERGENID_ALLERGEN",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRODUCTALLERGEN_ALLERGENID_ALLERGEN, row["ProductId"], row["AllergenId"]));
            Add("FK_PRODUCTALLERGEN_PRODUCTID_PRODUCT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRODUCTALLERGEN_PRODUCTID_PRODUCT, row["AllergenId"], row["ProductId"]));
            Add("FK_PRODUCTTAGS_PRODUCTTAGID_PRODUCTTAG",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRODUCTTAGS_PRODUCTTAGID_PRODUCTTAG, row["ProductId"], row["ProductTagId"]));
            Add("FK_PRODUCTTAGS_PRODUCTID_PRODUCT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRODUCTTAGS_PRODUCTID_PRODUCT, row["ProductTagId"], row["ProductId"]));
            Add("FK_PRODUCTREGULARSUPPLIER_PRODUCTID_PRODUCT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRODUCTREGULARSUPPLIER_PRODUCTID_PRODUCT, row["SupplierId"], row["ProductId"]));
            Add("FK_PRODUCTREGULARSUPPLIER_SUPPLIERID_SUPPLIER",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRODUCTREGULARSUPPLIER_SUPPLIERID_SUPPLIER, row["ProductId"], row["SupplierId"]));
            // Category tags are shown by the Tag text and the CategoryId.
            Add("FK_CATEGORYTAGS_CATEGORYID_CATEGORY",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_CATEGORYTAGS_CATEGORYID_CATEGORY, row["Tag"], row["CategoryId"]));
            Add("FK_UNITOFMEASUREMENT_SYSTEMOFMEASUREMENTID_SYSTEMOFMEASUREMENT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_UNITOFMEASUREMENT_SYSTEMOFMEASUREMENTID_SYSTEMOFMEASUREMENT, row["Id"], row["Name"], row["SystemOfMeasurementId"]));
            // This training refund series entry sits apart from the other training series entries.
            // Its position only matters where one pattern contains another.
            Add("FK_WORKPLACE_TRAININGSTANDARDREFUNDSERIEID_SERIE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACE_TRAININGSTANDARDREFUNDSERIEID_SERIE, row["Id"], row["Name"], row["TrainingStandardRefundSerieId"]));
            // Workplace values are keyed by Key within a workplace.
            Add("FK_WORKPLACEVALUE_WORKPLACEID_WORKPLACE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACEVALUE_WORKPLACEID_WORKPLACE, row["Key"], row["WorkplaceId"]));
            // Custom action buttons use Text as their display column in place of Name.
            Add("FK_CUSTOMACTIONBUTTON_PERMISSIONID_CUSTOMPERMISSION",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_CUSTOMACTIONBUTTON_PERMISSIONID_CUSTOMPERMISSION, row["Id"], row["Text"], row["PermissionId"]));
            // The Warehouse entries follow the Id, Name, reference shape for the series and e-mail
            // account columns.
            Add("FK_WAREHOUSE_PURCHASEORDERSERIEID_SERIE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WAREHOUSE_PURCHASEORDERSERIEID_SERIE, row["Id"], row["Name"], row["PurchaseOrderSerieId"]));
            Add("FK_WAREHOUSE_INCOMINGDELIVERYNOTESERIEID_SERIE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WAREHOUSE_INCOMINGDELIVERYNOTESERIEID_SERIE, row["Id"], row["Name"], row["IncomingDeliveryNoteSerieId"]));
            Add("FK_WAREHOUSE_PURCHASEINVOICESERIEID_SERIE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WAREHOUSE_PURCHASEINVOICESERIEID_SERIE, row["Id"], row["Name"], row["PurchaseInvoiceSerieId"]));
            Add("FK_WAREHOUSE_EMAILACCOUNTID_EMAILACCOUNT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WAREHOUSE_EMAILACCOUNTID_EMAILACCOUNT, row["Id"], row["Name"], row["EmailAccountId"]));
            // From here on some constraint names are in mixed case. The pattern text only selects
            // the entry. The resource key passed to Localize.Text is chosen separately and need
            // not share the pattern's casing.
            Add("FK_WorkplaceEmailSettings_WorkplaceId_Workplace",
                (ex, row) => Localize.Text(Res.Msg.MSF_FK_WORKPLACEEMAILSETTINGS_WORKPLACEID_WORKPLACE, row["Id"], row["WorkplaceId"]));
            Add("FK_Pos_CashControlSettingsFileId_SettingsFile",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_POS_CASHCONTROLSETTINGSFILEID_SETTINGSFILE, row["Id"], row["Name"], row["CashControlSettingsFileId"]));
            Add("FK_Pos_CardProcessorSettingsFileId_SettingsFile",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_POS_CARDPROCESSORSETTINGSFILEID_SETTINGSFILE, row["Id"], row["Name"], row["CardProcessorSettingsFileId"]));
            Add("FK_Workplace_TablePaymentSettingsFileId_SettingsFile",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACE_TABLEPAYMENTSETTINGSFILEID_SETTINGSFILE, row["Id"], row["Name"], row["TablePaymentSettingsFileId"]));
            Add("FK_AdditionalKitchenPrinterPreparationType_KitchenPrinterId_KitchenPrinter",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_ADDITIONALKITCHENPRINTERPREPARATIONTYPE_KITCHENPRINTERID_KITCHENPRINTER, row["PreparationTypeId"], row["KitchenPrinterId"]));
            Add("FK_AdditionalKitchenPrinterPreparationType_PreparationTypeId_PreparationType",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_ADDITIONALKITCHENPRINTERPREPARATIONTYPE_PREPARATIONTYPEID_PREPARATIONTYPE, row["PreparationTypeId"], row["KitchenPrinterId"]));
            // Delivery addresses are shown by Street and the CustomerId they belong to.
            Add("FK_CustomerDeliveryAddress_CustomerId_Customer",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_CUSTOMERDELIVERYADDRESS_CUSTOMERID_CUSTOMER, row["Street"], row["CustomerId"]));
            // The customer side puts PosGroupId first and the pos group side puts CustomerId
            // first, which again leaves the referenced key last.
            Add("FK_CUSTOMERPOSGROUPS_CUSTOMERID_CUSTOMER",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_CUSTOMERPOSGROUPS_CUSTOMERID_CUSTOMER, row["PosGroupId"], row["CustomerId"]));
            Add("FK_CUSTOMERPOSGROUPS_POSGROUPID_POSGROUP",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_CUSTOMERPOSGROUPS_POSGROUPID_POSGROUP, row["CustomerId"], row["PosGroupId"]));
            Add("FK_DELIVERYPERSONBALANCE_WORKPLACEID_WORKPLACE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_DELIVERYPERSONBALANCE_WORKPLACEID_WORKPLACE, row["UserId"], row["WorkplaceId"]));
            // Only UserId is passed here, while the workplace entry above also passes WorkplaceId.
            Add("FK_DELIVERYPERSONBALANCE_USERID_USER",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_DELIVERYPERSONBALANCE_USERID_USER, row["UserId"]));
            // TicketBAI epigraph rows are shown by their Epigraph value and the category or
            // workplace reference.
            Add("FK_TicketBAIAdditionalEpigraph_CategoryId_Category",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_TICKETBAI_ADDITIONAL_EPIGRAPH_CATEGORY, row["Epigraph"], row["CategoryId"]));
            Add("FK_TicketBAIAdditionalEpigraph_WorkplaceId_Workplace",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_TICKETBAI_ADDITIONAL_EPIGRAPH_WORKPLACE, row["Epigraph"], row["WorkplaceId"]));
            // ParentCustomerId refers back to the customer table. The row's Id and FiscalName come
            // first.
            Add("FK_CUSTOMER_PARENTCUSTOMERID_CUSTOMER",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_CUSTOMER_PARENTCUSTOMERID_CUSTOMER, row["Id"], row["FiscalName"], row["ParentCustomerId"]));
            // StockProductId refers back to the product table in the same way, after the row's Id
            // and Name.
            Add("FK_PRODUCT_STOCKPRODUCTID_PRODUCT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRODUCT_STOCKPRODUCTID_PRODUCT, row["Id"], row["Name"], row["StockProductId"]));
            // The three values are the DigitalMenuId, the WorkplaceId and the group settings id,
            // which together describe the row in the message.
            Add("FK_DIGITALMENUBYWORKPLACESETTINGS_SMARTMENUWORKPLACEGROUPSETTINGSID_SMARTMENUWORKPLACEGROUPSETTINGS",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_DIGITALMENUBYWORKPLACESETTINGS_SMARTMENUWORKPLACEGROUPSETTINGSID_SMARTMENUWORKPLACEGROUPSETTINGS,
                    row["DigitalMenuId"], row["WorkplaceId"], row["SmartMenuWorkplaceGroupSettingsId"]));
            // Both category and sale center link entries pass CategoryId and then SaleCenterId.
            Add("FK_CATEGORYSALECENTERS_CATEGORYID_CATEGORY",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_CATEGORYSALECENTERS_CATEGORYID_CATEGORY, row["CategoryId"], row["SaleCenterId"]));
            Add("FK_CATEGORYSALECENTERS_SALECENTERID_SALECENTER",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_CATEGORYSALECENTERS_SALECENTERID_SALECENTER, row["CategoryId"], row["SaleCenterId"]));
            // The entry for the product side passes only ProductId. The next entry also passes
            // IngredientId.
            Add("FK_PRODUCTRECIPE_PRODUCTID_PRODUCT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRODUCTRECIPE_PRODUCTID_PRODUCT, row["ProductId"]));
            Add("FK_PRODUCTRECIPE_RECIPEITEMID_PRODUCT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRODUCTRECIPE_RECIPEITEMID_PRODUCT, row["ProductId"], row["IngredientId"]));
            // Scale sections are shown by Section. Each of the two entries puts the referenced key
            // last, so FamilyId and ScaleCounterId swap places between them.
            Add("FK_SCALESECTION_FAMILYID_FAMILY",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_SCALESECTION_FAMILYID_FAMILY, row["Section"], row["ScaleCounterId"], row["FamilyId"]));
            Add("FK_SCALESECTION_SCALECOUNTERID_SCALECOUNTER",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_SCALESECTION_FAMILYID_FAMILY, row["Section"], row["FamilyId"], row["ScaleCounterId"]));
            // Both scale key entries pass SaleFormatId and then ScaleCounterId.
            Add("FK_SCALEKEY_SALEFORMATID_SALEFORMAT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_SCALEKEY_SALEFORMATID_SALEFORMAT, row["SaleFormatId"], row["ScaleCounterId"]));
            Add("FK_SCALEKEY_SCALECOUNTERID_SCALECOUNTER",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_SCALEKEY_SCALECOUNTERID_SCALECOUNTER, row["SaleFormatId"], row["ScaleCounterId"]));
            // Scale counters are shown by Name, with the price list, workplace or category
            // reference as the second value.
            Add("FK_SCALECOUNTER_PRICELISTID_PRICELIST",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_SCALECOUNTER_PRICELISTID_PRICELIST, row["Name"], row["PriceListId"]));
            Add("FK_SCALECOUNTER_WORKPLACEID_WORKPLACE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_SCALECOUNTER_WORKPLACEID_WORKPLACE, row["Name"], row["WorkplaceId"]));
            Add("FK_SCALECOUNTER_CATEGORYID_CATEGORY",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_SCALECOUNTER_CATEGORYID_CATEGORY, row["Name"], row["CategoryId"]));
            // The color and size links on products pass ColorId or SizeId before ProductId in both
            // entries of each pair.
            Add("FK_PRODUCTCOLOR_COLORID_COLOR",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRODUCTCOLOR_COLORID_COLOR, row["ColorId"], row["ProductId"]));
            Add("FK_PRODUCTCOLOR_PRODUCTID_PRODUCT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRODUCTCOLOR_PRODUCTID_PRODUCT, row["ColorId"], row["ProductId"]));
            Add("FK_PRODUCTSIZE_SIZEID_SIZE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRODUCTSIZE_SIZEID_SIZE, row["SizeId"], row["ProductId"]));
            Add("FK_PRODUCTSIZE_PRODUCTID_PRODUCT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRODUCTSIZE_PRODUCTID_PRODUCT, row["SizeId"], row["ProductId"]));
            // The barcode color and size entries use the barcode Value and ProductId, then the
            // color or size reference.
            Add("FK_PRODUCTBARCODE_COLORID_COLOR",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRODUCTBARCODE_COLORID_COLOR, row["Value"], row["ProductId"], row["ColorId"]));
            Add("FK_PRODUCTBARCODE_SIZEID_SIZE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRODUCTBARCODE_SIZEID_SIZE, row["Value"], row["ProductId"], row["SizeId"]));
            // Storage options add the color or size reference to the ProductId and WarehouseId
            // pair.
            Add("FK_STORAGEOPTIONS_COLORID_COLOR",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_STORAGEOPTIONS_COLORID_COLOR, row["ProductId"], row["WarehouseId"], row["ColorId"]));
            Add("FK_STORAGEOPTIONS_SIZEID_SIZE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_STORAGEOPTIONS_SIZEID_SIZE, row["ProductId"], row["WarehouseId"], row["SizeId"]));
            // MasterId refers back to the POS table. The message shows the row's Id and its
            // MasterId.
            Add("FK_POS_MASTERID_POS",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_POS_MASTERID_POS, row["Id"], row["MasterId"]));
            // The Status column is stored as an integer and shown through the enum description. A
            // DBNull or non-numeric value makes Convert.ToInt32 throw. Create then logs the error
            // and uses the generic message.
            Add("FK_KITCHENDISPLAYMAINLINESTATUS_KITCHENDISPLAYID_KITCHENDISPLAY",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_KITCHENDISPLAYMAINLINESTATUS_KITCHENDISPLAYID_KITCHENDISPLAY,
                    ((Common.Ordering.TicketLineStatus)Convert.ToInt32(row["Status"])).GetDescription(), row["KitchenDisplayId"]));
            // This entry uses the same Status conversion as the main line status entry above. The
            // cast to TicketLineStatus accepts any integer, whether or not it names a member; what
            // GetDescription returns for such a value depends on that extension.
            Add("FK_KITCHENDISPLAYSECONDARYLINESTATUS_KITCHENDISPLAYID_KITCHENDISPLAY",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_KITCHENDISPLAYSECONDARYLINESTATUS_KITCHENDISPLAYID_KITCHENDISPLAY,
                    ((Common.Ordering.TicketLineStatus)Convert.ToInt32(row["Status"])).GetDescription(), row["KitchenDisplayId"]));
            Add("FK_KITCHENDISPLAYCOUNTERFILTERSTATUS_KITCHENDISPLAYID_KITCHENDISPLAY",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_KITCHENDISPLAYCOUNTERFILTERSTATUS_KITCHENDISPLAYID_KITCHENDISPLAY,
                    ((Common.Ordering.TicketLineStatus)Convert.ToInt32(row["Status"])).GetDescription(), row["KitchenDisplayId"]));
            // Unlike most pairs, the two sale center entries swap their columns so that the
            // referenced key comes last.
            Add("FK_KITCHENDISPLAYSALECENTER_KITCHENDISPLAYID_KITCHENDISPLAY",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_KITCHENDISPLAYSALECENTER_KITCHENDISPLAYID_KITCHENDISPLAY, row["SaleCenterId"], row["KitchenDisplayId"]));
            Add("FK_KITCHENDISPLAYSALECENTER_SALECENTERID_SALECENTER",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_KITCHENDISPLAYSALECENTER_SALECENTERID_SALECENTER, row["KitchenDisplayId"], row["SaleCenterId"]));
            // Only the TemplateId is shown for the template side.
            Add("FK_WORKPLACEADDITIONALPRINTTEMPLATES_TEMPLATEID_PRINTTEMPLATE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACEADDITIONALPRINTTEMPLATES_TEMPLATEID_PRINTTEMPLATE, row["TemplateId"]));
            // No row value is read, so this entry cannot fail on a missing column, and the message
            // comes from the resource key alone.
            Add("FK_WORKPLACEADDITIONALPRINTTEMPLATES_WORKPLACEID_WORKPLACE",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACEADDITIONALPRINTTEMPLATES_WORKPLACEID_WORKPLACE));
            // The recipe unit entry passes the product Id and RecipeUnitId, without Name.
            Add("FK_PRODUCT_RECIPEUNITID_UNITOFMEASUREMENT",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_PRODUCT_RECIPEUNITID_UNITOFMEASUREMENT, row["Id"], row["RecipeUnitId"]));
            // Here the referenced SifSettingsId comes before the workplace Id.
            Add("FK_WORKPLACE_SIFSETTINGSID_SIFSETTINGS",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WORKPLACE_SIFSETTINGSID_SIFSETTINGS, row["SifSettingsId"], row["Id"]));
            // Smart menu order settings pass their Id and the PriceListId they reference.
            Add("FK_SMARTMENUORDERSETTINGS_PRICELISTID_PRICELIST",
                (ex, row) => Localize.Text(Res.Msg.MSG_SMARTMENUORDERSETTINGS_PRICELISTID_PRICELIST, row["Id"], row["PriceListId"]));
            // Category schedules pass the schedule's Id and the CategoryId.
            Add("FK_CategorySchedules_CategoryId_Category",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_CATEGORY_SCHEDULE_CATEGORYID_CATEGORY, row["Id"], row["CategoryId"]));
            // Kitchen printers are shown by Id and KitchenPrintTemplateId here, unlike the
            // Name-based kitchen printer entry further up.
            Add("FK_KitchenPrinter_KitchenPrintTemplateId_KitchenPrintTemplate",
                (ex, row) => Localize.Text(Res.Msg.MSG_KITCHENPRINTER_KITCHENPRINTTEMPLATEID_KITCHENPRINTTEMPLATE, row["Id"], row["KitchenPrintTemplateId"]));
            // The two account link entries each pass only the key of their own side.
            Add("FK_WorkplaceMyAgoraAccount_WorkplaceId_Workplace",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WorkplaceMyAgoraAccount_WorkplaceId_Workplace, row["WorkplaceId"]));
            Add("FK_WorkplaceMyAgoraAccount_MyAgoraAccountId_MyAgoraAccount",
                (ex, row) => Localize.Text(Res.Msg.MSG_FK_WorkplaceMyAgoraAccount_MyAgoraAccountId_MyAgoraAccount, row["MyAgoraAccountId"]));

            // The empty pattern is contained in every string, so this entry matches any error. It
            // must stay last: any formatter added after it is never reached. It also keeps First
            // in Create from throwing for unknown errors.
            Add("", GetDefaultFormattedMessage);
        }

        /// <summary>
        /// Generic message used for unknown constraints and as the fallback when a specific
        /// formatter fails. It lists every column of the row, for example "Error al procesar
        /// Product: &lt;message&gt;" followed by "Valores: Id = 5; Name = Tea; " with a trailing
        /// separator. DBNull values print as empty text. The text is built here rather than taken
        /// from Localize.
        /// </summary>
        private string GetDefaultFormattedMessage(Exception ex, DataRow row)
        {
            // The first line names the table and only the outer exception's Message. Create
            // searches the whole chain, but this text shows only the top-level message.
            var stb = new StringBuilder()
                .AppendFormat("Error al procesar {0}: {1}", row.Table.TableName, ex.Message)
                .AppendLine()
                .Append("Valores: ");
            // The order of the values follows the column order of the row's table.
            foreach (DataColumn c in row.Table.Columns)
            {
                // row[c] reads the current version of each value. A row in the Deleted state has
                // no current version, so the indexer throws for it, and that exception leaves
                // Create from its catch branch.
                stb.AppendFormat("{0} = {1}; ", c.ColumnName, row[c]);
            }
            // The result has a line break after the table line and ends with the separator of the
            // last column. A table with no columns leaves just the "Valores: " prefix after that
            // line break.
            return stb.ToString();
        }

        /// <summary>
        /// The list must exist before Configure runs, because Add appends to it.
        /// </summary>
        public SyncExceptionFactory(ILog log)
        {
            // The logger is kept only for the fallback path in Create.
            this.log = log;
            this.formatters = new List<SyncExceptionFormatter>();
            // The whole registration runs before the object is returned, so Create and
            // GetRegisteredPatterns always see the complete list, including the catch-all.
            Configure();
        }

        /// <summary>
        /// Always returns a SyncException with SyncErrorCode.ClientImportError and the original
        /// exception as its inner exception. Only the message varies with the matched constraint.
        /// </summary>
        public SyncException Create(Exception ex, DataRow row)
        {
            // The try covers reading the messages, the search and the formatting, so an error in
            // any of them reaches the same fallback. Example: an outer message "Sync failed"
            // wrapping one that mentions FK_PRODUCT_VATID_VAT lower-cases to text containing
            // fk_product_vatid_vat. The search reaches the product VAT entry before the catch-all
            // and formats the row's Id, Name and VatId.
            try
            {
                // Lower-cases the joined messages and each pattern so that matching ignores case.
                // Because the search covers the whole chain, a constraint name that only appears
                // in an inner exception still matches.
                var allMessages = GetAllNestedMessages(ex).ToLower();
                // First would throw InvalidOperationException when nothing matches. That cannot
                // happen while the empty pattern stays registered.
                var key = formatters.First(x => allMessages.Contains(x.Pattern.ToLower()));
                // A formatter may throw, for example on a missing column or an unconvertible
                // Status. The catch below turns that into the generic message.
                var message = key.Format(ex, row);
                // The original ex is kept as the inner exception rather than the joined text, so
                // callers can still inspect the database error itself.
                return new SyncException(SyncErrorCode.ClientImportError, message, ex);
            }
            catch (Exception ex2)
            {
                //fallback de seguridad
                log.Error("Imposible formatear mensaje de error", ex2);
                // Failures while formatting are logged and not rethrown. If building the generic
                // message itself throws here, that exception is not caught and reaches the caller.
                return new SyncException(SyncErrorCode.ClientImportError, GetDefaultFormattedMessage(ex, row), ex);
            }
        }

        /// <summary>
        /// Joins the Message of the exception and of every InnerException, outermost first, one per
        /// line. Patterns contain no line breaks, so a match always lies within a single message. A
        /// null exception gives an empty string, which only the empty pattern matches.
        /// </summary>
        private string GetAllNestedMessages(Exception ex)
        {
            // Example: an exception with message A wrapping one with message B gives A, a line
            // break, B and a final line break.
            var stb = new StringBuilder();
            // Only the InnerException chain is followed. For an AggregateException that property
            // holds just the first of its inner exceptions, so the messages of the others are not
            // searched.
            while (ex != null)
            {
                stb.AppendLine(ex.Message);
                ex = ex.InnerException;
            }
            return stb.ToString();
        }

        /// <summary>
        /// Appends a formatter to the end of the list. The position it gets decides its priority in
        /// Create.
        /// </summary>
        private void Add(string pattern, Func<Exception, DataRow, string> format)
        {
            // No check is made for duplicates or nulls. A second entry with the same pattern is
            // never reached, because the first one matches first. A null pattern would make the
            // ToLower call in Create throw for any error that no earlier entry matched, sending it
            // to the fallback.
            formatters.Add(new SyncExceptionFormatter()
            {
                Pattern = pattern,
                Format = format
            });
        }

        /// <summary>
        /// Returns a lazy view over the live list, in matching order. It includes the empty
        /// catch-all pattern as its last element.
        /// </summary>
        public IEnumerable<string> GetRegisteredPatterns()
        {
            // Patterns are returned as registered, in their original case, even though Create
            // compares them lower-cased.
            return formatters.Select(x => x.Pattern);
        }

        /// <summary>
        /// Pairs a constraint name with the function that builds the message from the exception and
        /// the failing row.
        /// </summary>
        class SyncExceptionFormatter
        {
            /// <summary>
            /// The constraint name is searched for as a plain substring, so characters such as % or
            /// * have no special meaning.
            /// </summary>
            public string Pattern { get; set; }
            /// <summary>
            /// Receives the original exception and the failing row. The constraint-specific
            /// formatters only read the row, while the default one also reads ex.Message.
            /// </summary>
            public Func<Exception, DataRow, string> Format { get; set; }
        }
    }
}
