/*
 * Holds the kitchen display's user-facing texts as read-only static fields grouped under Res.KDS.
 * Each field is initialized by calling L with two arguments: a key string identical to the field's
 * own name, and a default text in Spanish. The static field initializers run when Res.KDS is first
 * used, in the order they appear, before any field can be read. No field reads another, and
 * nothing here reassigns a field after initialization, so callers only ever read fixed values.
 */
namespace CALVILIO.POS.Common.Localization;

public static partial class Res
{
    /// <summary>
    /// Because KDS is nested and static, it cannot be instantiated and its fields are reached as
    /// Res.KDS.NAME. Its static initialization is separate from that of the enclosing Res type.
    /// </summary>
    public static class KDS
    {
        /// <summary>
        /// Throughout this class the key string matches the field name exactly. The compiler does
        /// not link the two, so renaming a field means editing its key string by hand to keep them
        /// matching. This message tells the user to check the settings and the assigned kitchen
        /// monitor.
        /// </summary>
        public static readonly LocalizableString MSG_INVALID_DISPLAY_CONFIGURATION = L("MSG_INVALID_DISPLAY_CONFIGURATION", "No se puede iniciar sesión porque la configuración no es correcta. Revise la configuración y compruebe que ha asignado el Monitor de Cocina correcto.");
        public static readonly LocalizableString MSG_WARNING = L("MSG_WARNING", "Atención");
        /// <summary>
        /// This message asks for two selections together, a kitchen monitor and a default language,
        /// so it covers the case where either one is missing.
        /// </summary>
        public static readonly LocalizableString MSG_DISPLAY_AND_LANGUAGE_MUST_BE_SELECTED = L("MSG_DISPLAY_AND_LANGUAGE_MUST_BE_SELECTED", "Debe seleccionar un monitor de cocina y el idioma por defecto");
        public static readonly LocalizableString PREPARATION_ORDER_SELECTOR_ALL_SELECT_OPTION = L("PREPARATION_ORDER_SELECTOR_ALL_SELECT_OPTION", "Todos");
        /// <summary>
        /// This field has the same text as CONFIGURATION_SCREEN below, under a separate key, so the
        /// two can diverge without affecting each other.
        /// </summary>
        public static readonly LocalizableString CONFIGURATION_SCREEN_CONFIGURATION = L("CONFIGURATION_SCREEN_CONFIGURATION", "Configuración");
        public static readonly LocalizableString CONFIGURATION_SCREEN_SHOW_PREPARING_ORDERS = L("CONFIGURATION_SCREEN_SHOW_PREPARING_ORDERS", "Mostrar pedidos en preparación.");
        public static readonly LocalizableString CONFIGURATION_SCREEN_INCLUDE_SERVED_ORDERS = L("CONFIGURATION_SCREEN_INCLUDE_SERVED_ORDERS", "Mantener visibles los pedidos entregados.");
        public static readonly LocalizableString CONFIGURATION_SCREEN_KITCHEN_DISPLAY_LBL = L("CONFIGURATION_SCREEN_KITCHEN_DISPLAY_LBL", "Monitor:");
        /// <summary>
        /// This is the label for the font size setting. FONT_SIZE_SMALL, FONT_SIZE_MEDIUM and
        /// FONT_SIZE_LARGE near the end are the only size words in this class.
        /// </summary>
        public static readonly LocalizableString CONFIGURATION_SCREEN_FONT_SIZE_LBL = L("CONFIGURATION_SCREEN_FONT_SIZE_LBL", "Tamaño Fuente:");
        public static readonly LocalizableString CONFIGURATION_SCREEN_KITCHEN_LANGUAGE_LBL = L("CONFIGURATION_SCREEN_KITCHEN_LANGUAGE_LBL", "Idioma:");
        public static readonly LocalizableString CONFIGURATION_SCREEN_LOG_LEVEL_LBL = L("CONFIGURATION_SCREEN_LOG_LEVEL_LBL", "Log:");
        public static readonly LocalizableString CONFIGURATION_SCREEN_BEEP_ON_NEW_PREPARATIONS_CHK = L("CONFIGURATION_SCREEN_BEEP_ON_NEW_PREPARATIONS_CHK", "Emitir sonido al recibir nuevas preparaciones.");
        /// <summary>
        /// The label text gives the unit as seconds ("seg."), so any figure shown beside it should
        /// be in seconds.
        /// </summary>
        public static readonly LocalizableString CONFIGURATION_SCREEN_LAST_ORDER_VISUALIZATION_TIME_LBL = L("CONFIGURATION_SCREEN_LAST_ORDER_VISUALIZATION_TIME_LBL", "Resaltar pedido (seg.):");

