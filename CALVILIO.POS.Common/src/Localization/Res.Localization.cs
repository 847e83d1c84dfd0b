/*
 * Defines the default Spanish text for the labels, titles, column headers and marks used on
 * printed tickets, reports and order emails, each as a static readonly LocalizableString built by
 * Res.L from a lookup key and a fallback text. C# runs the field initializers in the order they
 * are written, so each Res.L call runs a single time, in file order. The key prefixes group the
 * texts: DATA, TICKET_RDL, SQL, ESCPOS, STATS, EMAIL, RDL and RPT. Most ESCPOS texts are padded
 * with spaces to the width named in their key, which sets fixed columns on a receipt line. Up to
 * RDL_WAREHOUSE_NOTES each key is a string literal, and from RPT_AMOUNT on each key is taken from
 * the field name with nameof.
 */
namespace CALVILIO.POS.Common.Localization;

public static partial class Res
{
    /// <summary>
    /// Default Spanish texts for printed and on-screen documents. Each field pairs a lookup key
    /// with the text used when no translation exists for that key. The key passed to Res.L is what
    /// translations are matched on, so renaming a field is harmless but editing a key string
    /// detaches it from its translations. Fields are static readonly, so each text is built once,
    /// on first use of this class.
    /// </summary>
    public static class Doc
    {
        /// <summary>
        /// Plural names of the data sets these documents list. Each is its own key even where the
        /// word is shared, so translators can word each use separately.
        /// </summary>
        public static readonly LocalizableString DATA_USERS = Res.L("DATA_USERS", "Usuarios");
        /// <summary>
        /// The key string and the field name are typed separately here, so a typo in either one
        /// still compiles. Only the key string decides which translation is found.
        /// </summary>
        public static readonly LocalizableString DATA_SALE_CENTERS = Res.L("DATA_SALE_CENTERS", "Centros de Venta");
        public static readonly LocalizableString DATA_CATEGORIES = Res.L("DATA_CATEGORIES", "Categorías");
        public static readonly LocalizableString DATA_FAMILIES = Res.L("DATA_FAMILIES", "Familias");
        public static readonly LocalizableString DATA_SERIES = Res.L("DATA_SERIES", "Series");
        /// <summary>
        /// The default text speaks of button configuration rather than using the key's wording. The
        /// default text is what appears when no translation exists, so it is the better guide to
        /// what the label shows.
        /// </summary>
        public static readonly LocalizableString DATA_DISPLAY_PROFILES = Res.L("DATA_DISPLAY_PROFILES", "Configuración de Botones");
        public static readonly LocalizableString DATA_POS_GROUPS = Res.L("DATA_POS_GROUPS", "Grupos de Tpvs");
        public static readonly LocalizableString DATA_LINE_CANCELLATION_REASON = Res.L("DATA_LINE_CANCELLATION_REASON", "Motivos de Cancelación");
        public static readonly LocalizableString DATA_VATS = Res.L("DATA_VATS", "Impuestos");
        public static readonly LocalizableString DATA_WAREHOUSES = Res.L("DATA_WAREHOUSES", "Almacenes");
        public static readonly LocalizableString DATA_NAMES_DISCOUNT = Res.L("DATA_NAMES_DISCOUNT", "Descuentos");
        public static readonly LocalizableString DATA_PREDEFINED_NOTES = Res.L("DATA_PREDEFINED_NOTES", "Notas Predefinidas");
        public static readonly LocalizableString DATA_PRODUCTS = Res.L("DATA_PRODUCTS", "Productos");
        public static readonly LocalizableString DATA_PRICE_LIST_SCHEDULES = Res.L("DATA_PRICE_LIST_SCHEDULES", "Programación de Tarifas");
        /// <summary>
        /// The default text names ticket sales, not coupon sale formats. Only the text appears on
        /// screen, while the key is just the lookup.
        /// </summary>
        public static readonly LocalizableString DATA_COUPON_SALE_FORMATS = Res.L("DATA_COUPON_SALE_FORMATS", "Venta de Entradas");
        public static readonly LocalizableString DATA_MAJOR_GROUPS = Res.L("DATA_MAJOR_GROUPS", "Grupos Mayores");
        public static readonly LocalizableString DATA_OFFERS = Res.L("DATA_OFFERS", "Promociones");
        public static readonly LocalizableString DATA_PRICE_LISTS = Res.L("DATA_PRICE_LISTS", "Tarifas");
        public static readonly LocalizableString DATA_MAPS = Res.L("DATA_MAPS", "Planos de Mesas");
        public static readonly LocalizableString DATA_KITCHEN_DISPLAYS = Res.L("DATA_KITCHEN_DISPLAYS", "Monitores de Cocina");
        public static readonly LocalizableString DATA_POS = Res.L("DATA_POS", "Puntos de Venta");
        public static readonly LocalizableString DATA_PRINT_TEMPLATES = Res.L("DATA_PRINT_TEMPLATES", "Plantillas de Impresión");
        public static readonly LocalizableString DATA_PREPARATION_TYPES = Res.L("DATA_PREPARATION_TYPES", "Tipos de Preparación");
        public static readonly LocalizableString DATA_PREPARATION_ORDERS = Res.L("DATA_PREPARATION_ORDERS", "Órdenes de Preparación");
        /// <summary>
        /// This is the last DATA title. The next fields are document marks and report texts, not
        /// data-set names.
        /// </summary>
        public static readonly LocalizableString DATA_ERRORS = Res.L("DATA_ERRORS", "Errores");
        /// <summary>
        /// Marks stamped on reprinted documents and on documents whose payment was changed after
        /// issue. These two have no padding. The ESCPOS_TEMPLATE_* versions further down carry
        /// their own fixed layout.
        /// </summary>
        public static readonly LocalizableString TICKET_RDL_TEMPLATE_TICKET_COPY = Res.L("TICKET_RDL_TEMPLATE_TICKET_COPY", "COPIA");
        /// <summary>
        /// These are the same words as ESCPOS_TEMPLATE_TICKET_PAYMENT_CHANGED_R29 without its 14
        /// leading spaces. The two are separate keys, so a change of wording has to be made in both
        /// to keep both kinds of document consistent.
        /// </summary>
        public static readonly LocalizableString TICKET_RDL_TEMPLATE_TICKET_PAYMENT_CHANGED = Res.L("TICKET_RDL_TEMPLATE_TICKET_PAYMENT_CHANGED", "PAGO MODIFICADO");
        /// <summary>
        /// Texts from here through SQL_LOCATION_CLM label values, filters, column headers and query
        /// titles in reports. Several share a Spanish word (Total, Línea, Añadido) but keep
        /// separate keys, so a translation can differ by context without affecting the other uses.
        /// </summary>
        public static readonly LocalizableString SQL_QUANTITY_VALUE = Res.L("SQL_QUANTITY_VALUE", "Cantidad");
        /// <summary>
        /// 'Base' is also the default of SQL_GROSS_CLM, ESCPOS_BASE_AMOUNT_L9,
        /// ESCPOS_CONTROL_ROLL_BASE_L13 and RDL_TAXABLE_AMOUNT. A translation entry for one of
        /// these keys leaves the others in Spanish until each gets its own entry.
        /// </summary>
        public static readonly LocalizableString SQL_GROSS_VALUE = Res.L("SQL_GROSS_VALUE", "Base");
        /// <summary>
        /// 'Total' is the default of many keys in this class, including SQL_TOTAL_CLM, SQL_NET_CLM,
        /// SQL_NET_AMOUNT_CLM, SQL_TOTAL_AMOUNT_CLM, RPT_TOTAL, RDL_TOTAL and ESCPOS_TOTAL. A
        /// search by text finds all of them, so edits have to be made by key.
        /// </summary>
        public static readonly LocalizableString SQL_TOTAL_VALUE = Res.L("SQL_TOTAL_VALUE", "Total");
        public static readonly LocalizableString SQL_ALL_VALUE = Res.L("SQL_ALL_VALUE", "Todos");
        public static readonly LocalizableString SQL_PUT_ON_SALE = Res.L("SQL_PUT_ON_SALE", "Sacado a Venta");
        /// <summary>
        /// This has the same Spanish word as SQL_LINE_DISCOUNT_TYPE_VALUE, and the next key matches
        /// SQL_TICKET_DISCOUNT_TYPE_VALUE further down. Each *_TYPE and *_TYPE_VALUE pair uses two
        /// independent keys, so translating one does not change the other.
        /// </summary>
        public static readonly LocalizableString SQL_LINE_DISCOUNT_TYPE = Res.L("SQL_LINE_DISCOUNT_TYPE", "Línea");
        public static readonly LocalizableString SQL_TICKET_DISCOUNT_TYPE = Res.L("SQL_TICKET_DISCOUNT_TYPE", "Ticket");
        /// <summary>
        /// 'Manual' is also the first word of the two names below, which add ' €' and ' %'. The
        /// three texts are typed out separately rather than built from this one, so a translated
        /// stem must be written into each key.
        /// </summary>
        public static readonly LocalizableString SQL_MANUAL_DISCOUNT = Res.L("SQL_MANUAL_DISCOUNT", "Manual");
        /// <summary>
        /// The currency symbol is part of the default text, so a translation for another currency
        /// has to replace it here. It is not filled in from settings.
        /// </summary>
        public static readonly LocalizableString SQL_MANUAL_CASH_DISCOUNT_NAME = Res.L("SQL_MANUAL_CASH_DISCOUNT_NAME", "Manual €");
        /// <summary>
        /// The percent sign is plain text here. string.Format treats only braces as special, so the
        /// sign needs no escaping even if this text is used as a format string.
        /// </summary>
        public static readonly LocalizableString SQL_MANUAL_DISCOUNT_PERCENTAGE_NAME = Res.L("SQL_MANUAL_DISCOUNT_PERCENTAGE_NAME", "Manual %");
        /// <summary>
        /// This whole text is the bare currency symbol, and it pairs with the '%' of
        /// SQL_DISCOUNT_RATE_TYPE on the next line. As with SQL_MANUAL_CASH_DISCOUNT_NAME, the euro
        /// sign is fixed in the default, so another currency needs a translation entry for this key
        /// as well.
        /// </summary>
        public static readonly LocalizableString SQL_CASH_DISCOUNT_TYPE = Res.L("SQL_CASH_DISCOUNT_TYPE", "€");
        public static readonly LocalizableString SQL_DISCOUNT_RATE_TYPE = Res.L("SQL_DISCOUNT_RATE_TYPE", "%");
        /// <summary>
        /// The document type names from here to SQL_WAREHOUSE_LOSS_DOCUMENT are singular nouns, one
        /// for each kind of sales, purchase or stock document.
        /// </summary>
        public static readonly LocalizableString SQL_SALES_ORDER_DOCUMENT = Res.L("SQL_SALES_ORDER_DOCUMENT", "Pedido");
        public static readonly LocalizableString SQL_PURCHASE_DOCUMENT = Res.L("SQL_PURCHASE_DOCUMENT", "Compra");
        public static readonly LocalizableString SQL_PRODUCTION_DOCUMENT = Res.L("SQL_PRODUCTION_DOCUMENT", "Fabricación");
        public static readonly LocalizableString SQL_INVOICE_DOCUMENT = Res.L("SQL_INVOICE_DOCUMENT", "Factura ");
        public static readonly LocalizableString SQL_DELIVERY_NOTE_DOCUMENT = Res.L("SQL_DELIVERY_NOTE_DOCUMENT", "Albarán");
        public static readonly LocalizableString SQL_PREPARATION_DOCUMENT = Res.L("SQL_PREPARATION_DOCUMENT", "Preparación");
        public static readonly LocalizableString SQL_INVENTORY_DOCUMENT = Res.L("SQL_INVENTORY_DOCUMENT", "Inventario");
        public static readonly LocalizableString SQL_STOCK_CHANGE_DOCUMENT = Res.L("SQL_STOCK_CHANGE_DOCUMENT", "Ajuste Stock");
        public static readonly LocalizableString SQL_WAREHOUSE_TRANSFER_DOCUMENT = Res.L("SQL_WAREHOUSE_TRANSFER_DOCUMENT", "Traspaso de Almacén");
        public static readonly LocalizableString SQL_WAREHOUSE_LOSS_DOCUMENT = Res.L("SQL_WAREHOUSE_LOSS_DOCUMENT", "Merma");
        /// <summary>
        /// The state is written in parentheses inside the text, so the whole phrase is a single
        /// unit to translate. Nothing is substituted into it, so the word order can change freely.
        /// </summary>
        public static readonly LocalizableString SQL_DELETED_SALE = Res.L("SQL_DELETED_SALE", "Venta (Eliminada)");
        public static readonly LocalizableString SQL_CANCELLED_TICKET_NAME = Res.L("SQL_CANCELLED_TICKET_NAME", "Cancelado");
        /// <summary>
        /// Four line kinds follow: add-in, plain line, menu and menu item. A second set of
        /// line-type words (Añadido, Normal, Cabecera de Menú, Línea de Menú) appears further down
        /// under the SQL_*_TYPE_VALUE keys, with different wording for some kinds.
        /// </summary>
        public static readonly LocalizableString SQL_LINE_TYPE_ADDIN = Res.L("SQL_LINE_TYPE_ADDIN", "Añadido");
        public static readonly LocalizableString SQL_LINE_TYPE_LINE = Res.L("SQL_LINE_TYPE_LINE", "Línea");
        public static readonly LocalizableString SQL_LINE_TYPE_MENU = Res.L("SQL_LINE_TYPE_MENU", "Menú");
        public static readonly LocalizableString SQL_LINE_TYPE_MENU_ITEM = Res.L("SQL_LINE_TYPE_MENU_ITEM", "Plato Menú");
        /// <summary>
        /// Filter labels end with a colon because the selected values are shown after them. A
        /// translation should keep that trailing punctuation.
        /// </summary>
        public static readonly LocalizableString SQL_FROM_LBL = Res.L("SQL_FROM_LBL", "Desde:");
        /// <summary>
        /// 'Desde:' and 'Hasta:' are repeated under RPT_FROM and RPT_TO. Padded forms also exist as
        /// ESCPOS_FROM_L20, ESCPOS_TO_L20, ESCPOS_CONTROL_FROM_L13 and ESCPOS_CONTROL_TO_L13. Each
        /// is its own key, so a new wording has to be entered for every one of them.
        /// </summary>
        public static readonly LocalizableString SQL_TO_LBL = Res.L("SQL_TO_LBL", "Hasta:");
        public static readonly LocalizableString SQL_POSGROUPS_LBL = Res.L("SQL_POSGROUPS_LBL", "Grupos de TPV:");
        /// <summary>
        /// Unlike the *_LBL texts around them, this and the next text end with a full stop and have
        /// no colon. They read as a sentence rather than as a label followed by selected values.
        /// </summary>
        public static readonly LocalizableString SQL_INCLUDE_DELIVERY_NOTES = Res.L("SQL_INCLUDE_DELIVERY_NOTES", "Incluir datos de albaranes.");
        public static readonly LocalizableString SQL_INCLUDE_SIZE_AND_COLOR = Res.L("SQL_INCLUDE_SIZE_AND_COLOR", "Detallar por talla y color.");
        public static readonly LocalizableString SQL_WAREHOUSES_LBL = Res.L("SQL_WAREHOUSES_LBL", "Almacenes:");
        public static readonly LocalizableString SQL_SUPPLIERS_LBL = Res.L("SQL_SUPPLIERS_LBL", "Proveedores:");
        public static readonly LocalizableString SQL_FAMILIES_LBL = Res.L("SQL_FAMILIES_LBL", "Familias:");
        public static readonly LocalizableString SQL_CATEGORIES_LBL = Res.L("SQL_CATEGORIES_LBL", "Categorías:");
        public static readonly LocalizableString SQL_TIME_FRAME_GROUPS_LBL = Res.L("SQL_TIME_FRAME_GROUPS_LBL", "Periodos:");
        public static readonly LocalizableString SQL_WORKPLACES_LBL = Res.L("SQL_WORKPLACES_LBL", "Locales:");
        public static readonly LocalizableString SQL_USERS_LBL = Res.L("SQL_USERS_LBL", "Usuarios:");
        public static readonly LocalizableString SQL_SHOW_REASON = Res.L("SQL_SHOW_REASON", "Mostrar Motivo");
        public static readonly LocalizableString SQL_PAYMENTS_VALUE = Res.L("SQL_PAYMENTS_VALUE", "Cobros");
        public static readonly LocalizableString SQL_TIPS_VALUE = Res.L("SQL_TIPS_VALUE", "Propinas");
        public static readonly LocalizableString SQL_LINE_DISCOUNT_TYPE_VALUE = Res.L("SQL_LINE_DISCOUNT_TYPE_VALUE", "Línea");
        public static readonly LocalizableString SQL_TICKET_DISCOUNT_TYPE_VALUE = Res.L("SQL_TICKET_DISCOUNT_TYPE_VALUE", "Ticket");
        public static readonly LocalizableString SQL_ADDIN_TYPE_VALUE = Res.L("SQL_ADDIN_TYPE_VALUE", "Añadido");
        public static readonly LocalizableString SQL_NORMAL_TYPE_VALUE = Res.L("SQL_NORMAL_TYPE_VALUE", "Normal");
        public static readonly LocalizableString SQL_MENU_HEADER_TYPE_VALUE = Res.L("SQL_MENU_HEADER_TYPE_VALUE", "Cabecera de Menú");
        public static readonly LocalizableString SQL_MENU_LINE_TYPE_VALUE = Res.L("SQL_MENU_LINE_TYPE_VALUE", "Línea de Menú");
        /// <summary>
        /// The _CLM column headers carry no width in their key, unlike the ESCPOS texts. Nothing in
        /// this class limits their length, so a longer translated header is not cut short here.
        /// </summary>
        public static readonly LocalizableString SQL_WORKPLACE_CLM = Res.L("SQL_WORKPLACE_CLM", "Local");
        public static readonly LocalizableString SQL_DATE_CLM = Res.L("SQL_DATE_CLM", "Fecha");
        public static readonly LocalizableString SQL_POS_CLM = Res.L("SQL_POS_CLM", "Punto de Venta");
        public static readonly LocalizableString SQL_DOCUMENT_CLM = Res.L("SQL_DOCUMENT_CLM", "Documento");
        public static readonly LocalizableString SQL_INVOICE_CLM = Res.L("SQL_INVOICE_CLM", "Factura");
        /// <summary>
        /// Abbreviated headers such as this one and the 'Can.' and 'Cant.' headers below keep their
        /// full stops as part of the text. A translation supplies its own abbreviation and
        /// punctuation.
        /// </summary>
        public static readonly LocalizableString SQL_SUPPLIER_INVOICE_REF_CLM = Res.L("SQL_SUPPLIER_INVOICE_REF_CLM", "Doc. Proveedor");
        public static readonly LocalizableString SQL_AMOUNT_CLM = Res.L("SQL_AMOUNT_CLM", "Importe");
        public static readonly LocalizableString SQL_TIP_AMOUNT_CLM = Res.L("SQL_TIP_AMOUNT_CLM", "Propina");
        public static readonly LocalizableString SQL_PURCHASE_ORDER_DOCUMENT_CLM = Res.L("SQL_PURCHASE_ORDER_DOCUMENT_CLM", "Ped. Proveedor");
        /// <summary>
        /// This header abbreviates Cantidad as 'Can.', while SQL_QUANTITY_IN_PURCHASE_UNIT_CLM and
        /// SQL_QUANTITY_IN_SALE_UNIT_CLM use 'Cant.'. The texts are independent, so making them
        /// match means editing each key.
        /// </summary>
        public static readonly LocalizableString SQL_ORDERED_QUANTITY_CLM = Res.L("SQL_ORDERED_QUANTITY_CLM", "Can. Pedida");
        public static readonly LocalizableString SQL_DELIVERED_QUANTITY_CLM = Res.L("SQL_DELIVERED_QUANTITY_CLM", "Can. Servida");
        public static readonly LocalizableString SQL_PENDING_QUANTITY_CLM = Res.L("SQL_PENDING_QUANTITY_CLM", "Can. Pendiente");
        public static readonly LocalizableString SQL_VAT_PERCENTAGE_CLM = Res.L("SQL_VAT_PERCENTAGE_CLM", "Impuestos");
        public static readonly LocalizableString SQL_TICKET_BAI_STATUS = Res.L("SQL_TICKET_BAI_STATUS", "Estado de Ticket BAI");
        public static readonly LocalizableString SQL_STATUS_CLM = Res.L("SQL_STATUS_CLM", "Estado");
        public static readonly LocalizableString SQL_DETAILS_CLM = Res.L("SQL_DETAILS_CLM", "Detalles");
        public static readonly LocalizableString SQL_LAST_CHANGE_CLM = Res.L("SQL_LAST_CHANGE_CLM", "Últ. Cambio");
        public static readonly LocalizableString SQL_DELIVERY_NOTE_DATE_CLM = Res.L("SQL_DELIVERY_NOTE_DATE_CLM", "Fecha Alb.");
        public static readonly LocalizableString SQL_INVOICE_DATE_CLM = Res.L("SQL_INVOICE_DATE_CLM", "Fecha Fac.");
        public static readonly LocalizableString SQL_SUPPLIER_FISCAL_NAME_CLM = Res.L("SQL_SUPPLIER_FISCAL_NAME_CLM", "Proveedor");
        public static readonly LocalizableString SQL_SUPPLIER_CIF_CLM = Res.L("SQL_SUPPLIER_CIF_CLM", "CIF Proveedor");
        /// <summary>
        /// The keys link U.C. with the purchase unit and U.V. with the sale unit. Translations of
        /// this header and the four after it should use abbreviations that stay consistent with one
        /// another.
        /// </summary>
        public static readonly LocalizableString SQL_UNIT_OF_PURCHASE_NAME_CLM = Res.L("SQL_UNIT_OF_PURCHASE_NAME_CLM", "Ud. de Compra");
        public static readonly LocalizableString SQL_PRICE_PER_PURCHASE_UNIT_CLM = Res.L("SQL_PRICE_PER_PURCHASE_UNIT_CLM", "Precio U.C.");
        public static readonly LocalizableString SQL_QUANTITY_IN_PURCHASE_UNIT_CLM = Res.L("SQL_QUANTITY_IN_PURCHASE_UNIT_CLM", "Cant. U.C.");
        public static readonly LocalizableString SQL_QUANTITY_IN_SALE_UNIT_CLM = Res.L("SQL_QUANTITY_IN_SALE_UNIT_CLM", "Cant. U.V.");
        public static readonly LocalizableString SQL_PRICE_PER_SALE_UNIT_CLM = Res.L("SQL_PRICE_PER_SALE_UNIT_CLM", "Precio U.V.");
        public static readonly LocalizableString SQL_DISCOUNT_PERCENTAGE_CLM = Res.L("SQL_DISCOUNT_PERCENTAGE_CLM", "Dto. %");
        /// <summary>
        /// This pairs with the 'Dto. %' header above. The euro sign is part of the default text, as
        /// in SQL_MANUAL_CASH_DISCOUNT_NAME, so another currency needs a translated text for this
        /// key.
        /// </summary>
        public static readonly LocalizableString SQL_CASH_DISCOUNT_CLM = Res.L("SQL_CASH_DISCOUNT_CLM", "Dto. €");
        public static readonly LocalizableString SQL_CUOTA_CLM = Res.L("SQL_CUOTA_CLM", "Cuota");
        public static readonly LocalizableString SQL_NET_AMOUNT_CLM = Res.L("SQL_NET_AMOUNT_CLM", "Total");
        public static readonly LocalizableString SQL_CUSTOMER_CIF_CLM = Res.L("SQL_CUSTOMER_CIF_CLM", "CIF Cliente");
        public static readonly LocalizableString SQL_NUMOPCO_CLM = Res.L("SQL_NUMOPCO_CLM", "Nº Operación");
        public static readonly LocalizableString SQL_TYPE_CLM = Res.L("SQL_TYPE_CLM", "Tipo");
        public static readonly LocalizableString SQL_ENTITY_CLM = Res.L("SQL_ENTITY_CLM", "Entidad");
        public static readonly LocalizableString SQL_TOTAL_CLM = Res.L("SQL_TOTAL_CLM", "Total");
        public static readonly LocalizableString SQL_SUPPLIER_CLM = Res.L("SQL_SUPPLIER_CLM", "Proveedor");
        public static readonly LocalizableString SQL_WAREHOUSE_CLM = Res.L("SQL_WAREHOUSE_CLM", "Almacén");
        public static readonly LocalizableString SQL_PENDING_AMOUNT_CLM = Res.L("SQL_PENDING_AMOUNT_CLM", "Pendiente");
        public static readonly LocalizableString SQL_PAID_AMOUNT_CLM = Res.L("SQL_PAID_AMOUNT_CLM", "Pagado");
        public static readonly LocalizableString SQL_FAMILY_CLM = Res.L("SQL_FAMILY_CLM", "Familia");
        public static readonly LocalizableString SQL_NAME_CLM = Res.L("SQL_NAME_CLM", "Nombre");
        public static readonly LocalizableString SQL_IMAGE_CLM = Res.L("SQL_IMAGE_CLM", "Imagen");
        public static readonly LocalizableString SQL_QUANTITY_CLM = Res.L("SQL_QUANTITY_CLM", "Cantidad");
        public static readonly LocalizableString SQL_ALLERGEN_CLM = Res.L("SQL_ALLERGEN_CLM", "Alérgenos");
        public static readonly LocalizableString SQL_GROSS_CLM = Res.L("SQL_GROSS_CLM", "Base");
        public static readonly LocalizableString SQL_NET_CLM = Res.L("SQL_NET_CLM", "Total");
        public static readonly LocalizableString SQL_PRICE_CLM = Res.L("SQL_PRICE_CLM", "Precio");
        public static readonly LocalizableString SQL_COST_PRICE_CLM = Res.L("SQL_COST_PRICE_CLM", "Precio Coste");
        public static readonly LocalizableString SQL_TOTAL_COST_PRICE_CLM = Res.L("SQL_TOTAL_COST_PRICE_CLM", "Total Coste");
        public static readonly LocalizableString SQL_TOTAL_AMOUNT_CLM = Res.L("SQL_TOTAL_AMOUNT_CLM", "Total");
        public static readonly LocalizableString SQL_SIZE_CLM = Res.L("SQL_SIZE_CLM", "Talla");
        public static readonly LocalizableString SQL_COLOR_CLM = Res.L("SQL_COLOR_CLM", "Color");
        public static readonly LocalizableString SQL_PRODUCT_CLM = Res.L("SQL_PRODUCT_CLM", "Producto");
        public static readonly LocalizableString SQL_FORMAT_NAME_CLM = Res.L("SQL_FORMAT_NAME_CLM", "Formato");
        public static readonly LocalizableString SQL_AUTHORIZER_CLM = Res.L("SQL_AUTHORIZER_CLM", "Autorizador");
        public static readonly LocalizableString SQL_USER_CLM = Res.L("SQL_USER_CLM", "Usuario");
        public static readonly LocalizableString SQL_AUTHORIZATION_CODE_CLM = Res.L("SQL_AUTHORIZATION_CODE_CLM", "Cód. Autorización");
        /// <summary>
        /// The default is the same as SQL_AMOUNT_CLM, but it is kept as its own key so that
        /// discount reports can word it differently.
        /// </summary>
        public static readonly LocalizableString SQL_DISCOUNT_AMOUNT_CLM = Res.L("SQL_DISCOUNT_AMOUNT_CLM", "Importe");
        public static readonly LocalizableString SQL_DISCOUNT_CLM = Res.L("SQL_DISCOUNT_CLM", "Descuento");
        public static readonly LocalizableString SQL_REASON = Res.L("SQL_REASON", "Motivo");
        /// <summary>
        /// Report titles start here. Their keys end in _QUERY_NAME, in _NAME, or in a bare report
        /// name such as SQL_PRODUCT_SALES_BY_WORKPLACE, so the suffix alone does not mark a text as
        /// a title.
        /// </summary>
        public static readonly LocalizableString SQL_AUTHORIZED_DISCOUNTS_QUERY_NAME = Res.L("SQL_AUTHORIZED_DISCOUNTS_QUERY_NAME", "Descuentos Autorizados");
        public static readonly LocalizableString SQL_CARD_PROCESSOR_TRANSACTIONS_QUERY_NAME = Res.L("SQL_CARD_PROCESSOR_TRANSACTIONS_QUERY_NAME", "Transacciones con Tarjeta");
        public static readonly LocalizableString SQL_PENDING_PURCHASE_PAYMENTS_QUERY_NAME = Res.L("SQL_PENDING_PURCHASE_PAYMENTS_QUERY_NAME", "Pagos Pendientes");
        /// <summary>
        /// The number 50 is fixed text in the title. If the query's row limit changes, this title
        /// has to change by hand.
        /// </summary>
        public static readonly LocalizableString SQL_TOP_SOLD_PRODUCT_NAME = Res.L("SQL_TOP_SOLD_PRODUCT_NAME", "Top 50 Productos");
        /// <summary>
        /// This title carries the same fixed 50 as SQL_TOP_SOLD_PRODUCT_NAME. The titles are
        /// separate keys, so a new row limit must be written into both and into every translation
        /// of each.
        /// </summary>
        public static readonly LocalizableString SQL_TOP_SOLD_FORMATS_NAME = Res.L("SQL_TOP_SOLD_FORMATS_NAME", "Top 50 Formatos");
        public static readonly LocalizableString SQL_TIPS_BY_PAYMENT_METHOD_QUERY_NAME = Res.L("SQL_TIPS_BY_PAYMENT_METHOD_QUERY_NAME", "Propinas por Formas de Pago");
        public static readonly LocalizableString SQL_PRODUCT_LOSS_VALUATION_NAME = Res.L("SQL_PRODUCT_LOSS_VALUATION_NAME", "Valoración de Mermas");
        /// <summary>
        /// This title extends the previous one with 'por Motivo'. The shared stem is typed out
        /// twice rather than built at run time, so a change of wording goes into both keys.
        /// </summary>
        public static readonly LocalizableString SQL_PRODUCT_NAMED_LOSS_VALUATION_NAME = Res.L("SQL_PRODUCT_NAMED_LOSS_VALUATION_NAME", "Valoración de Mermas por Motivo");
        public static readonly LocalizableString SQL_PRODUCT_SALES_BY_WORKPLACE = Res.L("SQL_PRODUCT_SALES_BY_WORKPLACE", "Productos por Local");
        public static readonly LocalizableString SQL_SALE_FORMAT_SALES_BY_WORKPLACE = Res.L("SQL_SALE_FORMAT_SALES_BY_WORKPLACE", "Formatos de Venta por Local");
        public static readonly LocalizableString SQL_PRODUCT_ALLERGENS_NAME = Res.L("SQL_PRODUCT_ALLERGENS_NAME", "Alérgenos por Producto");
        /// <summary>
        /// Column names and the four quadrant labels for the menu engineering report. The quadrant
        /// labels are the values shown in the classification column. Translations should keep the
        /// four labels distinct from each other.
        /// </summary>
        public static readonly LocalizableString SQL_MENU_ENGINEERING_NAME = Res.L("SQL_MENU_ENGINEERING_NAME", "Menú Engineering");
        public static readonly LocalizableString SQL_MENU_ENGINEERING_PRODUCT_CLM = Res.L("SQL_MENU_ENGINEERING_PRODUCT_CLM", "Producto");
        public static readonly LocalizableString SQL_MENU_ENGINEERING_QUANTITY_CLM = Res.L("SQL_MENU_ENGINEERING_QUANTITY_CLM", "Unidades");
        /// <summary>
        /// The percent sign comes before the word here and in SQL_MARGIN_RATE_CLM ('% Margen'), but
        /// after it in 'Dto. %'. Each text keeps the order typed in its default, and a translation
        /// can choose its own order.
        /// </summary>
        public static readonly LocalizableString SQL_MENU_ENGINEERING_POPULARITY_PERCENTAGE_CLM = Res.L("SQL_MENU_ENGINEERING_POPULARITY_PERCENTAGE_CLM", "% Popularidad");
        public static readonly LocalizableString SQL_MENU_ENGINEERING_AVG_COST_CLM = Res.L("SQL_MENU_ENGINEERING_AVG_COST_CLM", "Coste Medio");
        public static readonly LocalizableString SQL_MENU_ENGINEERING_AVG_PRICE_CLM = Res.L("SQL_MENU_ENGINEERING_AVG_PRICE_CLM", "Precio Medio");
        /// <summary>
        /// This is the same word as SQL_MARGIN_CLM under a separate key, so the menu engineering
        /// report can be translated apart from the other margin reports.
        /// </summary>
        public static readonly LocalizableString SQL_MENU_ENGINEERING_ITEM_PROFIT_CLM = Res.L("SQL_MENU_ENGINEERING_ITEM_PROFIT_CLM", "Margen");
        public static readonly LocalizableString SQL_MENU_ENGINEERING_TOTAL_COST_CLM = Res.L("SQL_MENU_ENGINEERING_TOTAL_COST_CLM", "Coste Total");
        public static readonly LocalizableString SQL_MENU_ENGINEERING_TOTAL_SALES_CLM = Res.L("SQL_MENU_ENGINEERING_TOTAL_SALES_CLM", "Ventas Totales");
        public static readonly LocalizableString SQL_MENU_ENGINEERING_TOTAL_PROFIT_CLM = Res.L("SQL_MENU_ENGINEERING_TOTAL_PROFIT_CLM", "Margen Total");
        public static readonly LocalizableString SQL_MENU_ENGINEERING_PROFIT_CATEGORY_CLM = Res.L("SQL_MENU_ENGINEERING_PROFIT_CATEGORY_CLM", "Rentabilidad");
        public static readonly LocalizableString SQL_MENU_ENGINEERING_POPULARITY_CATEGORY_CLM = Res.L("SQL_MENU_ENGINEERING_POPULARITY_CATEGORY_CLM", "Popularidad");
        public static readonly LocalizableString SQL_MENU_ENGINEERING_SCORE_CLM = Res.L("SQL_MENU_ENGINEERING_SCORE_CLM", "Clasificación");
        public static readonly LocalizableString SQL_MENU_ENGINEERING_SCORE_STAR = Res.L("SQL_MENU_ENGINEERING_SCORE_STAR", "Estrella");
        /// <summary>
        /// The quadrant words are the texts chosen for the defaults, not word-for-word renderings
        /// of the keys. WORKHORSE defaults to 'Caballo' and PUZZLE keeps the English word.
        /// </summary>
        public static readonly LocalizableString SQL_MENU_ENGINEERING_SCORE_WORKHORSE = Res.L("SQL_MENU_ENGINEERING_SCORE_WORKHORSE", "Caballo");
        public static readonly LocalizableString SQL_MENU_ENGINEERING_SCORE_PUZZLE = Res.L("SQL_MENU_ENGINEERING_SCORE_PUZZLE", "Puzzle");
        public static readonly LocalizableString SQL_MENU_ENGINEERING_SCORE_DOG = Res.L("SQL_MENU_ENGINEERING_SCORE_DOG", "Perro");
        public static readonly LocalizableString SQL_MOVEMENTS_BY_PRODUCT_NAME = Res.L("SQL_MOVEMENTS_BY_PRODUCT_NAME", "Movimientos por Producto");
        public static readonly LocalizableString SQL_MOVEMENTS_BY_PRODUCT_PURCHASE_CLM = Res.L("SQL_MOVEMENTS_BY_PRODUCT_PURCHASE_CLM", "Compra");
        public static readonly LocalizableString SQL_MOVEMENTS_BY_PRODUCT_SALE_CLM = Res.L("SQL_MOVEMENTS_BY_PRODUCT_SALE_CLM", "Venta");
        public static readonly LocalizableString SQL_MOVEMENTS_BY_PRODUCT_INVENTORY_CLM = Res.L("SQL_MOVEMENTS_BY_PRODUCT_INVENTORY_CLM", "Inventario");
        /// <summary>
        /// The movement columns repeat document names from the SQL_*_DOCUMENT group under separate
        /// keys. The wording is not always the same: stock change is 'Variación Stock' here but
        /// 'Ajuste Stock' in SQL_STOCK_CHANGE_DOCUMENT.
        /// </summary>
        public static readonly LocalizableString SQL_MOVEMENTS_BY_PRODUCT_STOCKCHANGE_CLM = Res.L("SQL_MOVEMENTS_BY_PRODUCT_STOCKCHANGE_CLM", "Variación Stock");
        public static readonly LocalizableString SQL_MOVEMENTS_BY_PRODUCT_PRODUCTION_CLM = Res.L("SQL_MOVEMENTS_BY_PRODUCT_PRODUCTION_CLM", "Fabricación");
        public static readonly LocalizableString SQL_MOVEMENTS_BY_PRODUCT_TOTAL_CLM = Res.L("SQL_MOVEMENTS_BY_PRODUCT_TOTAL_CLM", "Total");
        public static readonly LocalizableString SQL_SUPPLIER_INVOCES_NAME = Res.L("SQL_SUPPLIER_INVOCES_NAME", "Facturas de Proveedor");
        public static readonly LocalizableString SQL_DOCUMENT_347_QUERY_NAME = Res.L("SQL_DOCUMENT_347_QUERY_NAME", "Documento 347");
        /// <summary>
        /// This is a bare word with no colon, unlike SQL_FROM_LBL and the other filter labels, and
        /// its key has no _LBL suffix.
        /// </summary>
        public static readonly LocalizableString SQL_YEAR = Res.L("SQL_YEAR", "Año");
        /// <summary>
        /// The text calls tickets 'facturas simplificadas', the same term as RPT_BASIC_INVOICES.
        /// ESCPOS_TYPE_BASIC_INVOICE_L10 shortens it to 'Fra. Simp.'. A translation should use one
        /// term across all of these keys.
        /// </summary>
        public static readonly LocalizableString SQL_INCLUDE_TICKETS = Res.L("SQL_INCLUDE_TICKETS", "Incluir facturas simplificadas");
        public static readonly LocalizableString SQL_CUSTOMER_NIF_CLM = Res.L("SQL_CUSTOMER_NIF_CLM", "NIF");
        public static readonly LocalizableString SQL_CUSTOMER_FISCAL_NAME_CLM = Res.L("SQL_CUSTOMER_FISCAL_NAME_CLM", "Cliente");
        /// <summary>
        /// Quarter columns for the yearly report named by SQL_DOCUMENT_347_QUERY_NAME. Q1 to Q4
        /// follow the calendar year selected with SQL_YEAR.
        /// </summary>
        public static readonly LocalizableString SQL_Q1_CLM = Res.L("SQL_Q1_CLM", "Trimestre 1");
        public static readonly LocalizableString SQL_Q2_CLM = Res.L("SQL_Q2_CLM", "Trimestre 2");
        public static readonly LocalizableString SQL_Q3_CLM = Res.L("SQL_Q3_CLM", "Trimestre 3");
        public static readonly LocalizableString SQL_Q4_CLM = Res.L("SQL_Q4_CLM", "Trimestre 4");
        public static readonly LocalizableString SQL_TOTAL_Q_AMOUNT_CLM = Res.L("SQL_TOTAL_Q_AMOUNT_CLM", "Importe total");
        /// <summary>
        /// The key names a grouping by product, but the default text is a purchase history title.
        /// SQL_SALES_BY_PRODUCT two lines down follows the same pattern for sales.
        /// </summary>
        public static readonly LocalizableString SQL_PURCHASES_BY_PRODUCT = Res.L("SQL_PURCHASES_BY_PRODUCT", "Histórico de Compras");
        /// <summary>
        /// Unlike the other _LBL texts, this one has no trailing colon, while SQL_SALE_FORMAT_LBL
        /// two lines down keeps it. A translation follows each default as it is typed.
        /// </summary>
        public static readonly LocalizableString SQL_PRODUCT_LBL = Res.L("SQL_PRODUCT_LBL", "Producto");
        public static readonly LocalizableString SQL_SALES_BY_PRODUCT = Res.L("SQL_SALES_BY_PRODUCT", "Histórico de Ventas");
        public static readonly LocalizableString SQL_SALE_FORMAT_LBL = Res.L("SQL_SALE_FORMAT_LBL", "Formato de venta:");
        public static readonly LocalizableString SQL_SALE_FORMAT_CLM = Res.L("SQL_SALE_FORMAT_CLM", "Formato");
        public static readonly LocalizableString SQL_PRODUCT_PRICE_CLM = Res.L("SQL_PRODUCT_PRICE_CLM", "Precio Ud.");
        public static readonly LocalizableString SQL_MARGIN_CLM = Res.L("SQL_MARGIN_CLM", "Margen");
        public static readonly LocalizableString SQL_MARGIN_RATE_CLM = Res.L("SQL_MARGIN_RATE_CLM", "% Margen");
        public static readonly LocalizableString SQL_PENDING_PURCHASE_ORDER_PRODUCTS = Res.L("SQL_PENDING_PURCHASE_ORDER_PRODUCTS", "Pedidos por Recibir");
        /// <summary>
        /// Column headers for weekday sales, Monday first. They are separate keys so each day can
        /// be translated on its own.
        /// </summary>
        public static readonly LocalizableString SQL_PROPUCT_SALES_BY_WEEKDAY = Res.L("SQL_PROPUCT_SALES_BY_WEEKDAY", "Ventas Diarias");
        /// <summary>
        /// The weekday names are fixed texts, not taken from a culture's DateTimeFormatInfo. They
        /// follow the translation entry for each key, not the current culture.
        /// </summary>
        public static readonly LocalizableString SQL_MONDAY_CLM = Res.L("SQL_MONDAY_CLM", "Lunes");
        public static readonly LocalizableString SQL_TUESDAY_CLM = Res.L("SQL_TUESDAY_CLM", "Martes");
        public static readonly LocalizableString SQL_WEDNESDAY_CLM = Res.L("SQL_WEDNESDAY_CLM", "Miércoles");
        public static readonly LocalizableString SQL_THURSDAY_CLM = Res.L("SQL_THURSDAY_CLM", "Jueves");
        public static readonly LocalizableString SQL_FRIDAY_CLM = Res.L("SQL_FRIDAY_CLM", "Viernes");
        public static readonly LocalizableString SQL_SATURDAY_CLM = Res.L("SQL_SATURDAY_CLM", "Sábado");
        public static readonly LocalizableString SQL_SUNDAY_CLM = Res.L("SQL_SUNDAY_CLM", "Domingo");
        /// <summary>
        /// This is the counterpart of SQL_PENDING_PURCHASE_PAYMENTS_QUERY_NAME. This title says
        /// 'Cobros' (collections) and that one says 'Pagos' (payments). Translations should keep
        /// the two apart.
        /// </summary>
        public static readonly LocalizableString SQL_PENDING_SALES_PAYMENTS = Res.L("SQL_PENDING_SALES_PAYMENTS", "Cobros Pendientes");
        public static readonly LocalizableString SQL_LOCATION_CLM = Res.L("SQL_LOCATION_CLM", "Ubicación");
        /// <summary>
        /// ESCPOS texts are laid out for fixed-width receipt printers. The suffix gives the layout
        /// and the width in characters: L means left-aligned and padded on the right, R means
        /// right-aligned and padded on the left, C means centred, and the number is the width. For
        /// example, this L32 header is "Uds." plus four spaces (8), "Producto" (16), then 16
        /// spaces, for 32 characters in all. A translation must keep the same length and column
        /// positions, or the values printed under the header will no longer line up.
        /// </summary>
        public static readonly LocalizableString ESCPOS_GIFT_TICKET_LINES_HEADER_L32 = Res.L("ESCPOS_GIFT_TICKET_LINES_HEADER_L32", "Uds.    Producto                ");
        /// <summary>
        /// This header starts with the same 'Uds.' plus four spaces and 'Producto' as the L32
        /// header, so the product heading sits at columns 9 to 16 in both. Only the trailing run of
        /// spaces grows: 16 for 32, 26 here for 42, and 32 in the L48 header for 48.
        /// </summary>
        public static readonly LocalizableString ESCPOS_GIFT_TICKET_WITHOUT_COMPANY_LINES_HEADER_L42 = Res.L("ESCPOS_GIFT_TICKET_WITHOUT_COMPANY_LINES_HEADER_L42", "Uds.    Producto                          ");
        public static readonly LocalizableString ESCPOS_GIFT_TICKET_WITHOUT_COMPANY_LINES_HEADER_L48 = Res.L("ESCPOS_GIFT_TICKET_WITHOUT_COMPANY_LINES_HEADER_L48", "Uds.    Producto                                ");
        /// <summary>
        /// The 56- and 64-column versions give the quantity column two more spaces than the
        /// narrower ones. This keeps "Producto" over a wider quantity field.
        /// </summary>
        public static readonly LocalizableString ESCPOS_GIFT_TICKET_WITHOUT_COMPANY_LINES_HEADER_L56 = Res.L("ESCPOS_GIFT_TICKET_WITHOUT_COMPANY_LINES_HEADER_L56", "Uds.      Producto                                      ");
        /// <summary>
        /// The quantity field is ten wide here, as in the L56 header above. 'Producto' therefore
        /// sits at columns 11 to 18, and the remaining 46 spaces bring the line to 64.
        /// </summary>
        public static readonly LocalizableString ESCPOS_GIFT_TICKET_WITHOUT_COMPANY_LINES_HEADER_L64 = Res.L("ESCPOS_GIFT_TICKET_WITHOUT_COMPANY_LINES_HEADER_L64", "Uds.      Producto                                              ");
        /// <summary>
        /// A centred title padded on both sides to 42 characters. Replace it with text of the same
        /// total length and roughly even padding on each side.
        /// </summary>
        public static readonly LocalizableString ESCPOS_AUTHORIZATION_HEADER_C42 = Res.L("ESCPOS_AUTHORIZATION_HEADER_C42", "          AUTORIZACIÓN DESCUENTO          ");
        /// <summary>
        /// Each L21 label on this slip puts its value at column 22. 'Tipo:' is 5 characters plus 16
        /// spaces, and 'Autorizado por:' is 15 plus 6. A longer translated label must drop spaces
        /// to stay at 21, and one longer than 21 pushes its value out of line.
        /// </summary>
        public static readonly LocalizableString ESCPOS_AUTHORIZATION_DISCOUNT_TYPE_L21 = Res.L("ESCPOS_AUTHORIZATION_DISCOUNT_TYPE_L21", "Tipo:                ");
        public static readonly LocalizableString ESCPOS_AUTHORIZATION_CASH_DISCOUNT_L21 = Res.L("ESCPOS_AUTHORIZATION_CASH_DISCOUNT_L21", "Importe:             ");
        public static readonly LocalizableString ESCPOS_AUTHORIZATION_AUTHORIZER_L21 = Res.L("ESCPOS_AUTHORIZATION_AUTHORIZER_L21", "Autorizado por:      ");
        public static readonly LocalizableString ESCPOS_AUTHORIZATION_SIGNATURE_L21 = Res.L("ESCPOS_AUTHORIZATION_SIGNATURE_L21", "Firma:               ");
        public static readonly LocalizableString ESCPOS_AUTHORIZATION_APPLIED_ON_L21 = Res.L("ESCPOS_AUTHORIZATION_APPLIED_ON_L21", "Aplicado sobre:      ");
        /// <summary>
        /// An 11-wide label. The operation number is printed straight after it, so the trailing
        /// spaces act as the gap between label and value.
        /// </summary>
        public static readonly LocalizableString ESCPOS_AUTHORIZATION_OPERATION_NUMBER_L11 = Res.L("ESCPOS_AUTHORIZATION_OPERATION_NUMBER_L11", "Nº Op.:    ");
        /// <summary>
        /// This label is in upper case and has no colon, unlike the other L21 labels. 'CÓDIGO
        /// AUTORIZACIÓN' is 19 characters, so only two spaces of padding are left before column 22.
        /// </summary>
        public static readonly LocalizableString ESCPOS_AUTHORIZATION_CODE_L21 = Res.L("ESCPOS_AUTHORIZATION_CODE_L21", "CÓDIGO AUTORIZACIÓN  ");
        /// <summary>
        /// The line is 10 spaces, the 22-character title, then 10 spaces. With an even split, the
        /// title sits exactly in the middle of 42.
        /// </summary>
        public static readonly LocalizableString ESCPOS_ORDER_SUMMARY_C42 = Res.L("ESCPOS_ORDER_SUMMARY_C42", "          PREPARACIÓN DE PEDIDOS          ");
        /// <summary>
        /// Composite format strings. {0} is filled in by string.Format, so a translation must keep
        /// the placeholder and its braces. A literal brace has to be written doubled.
        /// </summary>
        public static readonly LocalizableString ESCPOS_LOT_NUMBER = Res.L("ESCPOS_LOT_NUMBER", "Lote: {0}");
        /// <summary>
        /// This uses the same 'Ref:' as ESCPOS_LINE_REF_R10 and ESCPOS_LINE_REF_R11 further down,
        /// but as an unpadded format string. Those fixed-width versions take no placeholder.
        /// </summary>
        public static readonly LocalizableString ESCPOS_LINE_REF = Res.L("ESCPOS_LINE_REF", "Ref: {0}");
        public static readonly LocalizableString ESCPOS_LINE_CONSUMED_COUPON = Res.L("ESCPOS_LINE_CONSUMED_COUPON", "Entrada: {0}");
        /// <summary>
        /// One centred version exists per paper width: 42, 32, 48, 56 and 64 characters. A
        /// translation must fill each width with its own padding. For example, the 42-wide line is
        /// 10 spaces, the 23-character message, then 9 spaces.
        /// </summary>
        public static readonly LocalizableString ESCPOS_INVALID_DOCUMENT_C42 = Res.L("ESCPOS_INVALID_DOCUMENT_C42", "          - DOCUMENTO NO VÁLIDO -         ");
        /// <summary>
        /// 4 spaces, the 23-character message, then 5 spaces make 32.
        /// </summary>
        public static readonly LocalizableString ESCPOS_INVALID_DOCUMENT_C32 = Res.L("ESCPOS_INVALID_DOCUMENT_C32", "    - DOCUMENTO NO VÁLIDO -     ");
        /// <summary>
        /// 12 spaces, the message and 13 spaces make 48. The C56 and C64 lines below reach their
        /// widths with 16 and 17, and 20 and 21, spaces on the two sides.
        /// </summary>
        public static readonly LocalizableString ESCPOS_INVALID_DOCUMENT_C48 = Res.L("ESCPOS_INVALID_DOCUMENT_C48", "            - DOCUMENTO NO VÁLIDO -             ");
        public static readonly LocalizableString ESCPOS_INVALID_DOCUMENT_C56 = Res.L("ESCPOS_INVALID_DOCUMENT_C56", "                - DOCUMENTO NO VÁLIDO -                 ");
        public static readonly LocalizableString ESCPOS_INVALID_DOCUMENT_C64 = Res.L("ESCPOS_INVALID_DOCUMENT_C64", "                    - DOCUMENTO NO VÁLIDO -                     ");
        /// <summary>
        /// Column headers whose word positions match the right-aligned numbers printed below. Here
        /// "Cant." ends at column 25 and "Total" ends at column 42.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TRAINING_SESSION_DOCUMENTS_HEADER_L42 = Res.L("ESCPOS_TRAINING_SESSION_DOCUMENTS_HEADER_L42", "Documentos          Cant.            Total");
        /// <summary>
        /// 'Cobros' is four characters shorter than 'Documentos', and four extra spaces make up the
        /// difference. 'Cant.' and 'Total' therefore end at columns 25 and 42, as in the header
        /// above.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TRAINING_SESSION_PAYMENTS_HEADER_L42 = Res.L("ESCPOS_TRAINING_SESSION_PAYMENTS_HEADER_L42", "Cobros              Cant.            Total");
        /// <summary>
        /// This text has no width suffix and no padding. It has the same default as
        /// SQL_INVOICE_CLM, under a separate key.
        /// </summary>
        public static readonly LocalizableString ESCPOS_INVOICE = Res.L("ESCPOS_INVOICE", "Factura");
        /// <summary>
        /// The letters X and Z mark the partial and the global cash report. They are part of the
        /// centred 42-character title.
        /// </summary>
        public static readonly LocalizableString ESCPOS_PARTIAL_BALANCE_TITLE_C42 = Res.L("ESCPOS_PARTIAL_BALANCE_TITLE_C42", "      X -Informe de Caja Parcial - X      ");
        /// <summary>
        /// 'Punto de Venta:' is 15 characters, and 5 spaces bring it to 20. Text appended right
        /// after it starts at column 21, the same column as after ESCPOS_BUSINESS_DAY_L20 and the
        /// other L20 labels that follow.
        /// </summary>
        public static readonly LocalizableString ESCPOS_POS_L20 = Res.L("ESCPOS_POS_L20", "Punto de Venta:     ");
        public static readonly LocalizableString ESCPOS_BUSINESS_DAY_L20 = Res.L("ESCPOS_BUSINESS_DAY_L20", "Fecha de Negocio:   ");
        public static readonly LocalizableString ESCPOS_FROM_L20 = Res.L("ESCPOS_FROM_L20", "Desde:              ");
        public static readonly LocalizableString ESCPOS_TO_L20 = Res.L("ESCPOS_TO_L20", "Hasta:              ");
        /// <summary>
        /// 'Usuario Apertura:' is 17 characters plus 3 spaces, and 'Usuario Cierre:' on the next
        /// line is 15 plus 5. Both are 20.
        /// </summary>
        public static readonly LocalizableString ESCPOS_OPENER_USER_L20 = Res.L("ESCPOS_OPENER_USER_L20", "Usuario Apertura:   ");
        public static readonly LocalizableString ESCPOS_CLOSER_USER_L20 = Res.L("ESCPOS_CLOSER_USER_L20", "Usuario Cierre:     ");
        /// <summary>
        /// This label is one wider than the L20 labels above it. 'Saldo Inicial:' is 14 characters
        /// plus 7 spaces, so its value starts at column 22, not 21.
        /// </summary>
        public static readonly LocalizableString ESCPOS_INITIAL_AMOUNT_L21 = Res.L("ESCPOS_INITIAL_AMOUNT_L21", "Saldo Inicial:       ");
        /// <summary>
        /// Labels of 20, 21 and 30 characters fix where the amount starts on the line. Lines in the
        /// same report share a width so their values line up vertically.
        /// </summary>
        public static readonly LocalizableString ESCPOS_REGISTERED_SALES_L30 = Res.L("ESCPOS_REGISTERED_SALES_L30", "Ventas Registradas:           ");
        public static readonly LocalizableString ESCPOS_VERIFICATION_CODE_L15 = Res.L("ESCPOS_VERIFICATION_CODE_L15", "Cód. Seguridad: ");
        /// <summary>
        /// 'Ingresos en Caja:' is 17 characters plus 13 spaces. Together with
        /// ESCPOS_REGISTERED_SALES_L30 and ESCPOS_CASHDRAWER_EXPENSES_L30, it places values at
        /// column 31.
        /// </summary>
        public static readonly LocalizableString ESCPOS_CASHDRAWER_INCOMES_L30 = Res.L("ESCPOS_CASHDRAWER_INCOMES_L30", "Ingresos en Caja:             ");
        public static readonly LocalizableString ESCPOS_CASHDRAWER_EXPENSES_L30 = Res.L("ESCPOS_CASHDRAWER_EXPENSES_L30", "Gastos de Caja:               ");
        /// <summary>
        /// 'Saldo Final:' is 12 characters, and 9 spaces make 21. That matches
        /// ESCPOS_INITIAL_AMOUNT_L21, so the opening and closing balances share a value column.
        /// </summary>
        public static readonly LocalizableString ESCPOS_CASHDRAWER_END_AMOUNT_L21 = Res.L("ESCPOS_CASHDRAWER_END_AMOUNT_L21", "Saldo Final:         ");
        /// <summary>
        /// This section title is left-aligned: 'ARQUEO DE CAJA' is 14 characters, and 28 spaces
        /// make a full 42-character line, as most of the upper-case L42 section titles do.
        /// </summary>
        public static readonly LocalizableString ESCPOS_PAYMENT_METHOD_BALANCE_L42 = Res.L("ESCPOS_PAYMENT_METHOD_BALANCE_L42", "ARQUEO DE CAJA                            ");
        /// <summary>
        /// Cash count header. Teórico, Real and Desc. must end at the right edges of the three
        /// amount columns printed under them.
        /// </summary>
        public static readonly LocalizableString ESCPOS_PAYMENT_METHOD_BALANCE_HEADER_L42 = Res.L("ESCPOS_PAYMENT_METHOD_BALANCE_HEADER_L42", "F.Pago          Teórico      Real    Desc.");
        /// <summary>
        /// 'Total:' and seven spaces make 13, so a value written straight after it starts at column
        /// 14.
        /// </summary>
        public static readonly LocalizableString ESCPOS_PAYMENT_METHOD_BALANCE_TOTAL_L13 = Res.L("ESCPOS_PAYMENT_METHOD_BALANCE_TOTAL_L13", "Total:       ");
        public static readonly LocalizableString ESCPOS_TOTAL_TAXES_L21 = Res.L("ESCPOS_TOTAL_TAXES_L21", "Impuestos Totales:   ");
        /// <summary>
        /// 'Propinas Registradas:' is exactly 21 characters, so it has no padding. Its value
        /// follows the colon with no gap unless one is added when the line is built.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL_TIPS_L21 = Res.L("ESCPOS_TOTAL_TIPS_L21", "Propinas Registradas:");
        public static readonly LocalizableString ESCPOS_TOTAL_SALES_L21 = Res.L("ESCPOS_TOTAL_SALES_L21", "Total Facturas:      ");
        public static readonly LocalizableString ESCPOS_TOTAL_DELIVERY_NOTES_L21 = Res.L("ESCPOS_TOTAL_DELIVERY_NOTES_L21", "Total Albaranes:     ");
        public static readonly LocalizableString ESCPOS_TOTAL_SALES_ORDERS_L21 = Res.L("ESCPOS_TOTAL_SALES_ORDERS_L21", "Total Pedidos:       ");
        /// <summary>
        /// The leading '- ' is part of the text and counts toward the width. '- Ventas:' is 9
        /// characters plus 12 spaces, and '- Devoluciones:' on the next line is 15 plus 6. Both are
        /// 21.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL_INVOICES_L21 = Res.L("ESCPOS_TOTAL_INVOICES_L21", "- Ventas:            ");
        public static readonly LocalizableString ESCPOS_TOTAL_REFUNDS_L21 = Res.L("ESCPOS_TOTAL_REFUNDS_L21", "- Devoluciones:      ");
        /// <summary>
        /// 'Global' is one letter shorter than 'Parcial', so this title has one more trailing space
        /// than the X title: 6 spaces, 29 characters, then 7 spaces.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL_BALANCE_TITLE_C42 = Res.L("ESCPOS_TOTAL_BALANCE_TITLE_C42", "      Z -Informe de Caja Global - Z       ");
        /// <summary>
        /// The line is 9 spaces, the 24-character title, then 9 spaces, which makes 42.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TRAINING_SESSION_TITLE_C42 = Res.L("ESCPOS_TRAINING_SESSION_TITLE_C42", "         - Resumen de Formación -         ");
        public static readonly LocalizableString ESCPOS_OPEN_DAY_DATE_L20 = Res.L("ESCPOS_OPEN_DAY_DATE_L20", "Inicio de Jornada:  ");
        /// <summary>
        /// The key names products, but the default text heads sales by family, and the text is what
        /// prints. 18 characters plus 24 spaces make 42.
        /// </summary>
        public static readonly LocalizableString ESCPOS_SALES_BY_PRODUCT_L42 = Res.L("ESCPOS_SALES_BY_PRODUCT_L42", "VENTAS POR FAMILIA                        ");
        /// <summary>
        /// The leading blanks reserve room for the family or product name printed on each row. Only
        /// the two numeric columns have headings.
        /// </summary>
        public static readonly LocalizableString ESCPOS_PRODUCT_SALES_HEADER_L42 = Res.L("ESCPOS_PRODUCT_SALES_HEADER_L42", "                       Cant.         Total");
        public static readonly LocalizableString ESCPOS_DELIVERY_PERSONS_STATUS_L42 = Res.L("ESCPOS_DELIVERY_PERSONS_STATUS_L42", "ESTADO DE REPARTIDORES                    ");
        /// <summary>
        /// 'Repartidor' and 9 spaces fill the first 19 columns. 'En Rep.' ends at column 26,
        /// 'Entr.' at 33 and 'Caja' at 42.
        /// </summary>
        public static readonly LocalizableString ESCPOS_DELIVERY_PERSONS_STATUS_HEADER_L42 = Res.L("ESCPOS_DELIVERY_PERSONS_STATUS_HEADER_L42", "Repartidor         En Rep.  Entr.     Caja");
        /// <summary>
        /// 'Nº Fra. Simp.:' is 14 characters, with 'Nº' counting as two, plus 6 spaces to make 20.
        /// ESCPOS_TOTAL_BASICREFUND_L20 uses the same 14-plus-6 split.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL_TICKETS_L20 = Res.L("ESCPOS_TOTAL_TICKETS_L20", "Nº Fra. Simp.:      ");
        /// <summary>
        /// This is one of the few 42-labelled section titles that are not padded to 42 characters.
        /// Anything that relies on the length should measure the text, not the suffix.
        /// </summary>
        public static readonly LocalizableString ESCPOS_SALES_BY_USER_L42 = Res.L("ESCPOS_SALES_BY_USER_L42", "VENTAS POR USUARIO");
        /// <summary>
        /// 'COBROS POR USUARIO' is 18 characters plus 24 spaces. Unlike the sales title above, this
        /// title and the user and sale-centre titles after it are padded to 42.
        /// </summary>
        public static readonly LocalizableString ESCPOS_PAYMENTS_BY_USER_L42 = Res.L("ESCPOS_PAYMENTS_BY_USER_L42", "COBROS POR USUARIO                        ");
        public static readonly LocalizableString ESCPOS_TIPS_BY_PAYMENT_METHOD_L42 = Res.L("ESCPOS_TIPS_BY_PAYMENT_METHOD_L42", "PROPINAS POR FORMA DE PAGO                ");
        public static readonly LocalizableString ESCPOS_INVITATIONS_BY_USER_L42 = Res.L("ESCPOS_INVITATIONS_BY_USER_L42", "INVITACIONES POR USUARIO                  ");
        public static readonly LocalizableString ESCPOS_TABLE_COMPANIONS_BY_SALE_CENTER_L42 = Res.L("ESCPOS_TABLE_COMPANIONS_BY_SALE_CENTER_L42", "COMENSALES POR CENTRO DE VENTA            ");
        public static readonly LocalizableString ESCPOS_TABLE_SALES_BY_SALE_CENTER_L42 = Res.L("ESCPOS_TABLE_SALES_BY_SALE_CENTER_L42", "VENTAS POR CENTRO DE VENTA                ");
        public static readonly LocalizableString ESCPOS_CANCELLATIONS_BY_USER_L42 = Res.L("ESCPOS_CANCELLATIONS_BY_USER_L42", "CANCELACIONES POR USUARIO                 ");
        /// <summary>
        /// Header for per-user sales counts (cancelled, returned, sold) and the total. The
        /// abbreviations keep each column label within its numeric field.
        /// </summary>
        public static readonly LocalizableString ESCPOS_USER_SALES_HEADER_L42 = Res.L("ESCPOS_USER_SALES_HEADER_L42", "             Canc. Dev. Vent.        Total");
        /// <summary>
        /// The first 16 columns carry no heading. 'Ops.' ends at column 20, 'Importe' at 31 and
        /// 'Propina' at 42.
        /// </summary>
        public static readonly LocalizableString ESCPOS_USER_PAYMENTS_HEADER_L42 = Res.L("ESCPOS_USER_PAYMENTS_HEADER_L42", "                Ops.    Importe    Propina");
        /// <summary>
        /// 'Ops.' ends at column 29 and 'Total' at 42. 'Total' at columns 38 to 42 also appears in
        /// the product sales, user sales, sale-centre, pending-operation and product-return
        /// headers.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TIPS_BY_PAYMENT_METHOD_HEADER_L42 = Res.L("ESCPOS_TIPS_BY_PAYMENT_METHOD_HEADER_L42", "                         Ops.        Total");
        /// <summary>
        /// These two headers end with a trailing space, so their Total column stops one character
        /// short of the line end.
        /// </summary>
        public static readonly LocalizableString ESCPOS_INVITATIONS_BY_USER_HEADER_L42 = Res.L("ESCPOS_INVITATIONS_BY_USER_HEADER_L42", "              Ops.     Cant.        Total ");
        /// <summary>
        /// This has the same text as the invitations header: 'Ops.' ends at column 18, 'Cant.' at
        /// 28 and 'Total' at 41.
        /// </summary>
        public static readonly LocalizableString ESCPOS_CANCELLATIONS_BY_USER_HEADER_L42 = Res.L("ESCPOS_CANCELLATIONS_BY_USER_HEADER_L42", "              Ops.     Cant.        Total ");
        /// <summary>
        /// 'Com.' ends at column 19, 'Media Com.' at 31, and 'Imp./Com.' fills columns 34 to 42.
        /// The slashes inside these headings are plain text.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TABLE_COMPANIONS_BY_SALE_CENTER_HEADER_L42 = Res.L("ESCPOS_TABLE_COMPANIONS_BY_SALE_CENTER_HEADER_L42", "               Com.  Media Com.  Imp./Com.");
        /// <summary>
        /// 'Ops.' ends at column 26 and 'Total' at 42, after 22 unlabelled columns.
        /// </summary>
        public static readonly LocalizableString ESCPOS_SALES_BY_SALE_CENTER_HEADER_L42 = Res.L("ESCPOS_SALES_BY_SALE_CENTER_HEADER_L42", "                      Ops.           Total");
        /// <summary>
        /// 'Propinas a Retirar:' is 19 characters, and 23 spaces fill the line. The L30 rows below
        /// start with two spaces, which indent 'Retiradas' and 'Pendientes' within their own field.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TIPS_L42 = Res.L("ESCPOS_TIPS_L42", "Propinas a Retirar:                       ");
        public static readonly LocalizableString ESCPOS_TIPS_EXTRACTED_L30 = Res.L("ESCPOS_TIPS_EXTRACTED_L30", "  Retiradas                   ");
        /// <summary>
        /// Two spaces, 'Pendientes' (10) and 18 spaces make 30, the same width as
        /// ESCPOS_TIPS_EXTRACTED_L30. Both amounts therefore start at column 31.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TIPS_PENDING_TO_EXTRACT_L30 = Res.L("ESCPOS_TIPS_PENDING_TO_EXTRACT_L30", "  Pendientes                  ");
        /// <summary>
        /// This label is indented by two spaces like the tip rows above, but it is 21 wide. Base
        /// and tip amounts start at column 22, while the L30 total below starts at 31.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TIPS_BY_PAYMENT_METHOD_BASE_AMOUNTS_L21 = Res.L("ESCPOS_TIPS_BY_PAYMENT_METHOD_BASE_AMOUNTS_L21", "  Importe:           ");
        public static readonly LocalizableString ESCPOS_TIPS_BY_PAYMENT_METHOD_TIPS_AMOUNTS_L21 = Res.L("ESCPOS_TIPS_BY_PAYMENT_METHOD_TIPS_AMOUNTS_L21", "  Propina:           ");
        /// <summary>
        /// '  Total:' is 8 characters plus 22 spaces. Its wider field puts the total nine columns
        /// to the right of the base and tip amounts (31 against 22).
        /// </summary>
        public static readonly LocalizableString ESCPOS_TIPS_BY_PAYMENT_METHOD_TOTAL_AMOUNT_L30 = Res.L("ESCPOS_TIPS_BY_PAYMENT_METHOD_TOTAL_AMOUNT_L30", "  Total:                      ");
        /// <summary>
        /// The L7 version drops the colon that the L8 version on the next line keeps. Both are
        /// padded with two spaces: 'Desde' (5) to 7 and 'Desde:' (6) to 8.
        /// </summary>
        public static readonly LocalizableString ESCPOS_FROM_L7 = Res.L("ESCPOS_FROM_L7", "Desde  ");
        public static readonly LocalizableString ESCPOS_FROM_L8 = Res.L("ESCPOS_FROM_L8", "Desde:  ");
        /// <summary>
        /// This is 'Total:' with three trailing spaces. ESCPOS_TOTAL_L8 and ESCPOS_TOTAL_L11
        /// further down give the same word two and five.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL_L9 = Res.L("ESCPOS_TOTAL_L9", "Total:   ");
        /// <summary>
        /// Right-aligned titles. The leading spaces push the text to the right edge of a field
        /// whose width is given by the R number. For example, R25 is 8 spaces plus the 17-character
        /// spaced-out word.
        /// </summary>
        public static readonly LocalizableString ESCPOS_CANCELLATION_MESSAGE_TITLE_R25 = Res.L("ESCPOS_CANCELLATION_MESSAGE_TITLE_R25", "        A N U L A C I O N");
        /// <summary>
        /// Short markers set before add-ins and notes on kitchen orders. The leading spaces indent
        /// them under their parent line.
        /// </summary>
        public static readonly LocalizableString ESCPOS_ORDER_WITH_R10 = Res.L("ESCPOS_ORDER_WITH_R10", "        c/");
        public static readonly LocalizableString ESCPOS_ORDER_WITH_R3 = Res.L("ESCPOS_ORDER_WITH_R3", "       +");
        public static readonly LocalizableString ESCPOS_ORDER_NOTE_R3 = Res.L("ESCPOS_ORDER_NOTE_R3", "       *");
        /// <summary>
        /// 'Ped.:' and 'Mesa:' are exactly five characters, so these L5 labels carry no padding,
        /// and a value appended to them follows the colon directly.
        /// </summary>
        public static readonly LocalizableString ESCPOS_ORDER_UPPER_CASE_L5 = Res.L("ESCPOS_ORDER_UPPER_CASE_L5", "Ped.:");
        public static readonly LocalizableString ESCPOS_TABLE_UPPER_CASE_L5 = Res.L("ESCPOS_TABLE_UPPER_CASE_L5", "Mesa:");
        /// <summary>
        /// This is the same 'Mesa:' as the L5 version, padded with four spaces to 9, matching
        /// 'Camarero:' (9) and 'Fecha:   ' (6 plus 3) on the next lines.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TABLE_UPPER_CASE_L9 = Res.L("ESCPOS_TABLE_UPPER_CASE_L9", "Mesa:    ");
        public static readonly LocalizableString ESCPOS_WAITER_UPPER_CASE_L9 = Res.L("ESCPOS_WAITER_UPPER_CASE_L9", "Camarero:");
        public static readonly LocalizableString ESCPOS_DATE_UPPER_CASE_L9 = Res.L("ESCPOS_DATE_UPPER_CASE_L9", "Fecha:   ");
        /// <summary>
        /// The line is 12 spaces, the 18-character title, then 12 spaces: an even split.
        /// </summary>
        public static readonly LocalizableString ESCPOS_FISCAL_SUMMARY_TITLE_C42 = Res.L("ESCPOS_FISCAL_SUMMARY_TITLE_C42", "            - RESUMEN FISCAL -            ");
        /// <summary>
        /// 'Empresa:' (8) and 'CIF:' (4) are padded to 12 here. ESCPOS_COMPANY_L13 and
        /// ESCPOS_CIF_L11 further down pad the same words to other widths.
        /// </summary>
        public static readonly LocalizableString ESCPOS_COMPANY_L12 = Res.L("ESCPOS_COMPANY_L12", "Empresa:    ");
        public static readonly LocalizableString ESCPOS_CIF_L12 = Res.L("ESCPOS_CIF_L12", "CIF:        ");
        /// <summary>
        /// 'Fecha de Impresión:' is 19 characters, with 'ó' counting as one, which leaves one space
        /// before the value.
        /// </summary>
        public static readonly LocalizableString ESCPOS_PRINT_DATE_L20 = Res.L("ESCPOS_PRINT_DATE_L20", "Fecha de Impresión: ");
        public static readonly LocalizableString ESCPOS_DATE_L6 = Res.L("ESCPOS_DATE_L6", "Fecha:");
        /// <summary>
        /// 'Nº Operac.:' fills all 11 characters, so this R11 text has no leading spaces.
        /// ESCPOS_TO_R11 on the next line reaches 11 with five leading spaces before 'Hasta:'.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL_TICKETS_R11 = Res.L("ESCPOS_TOTAL_TICKETS_R11", "Nº Operac.:");
        public static readonly LocalizableString ESCPOS_TO_R11 = Res.L("ESCPOS_TO_R11", "     Hasta:");
        /// <summary>
        /// Fiscal summary column headers. Gr. and Grupo refer to the tax group. Base, Cuota and
        /// Total end where the right-aligned amounts end.
        /// </summary>
        public static readonly LocalizableString ESCPOS_FISCAL_SUMMARY_TICKET_SECTION_HEADER_L42 = Res.L("ESCPOS_FISCAL_SUMMARY_TICKET_SECTION_HEADER_L42", "Nº Op.  Gr.       Base    Cuota      Total");
        /// <summary>
        /// 'Cuota' and 'Total' end at columns 31 and 42, as in the ticket section header above, but
        /// 'Base' ends at 20 instead of 22.
        /// </summary>
        public static readonly LocalizableString ESCPOS_FISCAL_SUMMARY_TAX_SECTION_HEADER_L42 = Res.L("ESCPOS_FISCAL_SUMMARY_TAX_SECTION_HEADER_L42", "Grupo           Base      Cuota      Total");
        /// <summary>
        /// 'TOTAL:' (6) is right-aligned in 10 by four leading spaces.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL_UPPER_CASE_R10 = Res.L("ESCPOS_TOTAL_UPPER_CASE_R10", "    TOTAL:");
        /// <summary>
        /// The line is 10 spaces, the 21-character title, then 11 spaces, so the odd space goes on
        /// the right.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TICKET_SUMMARY_TITLE_C42 = Res.L("ESCPOS_TICKET_SUMMARY_TITLE_C42", "          - Informe de Ventas -           ");
        /// <summary>
        /// This is a bracketed section title: '[ Parámetros ]' is 14 characters, and 28 spaces fill
        /// the line. ESCPOS_SUMMARY_L42 uses the same brackets for '[ Resumen ]', with 31 spaces.
        /// </summary>
        public static readonly LocalizableString ESCPOS_PARAMS_L42 = Res.L("ESCPOS_PARAMS_L42", "[ Parámetros ]                            ");
        /// <summary>
        /// 'Tipo' starts at column 12, after 'Opera.' and five spaces. 'Base' ends at column 27 and
        /// 'Total' at 42.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TICKET_SUMMARY_BODY_HEADER_L42 = Res.L("ESCPOS_TICKET_SUMMARY_BODY_HEADER_L42", "Opera.     Tipo        Base          Total");
        /// <summary>
        /// 'Nº Cancelaciones:' is 17 characters plus 3 spaces. Together with the L20 totals below,
        /// it puts the values at column 21.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL_CANCELLATIONS_L20 = Res.L("ESCPOS_TOTAL_CANCELLATIONS_L20", "Nº Cancelaciones:   ");
        public static readonly LocalizableString ESCPOS_TOTAL_INVOICES_L20 = Res.L("ESCPOS_TOTAL_INVOICES_L20", "Nº Facturas:        ");
        public static readonly LocalizableString ESCPOS_TOTAL_NET_AMOUNT_L20 = Res.L("ESCPOS_TOTAL_NET_AMOUNT_L20", "Total:              ");
        public static readonly LocalizableString ESCPOS_TOTAL_PREPAID_AMOUNT_L20 = Res.L("ESCPOS_TOTAL_PREPAID_AMOUNT_L20", "Cobrado:            ");
        public static readonly LocalizableString ESCPOS_TOTAL_PENDING_AMOUNT_L20 = Res.L("ESCPOS_TOTAL_PENDING_AMOUNT_L20", "Pendiente:          ");
        public static readonly LocalizableString ESCPOS_TOTAL_GROSS_AMOUNT_L20 = Res.L("ESCPOS_TOTAL_GROSS_AMOUNT_L20", "Total Base:         ");
        public static readonly LocalizableString ESCPOS_SUMMARY_L42 = Res.L("ESCPOS_SUMMARY_L42", "[ Resumen ]                               ");
        public static readonly LocalizableString ESCPOS_TOTAL_L8 = Res.L("ESCPOS_TOTAL_L8", "Total:  ");
        /// <summary>
        /// 'Nº Pedido:' is exactly 10 characters, so it needs no padding. ESCPOS_ORDER_NUMBER_L8 on
        /// the next line shortens it to 'Nº Ped.:' to fit 8.
        /// </summary>
        public static readonly LocalizableString ESCPOS_ORDER_NUMBER_L10 = Res.L("ESCPOS_ORDER_NUMBER_L10", "Nº Pedido:");
        public static readonly LocalizableString ESCPOS_ORDER_NUMBER_L8 = Res.L("ESCPOS_ORDER_NUMBER_L8", "Nº Ped.:");
        public static readonly LocalizableString ESCPOS_ORDER_DATE_L8 = Res.L("ESCPOS_ORDER_DATE_L8", "Fecha:  ");
        /// <summary>
        /// Key and text are used as they stand. The printed width comes from the text itself.
        /// </summary>
        public static readonly LocalizableString ESCPOS_ORDER_DELIVERY_DATE_DATE_L8 = Res.L("ESCPOS_ORDER_DELIVERY_DATE_DATE_L8", "F. Ent.:  ");
        /// <summary>
        /// 'Opera.:' is exactly 7 characters, so it fills the R7 field without leading spaces.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TICKET_R7 = Res.L("ESCPOS_TICKET_R7", "Opera.:");
        /// <summary>
        /// 'Producto' sits at columns 9 to 16, and 'Importe' ends at column 42, so the amount
        /// heading's right edge is the end of the line.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TICKET_WITHOUT_COMPANY_LINES_HEADER_L42 = Res.L("ESCPOS_TICKET_WITHOUT_COMPANY_LINES_HEADER_L42", "Uds.    Producto                   Importe");
        /// <summary>
        /// Total line labels for tickets. One version exists for each remaining width left for the
        /// amount: 28, 23 and so on.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL_VAT_INCLUDED_L28 = Res.L("ESCPOS_TOTAL_VAT_INCLUDED_L28", "Total (Impuestos Incl.)     ");
        /// <summary>
        /// 'Prop. Regis.' is 12 characters, and two spaces bring it to 14. It is the narrowest
        /// registered-tip label, matching ESCPOS_TOTAL_SUGGESTED_TIP_L14 below.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL_REGISTERED_TIP_L14 = Res.L("ESCPOS_TOTAL_REGISTERED_TIP_L14", "Prop. Regis.  ");
        /// <summary>
        /// The same tip labels exist in several widths (7 to 33), picked to fit the room beside the
        /// amount on each paper width. Shorter widths use abbreviations such as "Prop. Sug.".
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL_SUGGESTED_TIP_L7 = Res.L("ESCPOS_TOTAL_SUGGESTED_TIP_L7", "Propina");
        /// <summary>
        /// The L7 version above is just 'Propina', with no room for 'Sugerida'. 'Prop. Sug.' is 10
        /// characters plus 4 spaces.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL_SUGGESTED_TIP_L14 = Res.L("ESCPOS_TOTAL_SUGGESTED_TIP_L14", "Prop. Sug.    ");
        /// <summary>
        /// 'Propina Sugerida' is 16 characters. The L22, L26, L30 and L33 versions add 6, 10, 14
        /// and 17 spaces.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL_SUGGESTED_TIP_L22 = Res.L("ESCPOS_TOTAL_SUGGESTED_TIP_L22", "Propina Sugerida      ");
        public static readonly LocalizableString ESCPOS_TOTAL_SUGGESTED_TIP_L26 = Res.L("ESCPOS_TOTAL_SUGGESTED_TIP_L26", "Propina Sugerida          ");
        public static readonly LocalizableString ESCPOS_TOTAL_SUGGESTED_TIP_L30 = Res.L("ESCPOS_TOTAL_SUGGESTED_TIP_L30", "Propina Sugerida              ");
        public static readonly LocalizableString ESCPOS_TOTAL_SUGGESTED_TIP_L33 = Res.L("ESCPOS_TOTAL_SUGGESTED_TIP_L33", "Propina Sugerida                 ");
        /// <summary>
        /// 'Propina Registrada' is 18 characters, with 4 spaces added here. The L26, L30 and L33
        /// versions add 8, 12 and 15.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL_REGISTERED_TIP_L22 = Res.L("ESCPOS_TOTAL_REGISTERED_TIP_L22", "Propina Registrada    ");
        public static readonly LocalizableString ESCPOS_TOTAL_REGISTERED_TIP_L26 = Res.L("ESCPOS_TOTAL_REGISTERED_TIP_L26", "Propina Registrada        ");
        public static readonly LocalizableString ESCPOS_TOTAL_REGISTERED_TIP_L28 = Res.L("ESCPOS_TOTAL_REGISTERED_TIP_L28", "Propina Registrada ");
        public static readonly LocalizableString ESCPOS_TOTAL_REGISTERED_TIP_L30 = Res.L("ESCPOS_TOTAL_REGISTERED_TIP_L30", "Propina Registrada            ");
        public static readonly LocalizableString ESCPOS_TOTAL_REGISTERED_TIP_L33 = Res.L("ESCPOS_TOTAL_REGISTERED_TIP_L33", "Propina Registrada               ");
        /// <summary>
        /// Label for the tax applied to the tip, in the same widths as the tip labels above.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL_TIP_TAX_PERCENTAGE_L14 = Res.L("ESCPOS_TOTAL_TIP_TAX_PERCENTAGE_L14", "Imp. Prop.    ");
        /// <summary>
        /// 'Impuesto Propina' is 16 characters, as long as 'Propina Sugerida', so each width pads
        /// it exactly like the suggested-tip label of the same width. The L14 form 'Imp. Prop.' is
        /// 10 plus 4.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL_TIP_TAX_PERCENTAGE_L22 = Res.L("ESCPOS_TOTAL_TIP_TAX_PERCENTAGE_L22", "Impuesto Propina      ");
        public static readonly LocalizableString ESCPOS_TOTAL_TIP_TAX_PERCENTAGE_L26 = Res.L("ESCPOS_TOTAL_TIP_TAX_PERCENTAGE_L26", "Impuesto Propina          ");
        public static readonly LocalizableString ESCPOS_TOTAL_TIP_TAX_PERCENTAGE_L30 = Res.L("ESCPOS_TOTAL_TIP_TAX_PERCENTAGE_L30", "Impuesto Propina              ");
        public static readonly LocalizableString ESCPOS_TOTAL_TIP_TAX_PERCENTAGE_L33 = Res.L("ESCPOS_TOTAL_TIP_TAX_PERCENTAGE_L33", "Impuesto Propina                 ");
        /// <summary>
        /// 'Total Prop.' (11) plus 12 spaces makes 23. The L30 version spells out 'Total Propina'
        /// (13) and adds 17 spaces.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL_TIP_NET_AMOUNT_L23 = Res.L("ESCPOS_TOTAL_TIP_NET_AMOUNT_L23", "Total Prop.            ");
        public static readonly LocalizableString ESCPOS_TOTAL_TIP_NET_AMOUNT_L30 = Res.L("ESCPOS_TOTAL_TIP_NET_AMOUNT_L30", "Total Propina                 ");
        /// <summary>
        /// 'Total (Propina Incl.)' is 21 characters. Seven spaces make 28 here, and two make 23 in
        /// ESCPOS_TOTAL_WITH_TIP_L23.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL_WITH_TIP_L28 = Res.L("ESCPOS_TOTAL_WITH_TIP_L28", "Total (Propina Incl.)       ");
        /// <summary>
        /// 'Propina Registrada' (18) plus 5 spaces gives a 23-wide label, matching the L23 total
        /// with tip on the next line.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL_REGISTERED_TIP_L23 = Res.L("ESCPOS_TOTAL_REGISTERED_TIP_L23", "Propina Registrada     ");
        public static readonly LocalizableString ESCPOS_TOTAL_WITH_TIP_L23 = Res.L("ESCPOS_TOTAL_WITH_TIP_L23", "Total (Propina Incl.)  ");
        /// <summary>
        /// Marks a free line on the ticket. The R9 and R6 (".INVI.") versions fit the space left on
        /// wide and narrow paper.
        /// </summary>
        public static readonly LocalizableString ESCPOS_INVITED_LINE_R9 = Res.L("ESCPOS_INVITED_LINE_R9", " INVITADO");
        /// <summary>
        /// A leading space and 'c.' make 3. ESCPOS_LINE_ADDIN_R6 further down puts four spaces
        /// before the same 'c.'.
        /// </summary>
        public static readonly LocalizableString ESCPOS_LINE_ADDIN_R3 = Res.L("ESCPOS_LINE_ADDIN_R3", " c.");
        /// <summary>
        /// Six spaces and an asterisk make 7. ESCPOS_LINE_NOTE_R5 further down uses four spaces
        /// before the asterisk.
        /// </summary>
        public static readonly LocalizableString ESCPOS_LINE_NOTE_R7 = Res.L("ESCPOS_LINE_NOTE_R7", "      *");
        /// <summary>
        /// This is seven spaces, then 'Dto:' (4). ESCPOS_LINE_DISCOUNT_R9 drops the colon and uses
        /// six spaces, and ESCPOS_TICKET_DISCOUNT_R6 keeps the colon with two.
        /// </summary>
        public static readonly LocalizableString ESCPOS_LINE_DISCOUNT_R11 = Res.L("ESCPOS_LINE_DISCOUNT_R11", "       Dto:");
        /// <summary>
        /// 'Entregado:' is 10 characters plus 2 spaces. The narrow L5 forms shorten it to 'Entr:',
        /// and shorten 'Cambio:' from ESCPOS_CHANGE_AMOUNT_L10 to 'Camb:'.
        /// </summary>
        public static readonly LocalizableString ESCPOS_PAID_AMOUNT_L12 = Res.L("ESCPOS_PAID_AMOUNT_L12", "Entregado:  ");
        public static readonly LocalizableString ESCPOS_CHANGE_AMOUNT_L10 = Res.L("ESCPOS_CHANGE_AMOUNT_L10", "Cambio:   ");
        /// <summary>
        /// 'Base:' (5) is padded to 9 here, to 7 on the next line, and left bare in
        /// ESCPOS_BASE_AMOUNT_L5.
        /// </summary>
        public static readonly LocalizableString ESCPOS_BASE_AMOUNT_L9 = Res.L("ESCPOS_BASE_AMOUNT_L9", "Base:    ");
        public static readonly LocalizableString ESCPOS_BASE_AMOUNT_L7 = Res.L("ESCPOS_BASE_AMOUNT_L7", "Base:  ");
        /// <summary>
        /// 'Cuota:' is exactly 6 characters, so this R6 text and the later ESCPOS_CUOTA_AMOUNT_L6
        /// are identical. A translation shorter than 6 needs leading spaces here but trailing
        /// spaces in the L6 key.
        /// </summary>
        public static readonly LocalizableString ESCPOS_CUOTA_AMOUNT_R6 = Res.L("ESCPOS_CUOTA_AMOUNT_R6", "Cuota:");
        /// <summary>
        /// This is eight spaces, then 'Recargo:' (8). ESCPOS_SURCHARGE_AMOUNT_R13 uses five spaces
        /// for a 13-wide field.
        /// </summary>
        public static readonly LocalizableString ESCPOS_SURCHARGE_AMOUNT_R16 = Res.L("ESCPOS_SURCHARGE_AMOUNT_R16", "        Recargo:");
        /// <summary>
        /// Tax summary headers, one per paper width (32, 42, 45, 48, 56, 64). The column ends line
        /// up with the base, tax, surcharge and total amounts printed below.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TAX_SUMMARY_HEADER_L42 = Res.L("ESCPOS_TAX_SUMMARY_HEADER_L42", "      Base  Impuestos   Recargo      Total");
        /// <summary>
        /// 'Total:' is 6 characters. The R11, R13 and R15 versions put 5, 7 and 9 spaces before it,
        /// R9 puts 3, and R6 has none, so in each of them the colon ends the field.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL_R11 = Res.L("ESCPOS_TOTAL_R11", "     Total:");
        public static readonly LocalizableString ESCPOS_TOTAL_R13 = Res.L("ESCPOS_TOTAL_R13", "       Total:");
        public static readonly LocalizableString ESCPOS_TOTAL_R15 = Res.L("ESCPOS_TOTAL_R15", "         Total:");
        public static readonly LocalizableString ESCPOS_TOTAL_R6 = Res.L("ESCPOS_TOTAL_R6", "Total:");
        /// <summary>
        /// 'Cliente:' and 'NIF/CIF:' are both 8 characters. They are padded with 5 spaces to 13
        /// here and left bare in the L8 versions further down.
        /// </summary>
        public static readonly LocalizableString ESCPOS_CUSTOMER_L13 = Res.L("ESCPOS_CUSTOMER_L13", "Cliente:     ");
        public static readonly LocalizableString ESCPOS_NIF_CIF_L13 = Res.L("ESCPOS_NIF_CIF_L13", "NIF/CIF:     ");
        public static readonly LocalizableString ESCPOS_PHONE_L8 = Res.L("ESCPOS_PHONE_L8", "Tlf.:");
        public static readonly LocalizableString ESCPOS_NOTES_L8 = Res.L("ESCPOS_NOTES_L8", "Notas: ");
        /// <summary>
        /// 'Dom.:' (5) plus 3 spaces makes 8. 'Pob.:' on the next line is padded the same way, and
        /// the L4 forms drop the full stop to 'Dom:' and 'Pob:'.
        /// </summary>
        public static readonly LocalizableString ESCPOS_ADDRESS_L8 = Res.L("ESCPOS_ADDRESS_L8", "Dom.:   ");
        public static readonly LocalizableString ESCPOS_CITY_L8 = Res.L("ESCPOS_CITY_L8", "Pob.:   ");
        /// <summary>
        /// This is 'CP:' plus two spaces. ESCPOS_ZIP_CODE_L3 is the bare 'CP:'.
        /// </summary>
        public static readonly LocalizableString ESCPOS_ZIP_CODE_L5 = Res.L("ESCPOS_ZIP_CODE_L5", "CP:  ");
        public static readonly LocalizableString ESCPOS_INVOICE_L13 = Res.L("ESCPOS_INVOICE_L13", "Factura:     ");
        public static readonly LocalizableString ESCPOS_CIF_L11 = Res.L("ESCPOS_CIF_L11", "CIF:       ");
        /// <summary>
        /// 'Fecha Fra.:' is 11 characters plus 7 spaces, which makes 18.
        /// </summary>
        public static readonly LocalizableString ESCPOS_INVOICE_DATE_L18 = Res.L("ESCPOS_INVOICE_DATE_L18", "Fecha Fra.:       ");
        /// <summary>
        /// 'Nº Oper.:' fills 9 exactly. Related labels appear as 'Nº Op.:' padded to 11, 'Nº Op. '
        /// at 7 and 'NºOp:' at 5 further down.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TICKET_L9 = Res.L("ESCPOS_TICKET_L9", "Nº Oper.:");
        /// <summary>
        /// Shown on tickets that are still unpaid. The trailing padding fills the line after the
        /// marker.
        /// </summary>
        public static readonly LocalizableString ESCPOS_PENDING_TICKET = Res.L("ESCPOS_PENDING_TICKET", ">> PENDIENTE DE PAGO            ");
        /// <summary>
        /// Two spaces and 'Total/Comensal:' (15) make 17. The R12 form shortens it to
        /// 'Total/Comen:', which fills 12 with no spaces.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL_BY_TABLE_COMPANION_R17 = Res.L("ESCPOS_TOTAL_BY_TABLE_COMPANION_R17", "  Total/Comensal:");
        /// <summary>
        /// 'Comensales:' is exactly 11 characters. ESCPOS_TABLE_COMPANIONS_L6 shortens it to
        /// 'Comen:'.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TABLE_COMPANIONS_L11 = Res.L("ESCPOS_TABLE_COMPANIONS_L11", "Comensales:");
        public static readonly LocalizableString ESCPOS_TICKET_DISCOUNT_R6 = Res.L("ESCPOS_TICKET_DISCOUNT_R6", "  Dto:");
        public static readonly LocalizableString ESCPOS_COMPANY_L13 = Res.L("ESCPOS_COMPANY_L13", "Empresa:     ");
        public static readonly LocalizableString ESCPOS_TICKET_L11 = Res.L("ESCPOS_TICKET_L11", "Nº Op.:    ");
        public static readonly LocalizableString ESCPOS_CIF_L5 = Res.L("ESCPOS_CIF_L5", "CIF: ");
        /// <summary>
        /// 17 spaces and 'Nº Pedido:' (10) make 27. ESCPOS_ORDER_NUMBER_R14 uses 4 spaces before
        /// the same text.
        /// </summary>
        public static readonly LocalizableString ESCPOS_ORDER_NUMBER_R27 = Res.L("ESCPOS_ORDER_NUMBER_R27", "                 Nº Pedido:");
        /// <summary>
        /// This header starts with 'Uds.    Producto' like the 42 version, with 'Importe' moved out
        /// to end at 48.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TICKET_WITHOUT_COMPANY_LINES_HEADER_L48 = Res.L("ESCPOS_TICKET_WITHOUT_COMPANY_LINES_HEADER_L48", "Uds.    Producto                         Importe");
        /// <summary>
        /// The 48-column header with a unit price column. It is separate from the plain 48 header
        /// because the product field is narrower to make room for the price.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TICKET_WITHOUT_COMPANY_UNIT_PRICE_LINES_HEADER_L48 = Res.L("ESCPOS_TICKET_WITHOUT_COMPANY_UNIT_PRICE_LINES_HEADER_L48", "Uds.    Producto                  Precio Importe");
        /// <summary>
        /// The quantity field is wider here, as in the gift-ticket L56 header: 'Uds.' plus six
        /// spaces, so 'Producto' starts at column 11. Both the 56 and 64 headers include a 'Precio'
        /// column, while the plain 48 header has none.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TICKET_WITHOUT_COMPANY_LINES_HEADER_L56 = Res.L("ESCPOS_TICKET_WITHOUT_COMPANY_LINES_HEADER_L56", "Uds.      Producto                     Precio    Importe");
        public static readonly LocalizableString ESCPOS_TICKET_WITHOUT_COMPANY_LINES_HEADER_L64 = Res.L("ESCPOS_TICKET_WITHOUT_COMPANY_LINES_HEADER_L64", "Uds.      Producto                             Precio    Importe");
        /// <summary>
        /// 'Base' has eight leading spaces here and in the 56 and 64 versions, against six in the
        /// 42 version. The extra width goes into the gaps between the headings.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TAX_SUMMARY_HEADER_L48 = Res.L("ESCPOS_TAX_SUMMARY_HEADER_L48", "        Base  Impuestos    Recargo         Total");
        public static readonly LocalizableString ESCPOS_TAX_SUMMARY_HEADER_L56 = Res.L("ESCPOS_TAX_SUMMARY_HEADER_L56", "        Base    Impuestos      Recargo             Total");
        public static readonly LocalizableString ESCPOS_TAX_SUMMARY_HEADER_L64 = Res.L("ESCPOS_TAX_SUMMARY_HEADER_L64", "        Base     Impuestos      Recargo                    Total");
        /// <summary>
        /// This header has no 'Producto' heading: three spaces, 'Uds.' ending at column 7, 'Precio'
        /// ending at 20 and 'Importe' ending at 42.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TICKET_WITHOUT_COMPANY_LINES_WITH_PRICE_HEADER_L42 = Res.L("ESCPOS_TICKET_WITHOUT_COMPANY_LINES_WITH_PRICE_HEADER_L42", "   Uds.       Precio               Importe");
        public static readonly LocalizableString ESCPOS_LINE_ADDIN_R6 = Res.L("ESCPOS_LINE_ADDIN_R6", "    c.");
        public static readonly LocalizableString ESCPOS_LINE_NOTE_R5 = Res.L("ESCPOS_LINE_NOTE_R5", "    *");
        /// <summary>
        /// The layout matches the 42 version, with four more spaces before 'Precio' (11 instead of
        /// 7) and two more before 'Importe' (17 instead of 15).
        /// </summary>
        public static readonly LocalizableString ESCPOS_TICKET_WITHOUT_COMPANY_LINES_WITH_PRICE_HEADER_L48 = Res.L("ESCPOS_TICKET_WITHOUT_COMPANY_LINES_WITH_PRICE_HEADER_L48", "   Uds.           Precio                 Importe");
        /// <summary>
        /// The quantity field here is 7 wide ('Uds.' plus three spaces), one less than in the 42
        /// and 48 headers, so 'Producto' starts at column 8. 'Importe' ends at 45.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TICKET_WITHOUT_COMPANY_LINES_HEADER_L45 = Res.L("ESCPOS_TICKET_WITHOUT_COMPANY_LINES_HEADER_L45", "Uds.   Producto                       Importe");
        /// <summary>
        /// The 45-wide header used for ticket lines and tax summary.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TAX_SUMMARY_HEADER_L45 = Res.L("ESCPOS_TAX_SUMMARY_HEADER_L45", "Base          Impuestos  Recargo        Total           ");
        /// <summary>
        /// The layout is the same 42 characters as ESCPOS_TICKET_SUMMARY_TITLE_C42, with the words
        /// in upper case: 10 spaces, 21 characters, then 11 spaces.
        /// </summary>
        public static readonly LocalizableString ESCPOS_SYSTEM_CLOSE_OUT_TITLE_C42 = Res.L("ESCPOS_SYSTEM_CLOSE_OUT_TITLE_C42", "          - INFORME DE VENTAS -           ");
        /// <summary>
        /// 'Nº Jornada:' fills 11 with no padding.
        /// </summary>
        public static readonly LocalizableString ESCPOS_CLOSE_OUT_NUMBER_L11 = Res.L("ESCPOS_CLOSE_OUT_NUMBER_L11", "Nº Jornada:");
        /// <summary>
        /// The leading space counts toward 13: one space plus the 12-character 'Fec.Negocio:'. Text
        /// placed directly before this label is set off from it by that space.
        /// </summary>
        public static readonly LocalizableString ESCPOS_BUSINESS_DAY_L13 = Res.L("ESCPOS_BUSINESS_DAY_L13", " Fec.Negocio:");
        /// <summary>
        /// 'Apertura: ' (9 plus 1) and 'Cierre:   ' (7 plus 3) are both 10 wide, so the two dates
        /// start at the same column.
        /// </summary>
        public static readonly LocalizableString ESCPOS_OPEN_SYSTEM_DATE_L10 = Res.L("ESCPOS_OPEN_SYSTEM_DATE_L10", "Apertura: ");
        public static readonly LocalizableString ESCPOS_CLOSE_SYSTEM_DATE_L10 = Res.L("ESCPOS_CLOSE_SYSTEM_DATE_L10", "Cierre:   ");
        /// <summary>
        /// 'VENTAS' plus 9 spaces makes 15. The upper-case section headings further down, such as
        /// ESCPOS_MOVEMENTS_L26 and ESCPOS_PAYMENTS_L26, pad to 26.
        /// </summary>
        public static readonly LocalizableString ESCPOS_SALES_L15 = Res.L("ESCPOS_SALES_L15", "VENTAS         ");
        /// <summary>
        /// Close-out header. The series, first and last operation numbers, count and amount are
        /// printed under these positions.
        /// </summary>
        public static readonly LocalizableString ESCPOS_SYSTEM_CLOSE_OUTS_HEADER_L42 = Res.L("ESCPOS_SYSTEM_CLOSE_OUTS_HEADER_L42", "Serie   Desde    Hasta    Tot      Importe");
        public static readonly LocalizableString ESCPOS_TICKET_L7 = Res.L("ESCPOS_TICKET_L7", "Nº Op. ");
        /// <summary>
        /// The first 14 columns are unlabelled. 'Base' ends at column 18, 'Cuota' at 30 and 'Total'
        /// at 42.
        /// </summary>
        public static readonly LocalizableString ESCPOS_SYSTEM_CLOSE_OUT_TAXES_HEADER_L42 = Res.L("ESCPOS_SYSTEM_CLOSE_OUT_TAXES_HEADER_L42", "              Base       Cuota       Total");
        /// <summary>
        /// 'Recargo' (7) has three leading spaces and no colon, which makes 10.
        /// </summary>
        public static readonly LocalizableString ESCPOS_SURCHARGE_R10 = Res.L("ESCPOS_SURCHARGE_R10", "   Recargo");
        /// <summary>
        /// 'MOVIMIENTOS DE CAJA' is 19 characters plus 7 spaces. 'COBROS' on the next line is
        /// padded with 20.
        /// </summary>
        public static readonly LocalizableString ESCPOS_MOVEMENTS_L26 = Res.L("ESCPOS_MOVEMENTS_L26", "MOVIMIENTOS DE CAJA       ");
        public static readonly LocalizableString ESCPOS_PAYMENTS_L26 = Res.L("ESCPOS_PAYMENTS_L26", "COBROS                    ");
        /// <summary>
        /// 'Impresión:' is exactly 10 characters, with 'ó' counting as one, so it carries no
        /// padding.
        /// </summary>
        public static readonly LocalizableString ESCPOS_PRINT_L10 = Res.L("ESCPOS_PRINT_L10", "Impresión:");
        /// <summary>
        /// 14 spaces and 'PAGO MODIFICADO' (15) make 29.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TEMPLATE_TICKET_PAYMENT_CHANGED_R29 = Res.L("ESCPOS_TEMPLATE_TICKET_PAYMENT_CHANGED_R29", "              PAGO MODIFICADO");
        /// <summary>
        /// Copy and payment-changed marks for the ESC/POS templates. The R29 and R38 texts are
        /// right-aligned in fields of that width.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TEMPLATE_TICKET_COPY = Res.L("ESCPOS_TEMPLATE_TICKET_COPY", ">> COPIA");
        /// <summary>
        /// 11 spaces and the 27-character '** GRACIAS POR SU VISITA **' make 38.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TEMPLATE_THANKS_FOOTER_R38 = Res.L("ESCPOS_TEMPLATE_THANKS_FOOTER_R38", "           ** GRACIAS POR SU VISITA **");
        public static readonly LocalizableString ESCPOS_TABLE_COMPANIONS_UPPER_CASE_L5 = Res.L("ESCPOS_TABLE_COMPANIONS_UPPER_CASE_L5", "Com.:");
        /// <summary>
        /// 'Cobros Registrados:' is 19 characters, as long as 'Ventas Registradas:', and 11 spaces
        /// bring each to 30.
        /// </summary>
        public static readonly LocalizableString ESCPOS_REGISTERED_PAYMENTS_L30 = Res.L("ESCPOS_REGISTERED_PAYMENTS_L30", "Cobros Registrados:           ");
        /// <summary>
        /// The key uses the same ESCPOS_PAID_AMOUNT stem as the L12 'Entregado:' key, but this
        /// default is 'Cobros Totales:' (15) plus 6 spaces.
        /// </summary>
        public static readonly LocalizableString ESCPOS_PAID_AMOUNT_L21 = Res.L("ESCPOS_PAID_AMOUNT_L21", "Cobros Totales:      ");
        /// <summary>
        /// 'Total Cuota:' (12) plus 8 spaces makes 20.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL_TAX_AMOUNT_L20 = Res.L("ESCPOS_TOTAL_TAX_AMOUNT_L20", "Total Cuota:        ");
        /// <summary>
        /// Major group summary headers for each paper width. "Prod." is the product count and
        /// "Uds." the units sold.
        /// </summary>
        public static readonly LocalizableString ESCPOS_MAJOR_GROUPS_HEADER_L42 = Res.L("ESCPOS_MAJOR_GROUPS_HEADER_L42", "Resumen         Prod.     Uds.     Importe");
        /// <summary>
        /// 'Prod.' ends at column 25, 'Uds.' at 34 and 'Importe' at 48.
        /// </summary>
        public static readonly LocalizableString ESCPOS_MAJOR_GROUPS_HEADER_L48 = Res.L("ESCPOS_MAJOR_GROUPS_HEADER_L48", "Resumen             Prod.     Uds.       Importe");
        /// <summary>
        /// 'Prod.' ends at column 24, 'Uds.' at 33 and 'Importe' at 45.
        /// </summary>
        public static readonly LocalizableString ESCPOS_MAJOR_GROUPS_HEADER_L45 = Res.L("ESCPOS_MAJOR_GROUPS_HEADER_L45", "Resumen            Prod.     Uds.     Importe");
        public static readonly LocalizableString ESCPOS_MAJOR_GROUPS_HEADER_L56 = Res.L("ESCPOS_MAJOR_GROUPS_HEADER_L56", "Resumen                 Prod.         Uds.       Importe");
        /// <summary>
        /// 'Tarifa:' (7) and one space make 8.
        /// </summary>
        public static readonly LocalizableString ESCPOS_PRICE_LIST_L8 = Res.L("ESCPOS_PRICE_LIST_L8", "Tarifa: ");
        public static readonly LocalizableString ESCPOS_TICKET_L5 = Res.L("ESCPOS_TICKET_L5", "NºOp:");
        /// <summary>
        /// 'Producto' sits at columns 9 to 16, as in the wider headers, and 'Importe' fills 26 to
        /// 32. The gift-ticket L32 header has the same start but no 'Importe'.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TICKET_LINES_HEADER_L32 = Res.L("ESCPOS_TICKET_LINES_HEADER_L32", "Uds.    Producto         Importe");
        /// <summary>
        /// This is the 23-character text with no padding. ESCPOS_TOTAL_VAT_INCLUDED_L28 is this
        /// text plus five spaces, so a translation that fits 23 also fits 28 once padded.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL_VAT_INCLUDED_L23 = Res.L("ESCPOS_TOTAL_VAT_INCLUDED_L23", "Total (Impuestos Incl.)");
        public static readonly LocalizableString ESCPOS_INVITED_LINE_R6 = Res.L("ESCPOS_INVITED_LINE_R6", ".INVI.");
        public static readonly LocalizableString ESCPOS_CHANGE_AMOUNT_L5 = Res.L("ESCPOS_CHANGE_AMOUNT_L5", "Camb:");
        public static readonly LocalizableString ESCPOS_PAID_AMOUNT_L5 = Res.L("ESCPOS_PAID_AMOUNT_L5", "Entr:");
        /// <summary>
        /// The gaps are tight at 32: 'Prod.' ends at column 17, 'Uds.' at 24 and 'Importe' at 32,
        /// with a single space between the last two.
        /// </summary>
        public static readonly LocalizableString ESCPOS_MAJOR_GROUPS_HEADER_L32 = Res.L("ESCPOS_MAJOR_GROUPS_HEADER_L32", "Resumen     Prod.   Uds. Importe");
        public static readonly LocalizableString ESCPOS_BASE_AMOUNT_L5 = Res.L("ESCPOS_BASE_AMOUNT_L5", "Base:");
        public static readonly LocalizableString ESCPOS_CUOTA_AMOUNT_L6 = Res.L("ESCPOS_CUOTA_AMOUNT_L6", "Cuota:");
        public static readonly LocalizableString ESCPOS_SURCHARGE_AMOUNT_R13 = Res.L("ESCPOS_SURCHARGE_AMOUNT_R13", "     Recargo:");
        /// <summary>
        /// 'Impuest.' and 'Rec.' are shortened to fit 32. 'Base' fills columns 1 to 4, 'Impuest.'
        /// ends at 16, 'Rec.' at 23 and 'Total' at 32.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TAX_SUMMARY_HEADER_L32 = Res.L("ESCPOS_TAX_SUMMARY_HEADER_L32", "Base    Impuest.   Rec.    Total");
        public static readonly LocalizableString ESCPOS_CUSTOMER_L8 = Res.L("ESCPOS_CUSTOMER_L8", "Cliente:");
        public static readonly LocalizableString ESCPOS_NIF_CIF_L8 = Res.L("ESCPOS_NIF_CIF_L8", "NIF/CIF:");
        public static readonly LocalizableString ESCPOS_ADDRESS_L4 = Res.L("ESCPOS_ADDRESS_L4", "Dom:");
        public static readonly LocalizableString ESCPOS_CITY_L4 = Res.L("ESCPOS_CITY_L4", "Pob:");
        public static readonly LocalizableString ESCPOS_ZIP_CODE_L3 = Res.L("ESCPOS_ZIP_CODE_L3", "CP:");
        /// <summary>
        /// Its width comes from its own text, whatever the suffix says.
        /// </summary>
        public static readonly LocalizableString ESCPOS_COMPANY_L8 = Res.L("ESCPOS_COMPANY_L8", "Empresa:     ");
        public static readonly LocalizableString ESCPOS_TOTAL_BY_TABLE_COMPANION_R12 = Res.L("ESCPOS_TOTAL_BY_TABLE_COMPANION_R12", "Total/Comen:");
        public static readonly LocalizableString ESCPOS_TABLE_COMPANIONS_L6 = Res.L("ESCPOS_TABLE_COMPANIONS_L6", "Comen:");
        public static readonly LocalizableString ESCPOS_ORDER_NUMBER_R14 = Res.L("ESCPOS_ORDER_NUMBER_R14", "    Nº Pedido:");
        /// <summary>
        /// 'Total Ingresos:' (15) plus 6 spaces, and 'Total Gastos:' (13) plus 8 on the next line,
        /// are both 21.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL_INCOMES_L21 = Res.L("ESCPOS_TOTAL_INCOMES_L21", "Total Ingresos:      ");
        public static readonly LocalizableString ESCPOS_TOTAL_EXPENSES_L21 = Res.L("ESCPOS_TOTAL_EXPENSES_L21", "Total Gastos:        ");
        /// <summary>
        /// Short unpadded labels follow: 'Serie:' (6), 'Ops:' (4), 'De:' (3), and later 'A:' (2).
        /// Each fills its width exactly, so any longer translation goes past the width in its key.
        /// </summary>
        public static readonly LocalizableString ESCPOS_SERIE_L6 = Res.L("ESCPOS_SERIE_L6", "Serie:");
        public static readonly LocalizableString ESCPOS_OPS_L4 = Res.L("ESCPOS_OPS_L4", "Ops:");
        public static readonly LocalizableString ESCPOS_FROM_L3 = Res.L("ESCPOS_FROM_L3", "De:");
        public static readonly LocalizableString ESCPOS_TOTAL_BASICREFUND_L20 = Res.L("ESCPOS_TOTAL_BASICREFUND_L20", "Nº Dev. Simp.:      ");
        /// <summary>
        /// 'Nº Devoluciones:' is 16 characters, with 'Nº' counting as two, plus 4 spaces, which
        /// makes 20.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL_STANDARDREFUND_L20 = Res.L("ESCPOS_TOTAL_STANDARDREFUND_L20", "Nº Devoluciones:    ");
        /// <summary>
        /// Document type labels, all padded to 10 characters so the type column in the sales
        /// summary stays aligned. "Factura   " carries three trailing spaces for that reason.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TYPE_BASIC_INVOICE_L10 = Res.L("ESCPOS_TYPE_BASIC_INVOICE_L10", "Fra. Simp.");
        public static readonly LocalizableString ESCPOS_TYPE_STANDARD_INVOICE_L10 = Res.L("ESCPOS_TYPE_STANDARD_INVOICE_L10", "Factura   ");
        public static readonly LocalizableString ESCPOS_TYPE_BASIC_REFUND_L10 = Res.L("ESCPOS_TYPE_BASIC_REFUND_L10", "Dev. Simp.");
        public static readonly LocalizableString ESCPOS_TYPE_STANDARD_REFUND_L10 = Res.L("ESCPOS_TYPE_STANDARD_REFUND_L10", "Devolución");
        /// <summary>
        /// 'Total Recargo:' (14) plus 6 spaces makes 20.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL_SURCHARGER_AMOUNT_L20 = Res.L("ESCPOS_TOTAL_SURCHARGER_AMOUNT_L20", "Total Recargo:      ");
        public static readonly LocalizableString ESCPOS_TO_L2 = Res.L("ESCPOS_TO_L2", "A:");
        public static readonly LocalizableString ESCPOS_TOTAL_R9 = Res.L("ESCPOS_TOTAL_R9", "   Total:");
        /// <summary>
        /// Cancellation titles centred for 42 and 48 columns. The right-aligned R25 version above
        /// is used where the title is set beside other content.
        /// </summary>
        public static readonly LocalizableString ESCPOS_CANCELLATION_MESSAGE_TITLE_C42 = Res.L("ESCPOS_CANCELLATION_MESSAGE_TITLE_C42", "            A N U L A C I O N             ");
        /// <summary>
        /// 15 spaces, the 17-character spaced word and 16 spaces make 48. The C42 line above uses
        /// 12 and 13.
        /// </summary>
        public static readonly LocalizableString ESCPOS_CANCELLATION_MESSAGE_TITLE_C48 = Res.L("ESCPOS_CANCELLATION_MESSAGE_TITLE_C48", "               A N U L A C I O N                ");
        /// <summary>
        /// Menu item marker. The L4 version carries a trailing space so the item name follows
        /// straight after it on kitchen orders. The C3 version is the bare mark for tickets.
        /// </summary>
        public static readonly LocalizableString ESCPOS_KITCHEN_COMMAND_MENU_ITEM_MARK_L4 = Res.L("ESCPOS_KITCHEN_COMMAND_MENU_ITEM_MARK_L4", "(M) ");
        public static readonly LocalizableString ESCPOS_TICKET_MENU_ITEM_MARK_C3 = Res.L("ESCPOS_TICKET_MENU_ITEM_MARK_C3", "(M)");
        /// <summary>
        /// Repeated-order marks, centred for 33, 42 and 48 columns. The spaced letters spell out
        /// the word at a larger visual width.
        /// </summary>
        public static readonly LocalizableString ESCPOS_REPEATED_ORDER_C33 = Res.L("ESCPOS_REPEATED_ORDER_C33", "            C O P I A            ");
        /// <summary>
        /// This is 17 spaces, the 9-character 'C O P I A' and 16 spaces. The C48 line below uses 20
        /// and 19, and the C33 line above uses 12 and 12.
        /// </summary>
        public static readonly LocalizableString ESCPOS_REPEATED_ORDER_C42 = Res.L("ESCPOS_REPEATED_ORDER_C42", "                 C O P I A                ");
        public static readonly LocalizableString ESCPOS_REPEATED_ORDER_C48 = Res.L("ESCPOS_REPEATED_ORDER_C48", "                    C O P I A                   ");
        /// <summary>
        /// The line is 11 spaces, the 19-character title, then 12 spaces.
        /// </summary>
        public static readonly LocalizableString ESCPOS_INPUT_CASH_TRANSACTION_TITLE_C42 = Res.L("ESCPOS_INPUT_CASH_TRANSACTION_TITLE_C42", "           - Ingreso en Caja -            ");
        /// <summary>
        /// This group of L11 labels ('Fecha:', 'TPV:', 'Usuario:', 'Concepto:', 'Proveedor:') puts
        /// every value at column 12. 'Proveedor:' is the longest at 10, which leaves one space.
        /// </summary>
        public static readonly LocalizableString ESCPOS_DATE_L11 = Res.L("ESCPOS_DATE_L11", "Fecha:     ");
        public static readonly LocalizableString ESCPOS_POS_L11 = Res.L("ESCPOS_POS_L11", "TPV:       ");
        public static readonly LocalizableString ESCPOS_USER_L11 = Res.L("ESCPOS_USER_L11", "Usuario:   ");
        public static readonly LocalizableString ESCPOS_DESCRIPTION_L11 = Res.L("ESCPOS_DESCRIPTION_L11", "Concepto:  ");
        public static readonly LocalizableString ESCPOS_PROVIDER_L11 = Res.L("ESCPOS_PROVIDER_L11", "Proveedor: ");
        public static readonly LocalizableString ESCPOS_DELIVERY_NOTE_SUMMARY_TITLE_C42 = Res.L("ESCPOS_DELIVERY_NOTE_SUMMARY_TITLE_C42", "         - Informe de Albaranes -          ");
        public static readonly LocalizableString ESCPOS_DELIVERY_NOTE_SUMMARY_BODY_HEADER_L42 = Res.L("ESCPOS_DELIVERY_NOTE_SUMMARY_BODY_HEADER_L42", "Opera.         Base                Total");
        /// <summary>
        /// 'Nº Albaranes:' is 13 characters plus 5 spaces, which makes 18.
        /// </summary>
        public static readonly LocalizableString ESCPOS_DELIVERY_NOTES_COUNT_L18 = Res.L("ESCPOS_DELIVERY_NOTES_COUNT_L18", "Nº Albaranes:     ");
        public static readonly LocalizableString ESCPOS_TOTAL_L11 = Res.L("ESCPOS_TOTAL_L11", "Total:     ");
        /// <summary>
        /// The line is 12 spaces, the 18-character title, then 12 spaces, an even split, against 11
        /// and 12 for the input title above.
        /// </summary>
        public static readonly LocalizableString ESCPOS_OUTPUT_CASH_TRANSACTION_TITLE_C42 = Res.L("ESCPOS_OUTPUT_CASH_TRANSACTION_TITLE_C42", "            - Salida de Caja -            ");
        public static readonly LocalizableString ESCPOS_MAJOR_GROUPS_HEADER_L64 = Res.L("ESCPOS_MAJOR_GROUPS_HEADER_L64", "Resumen                  Prod.         Uds.              Importe");
        /// <summary>
        /// Unlike the L20 'Cobrado:' with the same key stem, this label has no colon: 'Total
        /// Entregado' (15) plus 6 spaces. ESCPOS_PENDING_AMOUNT_L21 on the next line is 17 plus 4.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL_PREPAID_AMOUNT_L21 = Res.L("ESCPOS_TOTAL_PREPAID_AMOUNT_L21", "Total Entregado      ");
        public static readonly LocalizableString ESCPOS_PENDING_AMOUNT_L21 = Res.L("ESCPOS_PENDING_AMOUNT_L21", "Pendiente de Pago    ");
        /// <summary>
        /// 'Observaciones:' (14) plus 6 spaces makes 20.
        /// </summary>
        public static readonly LocalizableString ESCPOS_NOTES_L20 = Res.L("ESCPOS_NOTES_L20", "Observaciones:      ");
        /// <summary>
        /// 'Fecha de Entrega' is 16 characters. This version adds 10 spaces, and
        /// ESCPOS_DELIVERY_DATE_L16 below is the bare text.
        /// </summary>
        public static readonly LocalizableString ESCPOS_DELIVERY_DATE_L26 = Res.L("ESCPOS_DELIVERY_DATE_L26", "Fecha de Entrega          ");
        /// <summary>
        /// A 32-wide refund banner. The equals signs pad the word out to the full line.
        /// </summary>
        public static readonly LocalizableString ESCPOS_REFUND_HEADER_C32 = Res.L("ESCPOS_REFUND_HEADER_C32", "========= DEVOLUCIÓN ===========");
        public static readonly LocalizableString ESCPOS_DELIVERY_DATE_L16 = Res.L("ESCPOS_DELIVERY_DATE_L16", "Fecha de Entrega");
        /// <summary>
        /// 'Cobros de Pedidos:' is 18 plus 12, while 'Cobros de Albaranes:' and 'Cobros de
        /// Proformas:' are each 20 plus 10. All three share the 30-wide field of
        /// ESCPOS_REGISTERED_PAYMENTS_L30.
        /// </summary>
        public static readonly LocalizableString ESCPOS_REGISTERED_SALES_ORDERS_L30 = Res.L("ESCPOS_REGISTERED_SALES_ORDERS_L30", "Cobros de Pedidos:            ");
        public static readonly LocalizableString ESCPOS_REGISTERED_DELIVERY_NOTES_L30 = Res.L("ESCPOS_REGISTERED_DELIVERY_NOTES_L30", "Cobros de Albaranes:          ");
        public static readonly LocalizableString ESCPOS_REGISTERED_TICKET_PAYMENTS_L30 = Res.L("ESCPOS_REGISTERED_TICKET_PAYMENTS_L30", "Cobros de Proformas:          ");
        /// <summary>
        /// These are upper-case section headings padded to 26, like ESCPOS_PAYMENTS_L26: 'COBROS
        /// PEDIDOS' is 14 plus 12, and the other two are 16 plus 10.
        /// </summary>
        public static readonly LocalizableString ESCPOS_SALES_ORDER_PAYMENTS_L26 = Res.L("ESCPOS_SALES_ORDER_PAYMENTS_L26", "COBROS PEDIDOS            ");
        public static readonly LocalizableString ESCPOS_DELIVERY_NOTE_PAYMENTS_L26 = Res.L("ESCPOS_DELIVERY_NOTE_PAYMENTS_L26", "COBROS ALBARANES          ");
        public static readonly LocalizableString ESCPOS_TICKET_PAYMENTS_L26 = Res.L("ESCPOS_TICKET_PAYMENTS_L26", "COBROS PROFORMAS          ");
        public static readonly LocalizableString ESCPOS_LINE_DISCOUNT_R9 = Res.L("ESCPOS_LINE_DISCOUNT_R9", "      Dto");
        /// <summary>
        /// Cash control title. Like the other Z titles, it is 42 characters wide.
        /// </summary>
        public static readonly LocalizableString ESCPOS_CASH_CONTROL_REPORT_TITLE_C42 = Res.L("ESCPOS_CASH_CONTROL_REPORT_TITLE_C42", "         Z - Estado de Arqueo - Z         ");
        /// <summary>
        /// 'Cambio en Caja:' (15) plus 5 spaces makes 20.
        /// </summary>
        public static readonly LocalizableString ESCPOS_REMAINING_CHANGE_L20 = Res.L("ESCPOS_REMAINING_CHANGE_L20", "Cambio en Caja:     ");
        /// <summary>
        /// 'Monedas Recaudadas:' is 19 characters plus one space. ESCPOS_NOTES_VALUE_L20 on the
        /// next line is exactly 20 with no space, so its value follows the colon directly.
        /// </summary>
        public static readonly LocalizableString ESCPOS_COINS_VALUE_L20 = Res.L("ESCPOS_COINS_VALUE_L20", "Monedas Recaudadas: ");
        public static readonly LocalizableString ESCPOS_NOTES_VALUE_L20 = Res.L("ESCPOS_NOTES_VALUE_L20", "Billetes Recaudados:");
        public static readonly LocalizableString ESCPOS_NOTES_AND_COINS_VALUE_L20 = Res.L("ESCPOS_NOTES_AND_COINS_VALUE_L20", "Total Recaudación:  ");
        /// <summary>
        /// 'Ref:' (4) comes after seven spaces. The R10 version on the next line uses six.
        /// </summary>
        public static readonly LocalizableString ESCPOS_LINE_REF_R11 = Res.L("ESCPOS_LINE_REF_R11", "       Ref:");
        public static readonly LocalizableString ESCPOS_LINE_REF_R10 = Res.L("ESCPOS_LINE_REF_R10", "      Ref:");
        /// <summary>
        /// 'Prov.:' fills 6 with no padding.
        /// </summary>
        public static readonly LocalizableString ESCPOS_REGION_L6 = Res.L("ESCPOS_REGION_L6", "Prov.:");
        /// <summary>
        /// A 42-wide warning printed on reports that include training activity.
        /// </summary>
        public static readonly LocalizableString ESCPOS_CONTAINS_TRAINING_ACTIVITY_C42 = Res.L("ESCPOS_CONTAINS_TRAINING_ACTIVITY_C42", "  ATENCIÓN: CONTIENE DATOS DE FORMACIÓN   ");
        /// <summary>
        /// 'DEVOLUCIONES POR PRODUCTO' is 25 characters plus 17 spaces.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TABLE_PRODUCT_RETURNS_L42 = Res.L("ESCPOS_TABLE_PRODUCT_RETURNS_L42", "DEVOLUCIONES POR PRODUCTO                 ");
        /// <summary>
        /// 'OPERACIONES PENDIENTES DE COBRO' is 31 characters plus 11 spaces.
        /// </summary>
        public static readonly LocalizableString ESCPOS_PENDING_OPERATIONS_L42 = Res.L("ESCPOS_PENDING_OPERATIONS_L42", "OPERACIONES PENDIENTES DE COBRO           ");
        /// <summary>
        /// The first 27 columns are unlabelled. 'Ops.' ends at column 31 and 'Total' at 42.
        /// </summary>
        public static readonly LocalizableString ESCPOS_PENDING_OPERATIONS_HEADER_L42 = Res.L("ESCPOS_PENDING_OPERATIONS_HEADER_L42", "                           Ops.      Total");
        /// <summary>
        /// 'Producto' fills columns 1 to 8, 'Ventas' ends at 21, 'Dev.' at 31 and 'Total' at 42.
        /// </summary>
        public static readonly LocalizableString ESCPOS_PRODUCT_RETURNS_HEADER_L42 = Res.L("ESCPOS_PRODUCT_RETURNS_HEADER_L42", "Producto       Ventas      Dev.      Total");
        /// <summary>
        /// This is a bare 'Total' with no colon and no width, unlike the padded ESCPOS_TOTAL_*
        /// variants.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL = Res.L("ESCPOS_TOTAL", "Total");
        /// <summary>
        /// A separator line made of 42 asterisks, the full width of the control roll.
        /// </summary>
        public static readonly LocalizableString ESCPOS_CONTROL_ROLL_SEPARATOR_C42 = Res.L("ESCPOS_CONTROL_ROLL_SEPARATOR_C42", "******************************************");
        /// <summary>
        /// The six L13 control-roll labels each reach 13: 'Documentos:' is 11 plus 2, 'Base:' is 5
        /// plus 8, and 'Cuota:', 'Total:', 'Desde:' and 'Hasta:' are each 6 plus 7. Together they
        /// give a single value column at 14.
        /// </summary>
        public static readonly LocalizableString ESCPOS_CONTROL_ROLL_DOCUMENTS_L13 = Res.L("ESCPOS_CONTROL_ROLL_DOCUMENTS_L13", "Documentos:  ");
        public static readonly LocalizableString ESCPOS_CONTROL_ROLL_BASE_L13 = Res.L("ESCPOS_CONTROL_ROLL_BASE_L13", "Base:        ");
        public static readonly LocalizableString ESCPOS_CONTROL_ROLL_CUOTA_L13 = Res.L("ESCPOS_CONTROL_ROLL_CUOTA_L13", "Cuota:       ");
        public static readonly LocalizableString ESCPOS_CONTROL_ROLL_TOTAL_L13 = Res.L("ESCPOS_CONTROL_ROLL_TOTAL_L13", "Total:       ");
        public static readonly LocalizableString ESCPOS_CONTROL_FROM_L13 = Res.L("ESCPOS_CONTROL_FROM_L13", "Desde:       ");
        public static readonly LocalizableString ESCPOS_CONTROL_TO_L13 = Res.L("ESCPOS_CONTROL_TO_L13", "Hasta:       ");
        /// <summary>
        /// 'IMPORTE:' (8) comes after six spaces, and 'FECHA:' (6) on the next line after eight, so
        /// both colons end at column 14.
        /// </summary>
        public static readonly LocalizableString ESCPOS_VOUCHER_AMOUNT_R14 = Res.L("ESCPOS_VOUCHER_AMOUNT_R14", "      IMPORTE:");
        public static readonly LocalizableString ESCPOS_VOUCHER_DATE_R14 = Res.L("ESCPOS_VOUCHER_DATE_R14", "        FECHA:");
        /// <summary>
        /// This text has no width suffix and no padding. 'Retiradas' is the same word as in
        /// ESCPOS_TIPS_EXTRACTED_L30, under a separate key.
        /// </summary>
        public static readonly LocalizableString ESCPOS_TOTAL_EXTRACTED_TIPS = Res.L("ESCPOS_TOTAL_EXTRACTED_TIPS", "Propinas Retiradas");
        /// <summary>
        /// Texts for card payment slips. Those with {0}, {1} and {2} are filled in by
        /// string.Format, in order. ESCPOS_CARD_NUM_OP_CO and ESCPOS_CARD_TICKET each take three
        /// values, and a translation must keep every index.
        /// </summary>
        public static readonly LocalizableString ESCPOS_CARD_OP2 = Res.L("ESCPOS_CARD_OP2", "OP.: ");
        /// <summary>
        /// 'VENTA' and 'DEVOLUCIÓN' are in upper case here. ESCPOS_CARD_SALE and ESCPOS_CARD_REFUND
        /// further down hold the same words in mixed case under their own keys.
        /// </summary>
        public static readonly LocalizableString ESCPOS_CARD_OP_SALE = Res.L("ESCPOS_CARD_OP_SALE", "VENTA");
        public static readonly LocalizableString ESCPOS_CARD_OP_REFUND = Res.L("ESCPOS_CARD_OP_REFUND", "DEVOLUCIÓN");
        /// <summary>
        /// If the value passed for {0} is null, string.Format writes an empty string in its place,
        /// so the line prints as just the tag, 'Trj: '.
        /// </summary>
        public static readonly LocalizableString ESCPOS_CARD_NUMBER = Res.L("ESCPOS_CARD_NUMBER", "Trj: {0}");
        public static readonly LocalizableString ESCPOS_CARD_OWNER = Res.L("ESCPOS_CARD_OWNER", "Tit: {0}");
        public static readonly LocalizableString ESCPOS_CARD_AID = Res.L("ESCPOS_CARD_AID", "AID: {0}");
        public static readonly LocalizableString ESCPOS_CARD_LBL = Res.L("ESCPOS_CARD_LBL", "LBL: {0}");
        public static readonly LocalizableString ESCPOS_CARD_ARC = Res.L("ESCPOS_CARD_ARC", "ARC: {0}");
        public static readonly LocalizableString ESCPOS_CARD_BANK = Res.L("ESCPOS_CARD_BANK", "Cuenta: {0}");
        /// <summary>
        /// Two values on one line: merchant ({0}) and terminal ({1}).
        /// </summary>
        public static readonly LocalizableString ESCPOS_CARD_SHOP_AND_DEVICE = Res.L("ESCPOS_CARD_SHOP_AND_DEVICE", "Comercio: {0} / Terminal: {1}");
        /// <summary>
        /// string.Format places values by index, not by position in the text. With the values A, B
        /// and C, this default gives 'Num.OP.CO: A / Importe B: C', and a translation may reorder
        /// the three indexes as its grammar needs.
        /// </summary>
        public static readonly LocalizableString ESCPOS_CARD_NUM_OP_CO = Res.L("ESCPOS_CARD_NUM_OP_CO", "Num.OP.CO: {0} / Importe {1}: {2}");
        /// <summary>
        /// If a translation drops {1}, string.Format ignores the unused argument without error, so
        /// the second value silently disappears. A placeholder numbered higher than the arguments
        /// supplied makes string.Format throw a FormatException instead.
        /// </summary>
        public static readonly LocalizableString ESCPOS_CARD_NUM_OP = Res.L("ESCPOS_CARD_NUM_OP", "Num.OP: {0} / Cod.Aut: {1}");
        /// <summary>
        /// '{1} {2}' places two values side by side, separated by a single space.
        /// </summary>
        public static readonly LocalizableString ESCPOS_CARD_TICKET = Res.L("ESCPOS_CARD_TICKET", "Ticket: {0} / Imp.: {1} {2}");
        /// <summary>
        /// Only one of these signature notes applies to a slip: PIN, contactless, signature on the
        /// PIN pad, or a line for the customer to sign.
        /// </summary>
        public static readonly LocalizableString ESCPOS_CARD_WITH_PIN_NOT_SIGNATURE = Res.L("ESCPOS_CARD_WITH_PIN_NOT_SIGNATURE", "Operación con PIN, firma no necesaria");
        public static readonly LocalizableString ESCPOS_CARD_CONTACTLESS_NOT_SIGNATURE = Res.L("ESCPOS_CARD_CONTACTLESS_NOT_SIGNATURE", "Operación contactless, firma no necesaria");
        public static readonly LocalizableString ESCPOS_CARD_SIGNATURE_CAPTURED_ON_PINPAD = Res.L("ESCPOS_CARD_SIGNATURE_CAPTURED_ON_PINPAD", "Firma capturada por el PIN Pad");
        public static readonly LocalizableString ESCPOS_CARD_CUSTOMER_SIGNATURE_SIGNATURE = Res.L("ESCPOS_CARD_CUSTOMER_SIGNATURE_SIGNATURE", "Firma Cliente");
        /// <summary>
        /// These are the customer and shop copy captions. Each is plain text with no placeholder.
        /// </summary>
        public static readonly LocalizableString ESCPOS_CARD_COPY_FOR_CUSTOMER = Res.L("ESCPOS_CARD_COPY_FOR_CUSTOMER", "Ejemplar para el cliente");
        public static readonly LocalizableString ESCPOS_CARD_COPY_FOR_SHOP = Res.L("ESCPOS_CARD_COPY_FOR_SHOP", "Ejemplar para el comercio");
        /// <summary>
        /// These are single-value forms of ESCPOS_CARD_SHOP_AND_DEVICE. 'Comercio' and 'Terminal'
        /// are typed out again rather than shared, so a new wording has to go into all three keys.
        /// </summary>
        public static readonly LocalizableString ESCPOS_CARD_SHOP = Res.L("ESCPOS_CARD_SHOP", "Comercio: {0}");
        public static readonly LocalizableString ESCPOS_CARD_DEVICE = Res.L("ESCPOS_CARD_DEVICE", "Terminal: {0}");
        public static readonly LocalizableString ESCPOS_CARD_EXPIRATION = Res.L("ESCPOS_CARD_EXPIRATION", "Cad: {0}");
        public static readonly LocalizableString ESCPOS_CARD_REFUND = Res.L("ESCPOS_CARD_REFUND", "Devolución");
        public static readonly LocalizableString ESCPOS_CARD_SALE = Res.L("ESCPOS_CARD_SALE", "Venta");
        public static readonly LocalizableString ESCPOS_CARD_AUTH = Res.L("ESCPOS_CARD_AUTH", "Aut: {0}");
        /// <summary>
        /// No format specifier is given, so {0} is written with the argument's own default
        /// formatting. RDL_PURCHASE_ORDER_DELIVERY_DATE, by contrast, fixes dd/MM/yyyy.
        /// </summary>
        public static readonly LocalizableString ESCPOS_CARD_DATE = Res.L("ESCPOS_CARD_DATE", "Fecha: {0}");
        public static readonly LocalizableString ESCPOS_CARD_ORDER = Res.L("ESCPOS_CARD_ORDER", "Pedido: {0}");
        public static readonly LocalizableString ESCPOS_CARD_APP_ID = Res.L("ESCPOS_CARD_APP_ID", "Aplic: {0}");
        public static readonly LocalizableString ESCPOS_CARD_AMOUNT = Res.L("ESCPOS_CARD_AMOUNT", "Imp: {0}");
        public static readonly LocalizableString ESCPOS_CARD_TX_NUMBER = Res.L("ESCPOS_CARD_TX_NUMBER", "N. Trans: {0}");
        public static readonly LocalizableString ESCPOS_CARD_TVR = Res.L("ESCPOS_CARD_TVR", "Tvr: {0}");
        /// <summary>
        /// These defaults are in English, unlike the rest. They are still looked up by key, so they
        /// can be translated like any other text.
        /// </summary>
        public static readonly LocalizableString ESCPOS_BANK_OP = Res.L("ESCPOS_BANK_OP", "Bank. Op.: {0}");
        public static readonly LocalizableString ESCPOS_PAYMENT_OP = Res.L("ESCPOS_PAYMENT_OP", "Pay Op.: {0}");
        public static readonly LocalizableString ESCPOS_MERCHANT_OP = Res.L("ESCPOS_MERCHANT_OP", "Merchant. Op.: {0}");
        /// <summary>
        /// Brand and protocol names kept as they stand, with no padding.
        /// </summary>
        public static readonly LocalizableString ESCPOS_VERIFACTU = Res.L("ESCPOS_VERIFACTU", "VERI*FACTU");
        public static readonly LocalizableString ESCPOS_SCAN_AND_PAY_TICKET_HEADER_L8 = Res.L("ESCPOS_SCAN_AND_PAY_TICKET_HEADER_L8", "Scan&Pay");
        /// <summary>
        /// 'Emitir factura' is 14 characters, filling the L14 width exactly.
        /// </summary>
        public static readonly LocalizableString ESCPOS_CREATE_STANDARD_INVOICE_HEADER_L14 = Res.L("ESCPOS_CREATE_STANDARD_INVOICE_HEADER_L14", "Emitir factura");
        public static readonly LocalizableString ESCPOS_CREATE_DOCUMENT_GLOBAL_ID_HEADER_L8 = Res.L("ESCPOS_CREATE_DOCUMENT_GLOBAL_ID_HEADER_L8", "GlobalId");
        /// <summary>
        /// These short labels for pending amounts, 'Albaranes' and 'Pedidos', repeat words used by
        /// keys such as RPT_DELIVERY_NOTES, under keys of their own.
        /// </summary>
        public static readonly LocalizableString STATS_PENDING_AMOUNT_DELIVERY_NOTES_LABEL = Res.L("STATS_PENDING_AMOUNT_DELIVERY_NOTES_LABEL", "Albaranes");
        public static readonly LocalizableString STATS_PENDING_AMOUNT_SALES_ORDER_LABEL = Res.L("STATS_PENDING_AMOUNT_SALES_ORDER_LABEL", "Pedidos");
        /// <summary>
        /// Labels for order notification emails. These are not fixed-width, so no padding is
        /// needed.
        /// </summary>
        public static readonly LocalizableString EMAIL_PRODUCT_DETAILS_LBL = Res.L("EMAIL_PRODUCT_DETAILS_LBL", "Detalles del pedido:");
        public static readonly LocalizableString EMAIL_ORDER_SUMMARY_LBL = Res.L("EMAIL_ORDER_SUMMARY_LBL", "Resumen de pedido:");
        /// <summary>
        /// The email label writes 'Num.' where the printed labels such as ESCPOS_ORDER_NUMBER_L10
        /// use 'Nº'. The two come from separate keys.
        /// </summary>
        public static readonly LocalizableString EMAIL_ORDER_NUM_LBL = Res.L("EMAIL_ORDER_NUM_LBL", "Num. Pedido:");
        public static readonly LocalizableString EMAIL_ORDER_DATE_LBL = Res.L("EMAIL_ORDER_DATE_LBL", "Fecha del pedido:");
        public static readonly LocalizableString EMAIL_ORDER_TOTAL_LBL = Res.L("EMAIL_ORDER_TOTAL_LBL", "Total:");
        public static readonly LocalizableString EMAIL_DELIVERY_ADDRESS_LBL = Res.L("EMAIL_DELIVERY_ADDRESS_LBL", "Dirección de entrega:");
        /// <summary>
        /// Unlike the other EMAIL labels, this one has no colon. It has the same word as
        /// DATA_PRODUCTS, under its own key.
        /// </summary>
        public static readonly LocalizableString EMAIL_PRODUCTS_LBL = Res.L("EMAIL_PRODUCTS_LBL", "Productos");
        /// <summary>
        /// Full sentences for paid and unpaid order status. Only one of the two is shown, depending
        /// on the order state.
        /// </summary>
        public static readonly LocalizableString EMAIL_ORDER_IS_PAID_LBL = Res.L("EMAIL_ORDER_IS_PAID_LBL", "Estado: Tu pedido está pagado");
        public static readonly LocalizableString EMAIL_ORDER_IS_NOT_PAID_LBL = Res.L("EMAIL_ORDER_IS_NOT_PAID_LBL", "Estado: Tu pedido está pendiente de pago");
        public static readonly LocalizableString EMAIL_ORDER_NOTES_LBL = Res.L("EMAIL_ORDER_NOTES_LBL", "Notas del pedido:");
        /// <summary>
        /// Delivery and pick-up use separate sentences, 'entrega' here and 'recogida' on the next
        /// line. Each key is translated on its own.
        /// </summary>
        public static readonly LocalizableString EMAIL_ORDER_DELIVERY_DATE_LBL = Res.L("EMAIL_ORDER_DELIVERY_DATE_LBL", "Fecha prevista de entrega:");
        public static readonly LocalizableString EMAIL_ORDER_TAKE_AWAY_DATE_LBL = Res.L("EMAIL_ORDER_TAKE_AWAY_DATE_LBL", "Fecha prevista de recogida:");
        /// <summary>
        /// This is a single lower-case word with no surrounding spaces or punctuation, so any
        /// spacing next to it is not part of this text.
        /// </summary>
        public static readonly LocalizableString EMAIL_ORDER_ADDINS_WITH_LBL = Res.L("EMAIL_ORDER_ADDINS_WITH_LBL", "con");
        public static readonly LocalizableString EMAIL_ORDER_REFUND_PAYMENTS_LBL = Res.L("EMAIL_ORDER_REFUND_PAYMENTS_LBL", "El importe será devuelto");
        public static readonly LocalizableString EMAIL_ORDER_DISCOUNT_LBL = Res.L("EMAIL_ORDER_DISCOUNT_LBL", "Descuento:");
        /// <summary>
        /// 'Dto' has no full stop or colon, unlike 'Descuento:' on the line above and 'Dto.' in
        /// RDL_DISCOUNT_S.
        /// </summary>
        public static readonly LocalizableString EMAIL_ORDER_LINE_DISCOUNT_LBL = Res.L("EMAIL_ORDER_LINE_DISCOUNT_LBL", "Dto");
        public static readonly LocalizableString EMAIL_ORDER_NOTIFICATION_TITLE = Res.L("EMAIL_ORDER_NOTIFICATION_TITLE", "Notificación de pedido");
        /// <summary>
        /// Labels for report (RDL/RPT) layouts. These are not padded, because the report engine
        /// positions them.
        /// </summary>
        public static readonly LocalizableString RDL_PRODUCT = Res.L("RDL_PRODUCT", "Producto");
        /// <summary>
        /// RDL and RPT keys are mixed in this run. The prefix is part of the key, so moving a text
        /// from one prefix to the other means a new key and new translation entries.
        /// </summary>
        public static readonly LocalizableString RPT_EXPECTED_STOCK = Res.L("RPT_EXPECTED_STOCK", "Stock Teórico");
        public static readonly LocalizableString RPT_ACTUAL_STOCK = Res.L("RPT_ACTUAL_STOCK", "Stock Actual U.V.");
        public static readonly LocalizableString RPT_TOTAL = Res.L("RPT_TOTAL", "Total");
        public static readonly LocalizableString RPT_DOC_REASON = Res.L("RPT_DOC_REASON", "Motivo:");
        public static readonly LocalizableString RPT_WAREHOUSE = Res.L("RPT_WAREHOUSE", "Almacén:");
        /// <summary>
        /// 'Cantidad' is also the default of RDL_QUANTITY, RPT_QUANTITY_IN_SALE_UNITS,
        /// RPT_QUANTITY, SQL_QUANTITY_CLM and SQL_QUANTITY_VALUE. Each is a separate entry.
        /// </summary>
        public static readonly LocalizableString RDL_QUANTITY_PER_PURCHASE_UNIT = Res.L("RDL_QUANTITY_PER_PURCHASE_UNIT", "Cantidad");
        public static readonly LocalizableString RDL_DOCUMENT = Res.L("RDL_DOCUMENT", "Documento:");
        public static readonly LocalizableString RDL_DATE = Res.L("RDL_DATE", "Fecha:");
        public static readonly LocalizableString RPT_QUANTITY_IN_SALE_UNITS = Res.L("RPT_QUANTITY_IN_SALE_UNITS", "Cantidad");
        /// <summary>
        /// This shortens the wording of SQL_COST_PRICE_CLM ('Precio Coste') to 'Pr. Coste'.
        /// RPT_TOTAL_COST_PRICE on the next line keeps the full 'Total Coste'.
        /// </summary>
        public static readonly LocalizableString RPT_COST_PRICE = Res.L("RPT_COST_PRICE", "Pr. Coste");
        public static readonly LocalizableString RPT_TOTAL_COST_PRICE = Res.L("RPT_TOTAL_COST_PRICE", "Total Coste");
        /// <summary>
        /// This pairs with RPT_FROM_WAREHOUSE further down. Both shorten Almacén to 'Alm.' and end
        /// with a colon.
        /// </summary>
        public static readonly LocalizableString RPT_TO_WAREHOUSE = Res.L("RPT_TO_WAREHOUSE", "Alm. Destino:");
        public static readonly LocalizableString RPT_TRANSFER_STATE = Res.L("RPT_TRANSFER_STATE", "Estado:");
        public static readonly LocalizableString RPT_RECEPTION_DATE = Res.L("RPT_RECEPTION_DATE", "Fecha Recepción:");
        public static readonly LocalizableString RDL_PURCHASE_UNIT_PRICE = Res.L("RDL_PURCHASE_UNIT_PRICE", "Precio");
        /// <summary>
        /// This has the same default as SQL_DISCOUNT_PERCENTAGE_CLM, under a separate key.
        /// </summary>
        public static readonly LocalizableString RDL_PERCENTAGE_DISCOUNT_S = Res.L("RDL_PERCENTAGE_DISCOUNT_S", "Dto. %");
        public static readonly LocalizableString RDL_AMOUNT = Res.L("RDL_AMOUNT", "Importe");
        public static readonly LocalizableString RDL_SUPPLIER = Res.L("RDL_SUPPLIER", "Proveedor:");
        public static readonly LocalizableString RPT_COMPANY = Res.L("RPT_COMPANY", "Empresa:");
        public static readonly LocalizableString RPT_ENTITY = Res.L("RPT_ENTITY", "Entidad:");
        public static readonly LocalizableString RPT_NOTES = Res.L("RPT_NOTES", "Notas:");
        public static readonly LocalizableString RPT_PARAMETERS = Res.L("RPT_PARAMETERS", "Parámetros iniciales:");
        public static readonly LocalizableString RDL_SUPPLIER_CONTACT = Res.L("RDL_SUPPLIER_CONTACT", "Contacto:");
        /// <summary>
        /// 'Base', 'Cuota' and 'Impuesto' head the amount, tax and rate columns. 'Impuesto' is
        /// singular here, while the ESCPOS and SQL headers use 'Impuestos'.
        /// </summary>
        public static readonly LocalizableString RDL_TAXABLE_AMOUNT = Res.L("RDL_TAXABLE_AMOUNT", "Base");
        public static readonly LocalizableString RDL_TAX_AMOUNT = Res.L("RDL_TAX_AMOUNT", "Cuota");
        public static readonly LocalizableString RDL_TAX_RATE = Res.L("RDL_TAX_RATE", "Impuesto");
        public static readonly LocalizableString RDL_TOTAL = Res.L("RDL_TOTAL", "Total");
        /// <summary>
        /// This is the same text as ESCPOS_TOTAL_VAT_INCLUDED_L23, but it has no width to respect,
        /// because the RDL texts carry no padding.
        /// </summary>
        public static readonly LocalizableString RDL_TOTAL_AMOUNT_INCLUDING_TAXES = Res.L("RDL_TOTAL_AMOUNT_INCLUDING_TAXES", "Total (Impuestos Incl.)");
        public static readonly LocalizableString RPT_DATE = Res.L("RPT_DATE", "Fecha");
        public static readonly LocalizableString RPT_POS = Res.L("RPT_POS", "TPV");
        public static readonly LocalizableString RPT_USER = Res.L("RPT_USER", "Usuario");
        public static readonly LocalizableString RPT_TYPE = Res.L("RPT_TYPE", "Tipo");
        public static readonly LocalizableString RPT_ACTION = Res.L("RPT_ACTION", "Acción");
        public static readonly LocalizableString RPT_FROM = Res.L("RPT_FROM", "Desde:");
        public static readonly LocalizableString RPT_TO = Res.L("RPT_TO", "Hasta:");
        public static readonly LocalizableString RDL_CUSTOMER = Res.L("RDL_CUSTOMER", "Cliente:");
        public static readonly LocalizableString RDL_QUANTITY = Res.L("RDL_QUANTITY", "Cantidad");
        public static readonly LocalizableString RDL_UNIT_PRICE = Res.L("RDL_UNIT_PRICE", "Precio");
        /// <summary>
        /// 'F.' shortens Fecha here and in RDL_CREATION_DATE, while the printed
        /// ESCPOS_BUSINESS_DAY_L13 writes 'Fec.Negocio:'.
        /// </summary>
        public static readonly LocalizableString RDL_BUSINESS_DATE = Res.L("RDL_BUSINESS_DATE", "F. Negocio");
        public static readonly LocalizableString RDL_DELIVERY_NOTE = Res.L("RDL_DELIVERY_NOTE", "Albarán");
        public static readonly LocalizableString RDL_CREATION_DATE = Res.L("RDL_CREATION_DATE", "F. Creación");
        /// <summary>
        /// This is the same 'Nº Op.:' as ESCPOS_TICKET_L11, without its trailing spaces.
        /// </summary>
        public static readonly LocalizableString RDL_TICKET = Res.L("RDL_TICKET", "Nº Op.:");
        public static readonly LocalizableString RDL_SALE_LOCATION = Res.L("RDL_SALE_LOCATION", "Mesa:");
        public static readonly LocalizableString RDL_POINT_OF_SALE = Res.L("RDL_POINT_OF_SALE", "Punto de Venta:");
        public static readonly LocalizableString RDL_USER_NAME = Res.L("RDL_USER_NAME", "Atendido por:");
        public static readonly LocalizableString RDL_CARRIED_OVER = Res.L("RDL_CARRIED_OVER", "Suma y sigue...");
        public static readonly LocalizableString RDL_PAID_AMOUNT = Res.L("RDL_PAID_AMOUNT", "Entregado:");
        public static readonly LocalizableString RDL_CHANGE_AMOUNT = Res.L("RDL_CHANGE_AMOUNT", "Cambio:");
        public static readonly LocalizableString RDL_NOTES = Res.L("RDL_NOTES", "Observaciones:");
        public static readonly LocalizableString RDL_GUESTS = Res.L("RDL_GUESTS", "Comensales:");
        public static readonly LocalizableString RDL_AMOUNT_PER_GUEST = Res.L("RDL_AMOUNT_PER_GUEST", "Total/Comensal:");
        public static readonly LocalizableString RDL_PHONE = Res.L("RDL_PHONE", "Télefono:");
        public static readonly LocalizableString RPT_INVENTORY = Res.L("RPT_INVENTORY", "Regularización de Inventario");
        public static readonly LocalizableString RDL_PRODUCTION = Res.L("RDL_PRODUCTION", "Fabricación");
        public static readonly LocalizableString RPT_FROM_WAREHOUSE = Res.L("RPT_FROM_WAREHOUSE", "Alm. Origen:");
        public static readonly LocalizableString RDL_PURCHASE_INVOICE = Res.L("RDL_PURCHASE_INVOICE", "Factura de Proveedor");
        /// <summary>
        /// {0:C} formats the amount as currency in the current culture. A translation should keep
        /// the format specifier, or the amount will print without a currency format.
        /// </summary>
        public static readonly LocalizableString RDL_PENDING_AMOUNT = Res.L("RDL_PENDING_AMOUNT", "*** PENDIENTE PAGO: {0:C} ***");
        /// <summary>
        /// It is framed with three asterisks on each side, like RDL_PENDING_AMOUNT. It has no
        /// placeholder, so passing it through string.Format gives the same text unchanged.
        /// </summary>
        public static readonly LocalizableString RDL_TOTALLY_PAID = Res.L("RDL_TOTALLY_PAID", "*** PAGADO ***");
        public static readonly LocalizableString RDL_PURCHASE_ORDER = Res.L("RDL_PURCHASE_ORDER", "Pedido a Proveedor");
        /// <summary>
        /// {0:dd/MM/yyyy} fixes day/month/year order whatever the culture. For example, 5 March
        /// 2024 prints as 05/03/2024.
        /// </summary>
        public static readonly LocalizableString RDL_PURCHASE_ORDER_DELIVERY_DATE = Res.L("RDL_PURCHASE_ORDER_DELIVERY_DATE", "(Entrega Prevista: {0:dd/MM/yyyy})");
        public static readonly LocalizableString RDL_INCOMING_DELIVERY_NOTE = Res.L("RDL_INCOMING_DELIVERY_NOTE", "Albarán de Compra");
        public static readonly LocalizableString RDL_DISCOUNT_S = Res.L("RDL_DISCOUNT_S", "Dto.");
        /// <summary>
        /// This has the same 'Rec.' default as RDL_SURCHARGE_S further down. The _S and _XS endings
        /// are part of the keys, so each needs its own translation entry.
        /// </summary>
        public static readonly LocalizableString RDL_SURCHARGE_RATE_XS = Res.L("RDL_SURCHARGE_RATE_XS", "Rec.");
        public static readonly LocalizableString RPT_ALL_WORKPLACES = Res.L("RPT_ALL_WORKPLACES", "Todos los locales");
        /// <summary>
        /// The asterisk marks totals that cover only some workplaces. RPT_PARTIAL_WORKPLACE adds
        /// the same mark after a single workplace name, given as {0}.
        /// </summary>
        public static readonly LocalizableString RPT_SOME_WORKPLACES = Res.L("RPT_SOME_WORKPLACES", "Varios locales *");
        public static readonly LocalizableString RPT_PARTIAL_WORKPLACE = Res.L("RPT_PARTIAL_WORKPLACE", "{0} *");
        /// <summary>
        /// The angle brackets are part of the displayed placeholder text, not markup.
        /// </summary>
        public static readonly LocalizableString RDL_UNASSIGNED_VALUE = Res.L("RDL_UNASSIGNED_VALUE", "<Sin asignar>");
        public static readonly LocalizableString RDL_SURCHARGE_S = Res.L("RDL_SURCHARGE_S", "Rec.");
        /// <summary>
        /// Two lines in one text. {0} is the delivery date and time (for example 05/03/2024 14:30)
        /// and {1} is printed after the \r\n line break. A translation must keep both placeholders
        /// and the break.
        /// </summary>
        public static readonly LocalizableString RDL_DELIVERY_DATE = Res.L("RDL_DELIVERY_DATE", "Entregar {0:dd/MM/yyyy HH:mm}\r\n{1}");
        /// <summary>
        /// This is a mixed-case noun for a free line, while the ticket marks ESCPOS_INVITED_LINE_R9
        /// and ESCPOS_INVITED_LINE_R6 use 'INVITADO' and '.INVI.'.
        /// </summary>
        public static readonly LocalizableString RDL_FREE_LINE = Res.L("RDL_FREE_LINE", "Invitación");
        /// <summary>
        /// This is the bare message. The ESCPOS_INVALID_DOCUMENT_C* versions add dashes and padding
        /// around the same three words.
        /// </summary>
        public static readonly LocalizableString RDL_INVALID_DOCUMENT = Res.L("RDL_INVALID_DOCUMENT", "DOCUMENTO NO VÁLIDO");
        public static readonly LocalizableString RDL_TOTAL_PENDING_AMOUNT = Res.L("RDL_TOTAL_PENDING_AMOUNT", "Pendiente:");
        public static readonly LocalizableString RDL_OTHER_PAYMENTS = Res.L("RDL_OTHER_PAYMENTS", "Otros:");
        /// <summary>
        /// The angle brackets are literal characters in the text, as in RDL_UNASSIGNED_VALUE.
        /// </summary>
        public static readonly LocalizableString RDL_WAREHOUSE_NOTES = Res.L("RDL_WAREHOUSE_NOTES", ">>Observaciones<<");
        /// <summary>
        /// From here on the key is nameof(field), which the compiler turns into the field's own
        /// name, so this key is the string "RPT_AMOUNT". Renaming one of these fields therefore
        /// changes its key and detaches its translations. The unqualified L resolves to the same
        /// Res.L called above, because Doc is nested in Res and declares no L of its own.
        /// </summary>
        public static readonly LocalizableString RPT_AMOUNT = L(nameof(RPT_AMOUNT), "Importe");
        /// <summary>
        /// RPT_AMOUNT, RPT_AMOUNT_S and RPT_AMOUNT_SP all default to 'Importe'. The nameof keys
        /// differ only by suffix, so each needs its own translation entry.
        /// </summary>
        public static readonly LocalizableString RPT_AMOUNT_S = L(nameof(RPT_AMOUNT_S), "Importe");
        /// <summary>
        /// The fields from RPT_AMOUNT to RPT_YES appear in alphabetical order of their names. A new
        /// nameof-keyed field put in its alphabetical place keeps that order.
        /// </summary>
        public static readonly LocalizableString RPT_AMOUNT_SP = L(nameof(RPT_AMOUNT_SP), "Importe");
        public static readonly LocalizableString RPT_APPOINTMENTS = L(nameof(RPT_APPOINTMENTS), "Citas");
        public static readonly LocalizableString RPT_AVG_TABLE_COMPANIONS_PER_TICKET = L(nameof(RPT_AVG_TABLE_COMPANIONS_PER_TICKET), "Media de comensales por ticket");
        public static readonly LocalizableString RPT_BASIC_INVOICES = L(nameof(RPT_BASIC_INVOICES), "Facturas simplificadas");
        /// <summary>
        /// Among the nameof-keyed texts, only this one holds a placeholder. string.Format fills
        /// '{0}' inside the parentheses. A translation that drops '{0}' prints without the value
        /// and raises no error.
        /// </summary>
        public static readonly LocalizableString RPT_CASH_DISCOUNT = L(nameof(RPT_CASH_DISCOUNT), "Descuento ({0})");
        public static readonly LocalizableString RPT_CIF = L(nameof(RPT_CIF), "CIF");
        public static readonly LocalizableString RPT_COMPANIONS = L(nameof(RPT_COMPANIONS), "Comensales");
        public static readonly LocalizableString RPT_COST = L(nameof(RPT_COST), "Coste");
        public static readonly LocalizableString RPT_CUOTA = L(nameof(RPT_CUOTA), "Cuota");
        public static readonly LocalizableString RPT_DELIVERY_NOTES = L(nameof(RPT_DELIVERY_NOTES), "Albaranes");
        public static readonly LocalizableString RPT_DISCOUNTS_BY_USER_AND_TYPE_REPORT = L(nameof(RPT_DISCOUNTS_BY_USER_AND_TYPE_REPORT), "Descuentos por usuario y tipo");
        public static readonly LocalizableString RPT_EXPENSES = L(nameof(RPT_EXPENSES), "Gastos");
        public static readonly LocalizableString RPT_FIRST_TICKET = L(nameof(RPT_FIRST_TICKET), "Primer ticket");
        public static readonly LocalizableString RPT_GROSS_AMOUNT = L(nameof(RPT_GROSS_AMOUNT), "Importe bruto");
        public static readonly LocalizableString RPT_GROSS_AMOUNT_CANCELLATIONS_S = L(nameof(RPT_GROSS_AMOUNT_CANCELLATIONS_S), "Importe bruto de anulaciones");
        public static readonly LocalizableString RPT_GROSS_AMOUNT_SALES = L(nameof(RPT_GROSS_AMOUNT_SALES), "Importe bruto de ventas");
        /// <summary>
        /// RPT_GROSS_AMOUNT_SALES and RPT_GROSS_AMOUNT_SALES_S share one default, as do the two
        /// NET_AMOUNT_SALES keys below. nameof keeps the suffix in each key, so they are translated
        /// separately.
        /// </summary>
        public static readonly LocalizableString RPT_GROSS_AMOUNT_SALES_S = L(nameof(RPT_GROSS_AMOUNT_SALES_S), "Importe bruto de ventas");
        public static readonly LocalizableString RPT_INCOMES = L(nameof(RPT_INCOMES), "Ingresos");
        public static readonly LocalizableString RPT_INVOICES_PER_MONTH_INVOICES = L(nameof(RPT_INVOICES_PER_MONTH_INVOICES), "Facturas");
        /// <summary>
        /// 'del año anterior' is fixed text, and no year number is filled into it.
        /// </summary>
        public static readonly LocalizableString RPT_INVOICES_PER_MONTH_INVOICES_LAST_YEAR = L(nameof(RPT_INVOICES_PER_MONTH_INVOICES_LAST_YEAR), "Facturas del año anterior");
        public static readonly LocalizableString RPT_INVOICES_PER_MONTH_TOTAL_SALES = L(nameof(RPT_INVOICES_PER_MONTH_TOTAL_SALES), "Total de ventas");
        public static readonly LocalizableString RPT_INVOICES_PER_MONTH_TOTAL_SALES_LAST_YEAR = L(nameof(RPT_INVOICES_PER_MONTH_TOTAL_SALES_LAST_YEAR), "Total de ventas del año anterior");
        public static readonly LocalizableString RPT_LAST_TICKET = L(nameof(RPT_LAST_TICKET), "Último ticket");
        public static readonly LocalizableString RPT_LINES = L(nameof(RPT_LINES), "Líneas");
        public static readonly LocalizableString RPT_MARGIN_PERCENTAGE = L(nameof(RPT_MARGIN_PERCENTAGE), "% Margen");
        public static readonly LocalizableString RPT_NET_AMOUNT = L(nameof(RPT_NET_AMOUNT), "Importe neto");
        public static readonly LocalizableString RPT_NET_AMOUNT_CANCELLATIONS_S = L(nameof(RPT_NET_AMOUNT_CANCELLATIONS_S), "Importe neto de anulaciones");
        public static readonly LocalizableString RPT_NET_AMOUNT_SALES = L(nameof(RPT_NET_AMOUNT_SALES), "Importe neto de ventas");
        public static readonly LocalizableString RPT_NET_AMOUNT_SALES_S = L(nameof(RPT_NET_AMOUNT_SALES_S), "Importe neto de ventas");
        public static readonly LocalizableString RPT_NO = L(nameof(RPT_NO), "No");
        /// <summary>
        /// The 'Nº de' counts use the full words 'facturas simplificadas' and 'devoluciones
        /// simplificadas', where the ESCPOS count labels shorten them to 'Fra. Simp.' and 'Dev.
        /// Simp.'.
        /// </summary>
        public static readonly LocalizableString RPT_NUMBER_OF_BASIC_INVOICES = L(nameof(RPT_NUMBER_OF_BASIC_INVOICES), "Nº de facturas simplificadas");
        public static readonly LocalizableString RPT_NUMBER_OF_BASIC_REFUNDS = L(nameof(RPT_NUMBER_OF_BASIC_REFUNDS), "Nº de devoluciones simplificadas");
        public static readonly LocalizableString RPT_NUMBER_OF_CANCELLATIONS_S = L(nameof(RPT_NUMBER_OF_CANCELLATIONS_S), "Nº de anulaciones");
        public static readonly LocalizableString RPT_NUMBER_OF_DELIVERY_NOTES = L(nameof(RPT_NUMBER_OF_DELIVERY_NOTES), "Nº de albaranes");
        public static readonly LocalizableString RPT_NUMBER_OF_EXPENSES = L(nameof(RPT_NUMBER_OF_EXPENSES), "Nº de gastos");
        public static readonly LocalizableString RPT_NUMBER_OF_INCOMES = L(nameof(RPT_NUMBER_OF_INCOMES), "Nº de ingresos");
        public static readonly LocalizableString RPT_NUMBER_OF_INCOMING_DELIVERY_NOTES = L(nameof(RPT_NUMBER_OF_INCOMING_DELIVERY_NOTES), "Nº de albaranes de entrada");
        public static readonly LocalizableString RPT_NUMBER_OF_INVOICES = L(nameof(RPT_NUMBER_OF_INVOICES), "Nº de facturas");
        public static readonly LocalizableString RPT_NUMBER_OF_REFUNDS = L(nameof(RPT_NUMBER_OF_REFUNDS), "Nº de devoluciones");
        public static readonly LocalizableString RPT_NUMBER_OF_STANDARD_INVOICES = L(nameof(RPT_NUMBER_OF_STANDARD_INVOICES), "Nº de facturas ordinarias");
        public static readonly LocalizableString RPT_NUMBER_OF_STANDARD_REFUNDS = L(nameof(RPT_NUMBER_OF_STANDARD_REFUNDS), "Nº de devoluciones ordinarias");
        public static readonly LocalizableString RPT_NUMBER_OF_TICKETS = L(nameof(RPT_NUMBER_OF_TICKETS), "Nº de tickets");
        public static readonly LocalizableString RPT_PRICE = L(nameof(RPT_PRICE), "Precio");
        public static readonly LocalizableString RPT_QUANTITY = L(nameof(RPT_QUANTITY), "Cantidad");
        public static readonly LocalizableString RPT_REFUNDS = L(nameof(RPT_REFUNDS), "Devoluciones");
        public static readonly LocalizableString RPT_STANDARD_REFUNDS = L(nameof(RPT_STANDARD_REFUNDS), "Devoluciones ordinarias");
        public static readonly LocalizableString RPT_SUMMARY = L(nameof(RPT_SUMMARY), "Resumen");
        /// <summary>
        /// The key is the field name exactly as spelled, so a translation entry has to use
        /// RPT_SURCHAGE_NOT_INCLUDED letter for letter.
        /// </summary>
        public static readonly LocalizableString RPT_SURCHAGE_NOT_INCLUDED = L(nameof(RPT_SURCHAGE_NOT_INCLUDED), "Recargo no incluido");
        public static readonly LocalizableString RPT_SURCHARGE_AMOUNT = L(nameof(RPT_SURCHARGE_AMOUNT), "Importe del recargo");
        public static readonly LocalizableString RPT_SURCHARGE_S = L(nameof(RPT_SURCHARGE_S), "Recargo");
        public static readonly LocalizableString RPT_TABLE_COMPANIONS = L(nameof(RPT_TABLE_COMPANIONS), "Comensales");
        public static readonly LocalizableString RPT_TICKETS = L(nameof(RPT_TICKETS), "Tickets");
        /// <summary>
        /// This has the same default as RPT_NUMBER_OF_TICKETS, but the two keys are separate
        /// entries.
        /// </summary>
        public static readonly LocalizableString RPT_TICKETS_COUNT = L(nameof(RPT_TICKETS_COUNT), "Nº de tickets");
        public static readonly LocalizableString RPT_TOTAL_AMOUNT = L(nameof(RPT_TOTAL_AMOUNT), "Importe total");
        public static readonly LocalizableString RPT_TOTAL_COMPANIONS = L(nameof(RPT_TOTAL_COMPANIONS), "Total de comensales");
        public static readonly LocalizableString RPT_TOTAL_COST_AMOUNT = L(nameof(RPT_TOTAL_COST_AMOUNT), "Coste total");
        public static readonly LocalizableString RPT_TOTAL_CUOTA = L(nameof(RPT_TOTAL_CUOTA), "Cuota total");
        public static readonly LocalizableString RPT_TOTAL_GROSS = L(nameof(RPT_TOTAL_GROSS), "Total bruto");
        public static readonly LocalizableString RPT_TOTAL_GROSS_AMOUNT = L(nameof(RPT_TOTAL_GROSS_AMOUNT), "Importe bruto total");
        public static readonly LocalizableString RPT_TOTAL_NET = L(nameof(RPT_TOTAL_NET), "Total neto");
        public static readonly LocalizableString RPT_TOTAL_NET_AMOUNT = L(nameof(RPT_TOTAL_NET_AMOUNT), "Importe neto total");
        /// <summary>
        /// 'Beneficio total' differs from the 'Margen Total' of
        /// SQL_MENU_ENGINEERING_TOTAL_PROFIT_CLM. Each report keeps the word given in its own key.
        /// </summary>
        public static readonly LocalizableString RPT_TOTAL_PROFIT_AMOUNT = L(nameof(RPT_TOTAL_PROFIT_AMOUNT), "Beneficio total");
        public static readonly LocalizableString RPT_TOTAL_QUANTITY = L(nameof(RPT_TOTAL_QUANTITY), "Cantidad total");
        public static readonly LocalizableString RPT_TOTAL_SURCHARGE = L(nameof(RPT_TOTAL_SURCHARGE), "Recargo total");
        public static readonly LocalizableString RPT_TOTAL_TAX = L(nameof(RPT_TOTAL_TAX), "Impuestos totales");
        public static readonly LocalizableString RPT_TOTAL_TICKETS = L(nameof(RPT_TOTAL_TICKETS), "Total de tickets");
        public static readonly LocalizableString RPT_UNASIGNED_CANCELLATION_REASON = L(nameof(RPT_UNASIGNED_CANCELLATION_REASON), "Sin motivo de anulación");
        public static readonly LocalizableString RPT_UNITS_S = L(nameof(RPT_UNITS_S), "Unidades");
        /// <summary>
        /// This has the same default as SQL_WORKPLACE_CLM, under a separate key.
        /// </summary>
        public static readonly LocalizableString RPT_WORKPLACE_HEADER = L(nameof(RPT_WORKPLACE_HEADER), "Local");
        /// <summary>
        /// 'Sí' and the 'No' of RPT_NO are separate keys, so a language needs both entries for a
        /// yes/no value to be fully translated.
        /// </summary>
        public static readonly LocalizableString RPT_YES = L(nameof(RPT_YES), "Sí");
    }
}