        public static readonly LocalizableString CONFIGURATION_SCREEN = L("CONFIGURATION_SCREEN", "Configuración");
        public static readonly LocalizableString CONFIGURATION_SCREEN_INFO = L("CONFIGURATION_SCREEN_INFO", "Seleccione los parámetros del monitor de cocina");
        public static readonly LocalizableString CONFIGURATION_SCREEN_SALECENTER_LBL = L("CONFIGURATION_SCREEN_SALECENTER_LBL", "Mostrar los pedidos de los siguientes centros de venta:");
        /// <summary>
        /// This field and the next one word two alternatives: orders from all sale centers, or only
        /// from the centers listed after it.
        /// </summary>
        public static readonly LocalizableString CONFIGURATION_SCREEN_SHOW_FROM_ALL_SALECENTERS = L("CONFIGURATION_SCREEN_SHOW_FROM_ALL_SALECENTERS", "Mostrar pedidos de todos los centros de venta.");
        public static readonly LocalizableString CONFIGURATION_SCREEN_SHOW_FROM_THE_FOLLOWING_SALCECENTERS = L("CONFIGURATION_SCREEN_SHOW_FROM_THE_FOLLOWING_SALCECENTERS", "Mostrar pedidos sólo de los siguientes centros de venta:");
        public static readonly LocalizableString CONFIGURATION_SCREEN_DISPLAY_ORDER_MODE = L("CONFIGURATION_SCREEN_DISPLAY_ORDER_MODE", "Mostrar pedidos por:");
        public static readonly LocalizableString CONFIGURATION_SCREEN_SHOW_STANDARD_SALES_ORDERS = L("CONFIGURATION_SCREEN_SHOW_STANDARD_SALES_ORDERS", "Pedidos Estándar.");
        public static readonly LocalizableString CONFIGURATION_SCREEN_SHOW_DELIVERY_SALES_ORDERS = L("CONFIGURATION_SCREEN_SHOW_DELIVERY_SALES_ORDERS", "Pedidos de Delivery.");
        public static readonly LocalizableString CONFIGURATION_SCREEN_SHOW_TAKEAWAY_SALES_ORDERS = L("CONFIGURATION_SCREEN_SHOW_TAKEAWAY_SALES_ORDERS", "Pedidos de Take Away.");
        public static readonly LocalizableString CONFIGURATION_SCREEN_SHOW_LOCAL_PREPARATIONS = L("CONFIGURATION_SCREEN_SHOW_LOCAL_PREPARATIONS", "Preparaciones.");
        /// <summary>
        /// The {0} slot takes the first argument under composite formatting. If it is formatted
        /// with no argument at all, string.Format throws a FormatException, because index 0 has
        /// nothing to bind to.
        /// </summary>
        public static readonly LocalizableString CONFIGURATION_SCREEN_VERSION = L("CONFIGURATION_SCREEN_VERSION", "Versión {0}");
        public static readonly LocalizableString CONFIGURATION_SCREEN_CONFIRM_PASSWORD_LBL = L("CONFIGURATION_SCREEN_CONFIRM_PASSWORD_LBL", "Introduzca la clave");
        public static readonly LocalizableString CONFIGURATION_SCREEN_CONFIRM_PASSWORD_PLACEHOLDER = L("CONFIGURATION_SCREEN_CONFIRM_PASSWORD_PLACEHOLDER", "Clave");
        /// <summary>
        /// The help text points the user to the distributor's configuration file as the place where
        /// the key is set. It pairs with the label and placeholder on the two lines above.
        /// </summary>
        public static readonly LocalizableString CONFIGURATION_SCREEN_CONFIRM_PASSWORD_HELP_LBL = L("CONFIGURATION_SCREEN_CONFIRM_PASSWORD_HELP_LBL", "Introduzca la clave establecida en el archivo de configuración del distribuidor.");
        public static readonly LocalizableString PRODUCTS_FILTER_ALL = L("PRODUCTS_FILTER_ALL", "Todos");
        public static readonly LocalizableString PRODUCTS_FILTER_TITLE = L("PRODUCTS_FILTER_TITLE", "Filtrar comandas");
        public static readonly LocalizableString PRODUCTS_FILTER_SEARCH_PLACEHOLDER = L("PRODUCTS_FILTER_SEARCH_PLACEHOLDER", "Introduzca algún producto");
        public static readonly LocalizableString PRODUCTS_SEARCH_RECIPE_LBL = L("PRODUCTS_SEARCH_RECIPE_LBL", "Busque una receta");
        public static readonly LocalizableString PRODUCTS_EMPTY_SEARCH_RECIPE_LBL = L("PRODUCTS_EMPTY_SEARCH_RECIPE_LBL", "No se ha encontrado ningún producto con receta");
        public static readonly LocalizableString RECENT_PREPARATIONS_LBL = L("RECENT_PREPARATIONS_LBL", "Últimas operaciones");
        public static readonly LocalizableString EMPTY_RECENT_PREPARATIONS_LBL = L("EMPTY_RECENT_PREPARATIONS_LBL", "No hay operaciones recientes");
        public static readonly LocalizableString ORDER_SCREEN_PREPARING_LBL = L("ORDER_SCREEN_PREPARING_LBL", "Preparando");
        public static readonly LocalizableString ORDER_SCREEN_READY_LBL = L("ORDER_SCREEN_READY_LBL", "Listo");
        /// <summary>
        /// This text has one slot for the minute count. Formatting it with 12 gives "12 min.".
        /// </summary>
        public static readonly LocalizableString PREPARATION_TIME_INFO = L("PREPARATION_TIME_INFO", "{0} min.");
        public static readonly LocalizableString PREPARATION_MENU_ITEM_MARK = L("PREPARATION_MENU_ITEM_MARK", "(M)");
        /// <summary>
        /// This field and the next carry the same count in a long and a short wording. Formatting
        /// both with 4 gives "4 Comensales" and "4 Com.", so the short form can stand in where
        /// space is tight.
        /// </summary>
        public static readonly LocalizableString PREPARATION_GUESTS = L("PREPARATION_GUESTS", "{0} Comensales");
        public static readonly LocalizableString PREPARATION_GUESTS_SMALL = L("PREPARATION_GUESTS_SMALL", "{0} Com.");
        public static readonly LocalizableString TIME_HEADER = L("TIME_HEADER", "Hora");
        public static readonly LocalizableString USERNAME_HEADER = L("USERNAME_HEADER", "Usuario");
        public static readonly LocalizableString ACTION_HEADER = L("ACTION_HEADER", "Acción");
        /// <summary>
        /// This title has the same text as RECIPE_DIALOG_INGREDIENTS_CLM below under a different
        /// key, so the dialog title and the column header can be changed independently.
        /// </summary>
        public static readonly LocalizableString RECIPE_DIALOG_TITLE = L("RECIPE_DIALOG_TITLE", "Ingredientes");
        public static readonly LocalizableString RECIPE_DIALOG_SHRINK_PERCENTAGE_CLM = L("RECIPE_DIALOG_SHRINK_PERCENTAGE_CLM", "Merma (%)");
        public static readonly LocalizableString RECIPE_DIALOG_SHRINK_RECIPE_CLM = L("RECIPE_DIALOG_SHRINK_RECIPE_CLM", "Receta");
        public static readonly LocalizableString RECIPE_DIALOG_INGREDIENTS_CLM = L("RECIPE_DIALOG_INGREDIENTS_CLM", "Ingredientes");
        public static readonly LocalizableString RECIPE_DIALOG_IS_NOT_CONFIGURED = L("RECIPE_DIALOG_IS_NOT_CONFIGURED", "La receta no se encuentra configurada.");
        public static readonly LocalizableString RECIPE_DIALOG_PREPARATION_LBL = L("RECIPE_DIALOG_PREPARATION_LBL", "Preparación");
        public static readonly LocalizableString PRODUCTS_WITH_RECIPE_DIALOG_TITLE = L("PRODUCTS_WITH_RECIPE_DIALOG_TITLE", "Recetas");
        public static readonly LocalizableString PRODUCTS_WITH_RECIPE_SEARCH_LBL = L("PRODUCTS_WITH_RECIPE_SEARCH_LBL", "Buscar:");
        public static readonly LocalizableString PREPARATION_INFO_DIALOG_TITLE = L("PREPARATION_INFO_DIALOG_TITLE", "Detalles");
        /// <summary>
        /// This text has two slots separated by a slash. Formatting it with 3 and 5 gives "3/5".
        /// Both arguments are needed, because a missing second one makes string.Format throw a
        /// FormatException for index 1.
        /// </summary>
        public static readonly LocalizableString PREPARATION_INFO_DIALOG_TITLE_WITH_DETAILS = L("PREPARATION_INFO_DIALOG_TITLE_WITH_DETAILS", "{0}/{1}");
        public static readonly LocalizableString PRODUCT_AVAILABILITY_DIALOG_TITLE = L("PRODUCT_AVAILABILITY_DIALOG_TITLE", "Disponibilidad de productos");
        public static readonly LocalizableString PRODUCT_AVAILABILITY_ADD_PRODUCT_LBL = L("PRODUCT_AVAILABILITY_ADD_PRODUCT_LBL", "Añade o elimina productos disponibles");
        public static readonly LocalizableString PRODUCT_AVAILABILITY_PRODUCT_LBL = L("PRODUCT_AVAILABILITY_PRODUCT_LBL", "Producto");
        public static readonly LocalizableString PRODUCT_AVAILABILITY_QUANTITY_LBL = L("PRODUCT_AVAILABILITY_QUANTITY_LBL", "Cantidad disponible");
        public static readonly LocalizableString PRODUCT_AVAILABILITY_SHOW_AVAILABLE_ONLY_CHK = L("PRODUCT_AVAILABILITY_SHOW_AVAILABLE_ONLY_CHK", "Mostrar solo productos disponibles");
        public static readonly LocalizableString PRODUCT_AVAILABILITY_SEARCH_INPUT_PLACEHOLDER = L("PRODUCT_AVAILABILITY_SEARCH_INPUT_PLACEHOLDER", "Introduzca el producto");
        public static readonly LocalizableString PRODUCT_AVAILABILITY_EMPTY_SEARCH_LBL = L("PRODUCT_AVAILABILITY_EMPTY_SEARCH_LBL", "No se ha encontrado ningún producto");
        /// <summary>
        /// These three size names are the small, medium and large choices. Adding another size
        /// means adding a new field here with a key that matches its name.
        /// </summary>
        public static readonly LocalizableString FONT_SIZE_SMALL = L("FONT_SIZE_SMALL", "Pequeño");
        public static readonly LocalizableString FONT_SIZE_MEDIUM = L("FONT_SIZE_MEDIUM", "Mediano");
        public static readonly LocalizableString FONT_SIZE_LARGE = L("FONT_SIZE_LARGE", "Grande");
        /// <summary>
        /// This is the last field of the group. New texts can be added anywhere in the list, since
        /// no initializer depends on another field.
        /// </summary>
        public static readonly LocalizableString SHOW_PREPARATION_AUDITORY_LBL = L("SHOW_PREPARATION_AUDITORY_LBL", "Auditoría");

    }
}
