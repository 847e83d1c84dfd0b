/*
 * Defines a fixed set of user-interface texts that the program reads by field name. Each text is a
 * static readonly LocalizableString built once by passing two arguments to L: the field's own
 * identifier, obtained with nameof, and a default Spanish text. The nested Common class holds
 * generic button captions, and texts for the about, missing-component, password-confirmation and
 * unhandled-error dialogs. It also holds filter-panel wording, two boolean token lists and CSV
 * column headers. Because nameof yields the identifier itself, renaming a field also changes the
 * key passed with its text.
 */
namespace CALVILIO.POS.Common.Localization
{
    public static partial class Res
    {
        /// <summary>
        /// Every field follows one pattern: the first argument is nameof of that same field, so key
        /// and identifier cannot drift apart, and the second is the Spanish default. Suffixes group
        /// the entries by use: _BTN for button captions, _LBL for labels, _GRP for group titles,
        /// _CHK for check box text, _LNK for link text and _COLUMN for CSV headers. The CMN_ prefix
        /// covers the filter panel and the boolean token lists.
        /// </summary>
        public static class Common
        {
            /// <summary>
            /// Static readonly fields are assigned in declaration order when Common is first
            /// initialized, so the first read of any member runs L for every entry in this class.
            /// An exception thrown by any of those calls would surface as a
            /// TypeInitializationException on access to the class.
            /// </summary>
            public static readonly LocalizableString OK_BTN = L(nameof(OK_BTN), "Aceptar");
            public static readonly LocalizableString UNDERSTOOD_BTN = L(nameof(UNDERSTOOD_BTN), "Entendido");
            public static readonly LocalizableString CANCEL_BTN = L(nameof(CANCEL_BTN), "Cancelar");
            public static readonly LocalizableString WARNING = L(nameof(WARNING), "Atención");
            public static readonly LocalizableString BACK_BTN = L(nameof(BACK_BTN), "Volver");
            public static readonly LocalizableString ERROR = L(nameof(ERROR), "Error");
            public static readonly LocalizableString PRINT_BTN = L(nameof(PRINT_BTN), "Imprimir");
            public static readonly LocalizableString PROCEED_BTN = L(nameof(PROCEED_BTN), "Continuar");
            public static readonly LocalizableString NEXT_BTN = L(nameof(NEXT_BTN), "Siguiente");
            public static readonly LocalizableString CLOSE_BTN = L(nameof(CLOSE_BTN), "Cerrar");
            public static readonly LocalizableString NO_BTN = L(nameof(NO_BTN), "No");
            public static readonly LocalizableString YES_BTN = L(nameof(YES_BTN), "Sí");
            public static readonly LocalizableString PREVIOUS_BTN = L(nameof(PREVIOUS_BTN), "Anterior");
            public static readonly LocalizableString DELETE_BTN = L(nameof(DELETE_BTN), "Eliminar");
            public static readonly LocalizableString EDIT_BTN = L(nameof(EDIT_BTN), "Editar");
            public static readonly LocalizableString NEW_BTN = L(nameof(NEW_BTN), "Nuevo");
            public static readonly LocalizableString TOGGLE_ALL = L(nameof(TOGGLE_ALL), "Marcar/Desmarcar todos");
            public static readonly LocalizableString COPY_BTN = L(nameof(COPY_BTN), "Copiar");
            /// <summary>
            /// A single conjunction word rather than a caption, yet it is still built through L
            /// under its own key like the rest.
            /// </summary>
            public static readonly LocalizableString AND = L(nameof(AND), "y");
            public static readonly LocalizableString SAVE_BTN = L(nameof(SAVE_BTN), "Guardar");
            public static readonly LocalizableString UPDATE_BTN = L(nameof(UPDATE_BTN), "Actualizar");
            public static readonly LocalizableString CLEAR_BTN = L(nameof(CLEAR_BTN), "Limpiar");
            public static readonly LocalizableString EXIT_BTN = L(nameof(EXIT_BTN), "Salir");
            public static readonly LocalizableString SHOW_REPORT_BTN = L(nameof(SHOW_REPORT_BTN), "Mostrar Informe");
            public static readonly LocalizableString ADD_BTN = L(nameof(ADD_BTN), "Añadir");
            public static readonly LocalizableString DISCARD_BTN = L(nameof(DISCARD_BTN), "Descartar");
            public static readonly LocalizableString SEARCH_BTN = L(nameof(SEARCH_BTN), "Buscar");
            public static readonly LocalizableString RELOAD_BTN = L(nameof(RELOAD_BTN), "Recargar");
            public static readonly LocalizableString SEND_BTN = L(nameof(SEND_BTN), "Enviar");
            public static readonly LocalizableString DOWNLOAD_BTN = L(nameof(DOWNLOAD_BTN), "Descargar");
            public static readonly LocalizableString ATTACH_DOCUMENTS_BTN = L(nameof(ATTACH_DOCUMENTS_BTN), "Asociar Archivos");
            public static readonly LocalizableString ESC_POS_PREVIEW_CONTROL_EXPLORER_VERSION_LBL = L(nameof(ESC_POS_PREVIEW_CONTROL_EXPLORER_VERSION_LBL), "Algunos formatos de impresión pueden no ser apreciados en la vista previa. Para la correcta visualización de imágenes en la vista previa, es necesario disponer de Microsoft Internet Explorer 8 o superior instalado. ");
            /// <summary>
            /// ABOUT and ABOUT_VERSION_LBL each carry one composite-format placeholder {0}. Given
            /// to string.Format, they need at least one argument or a FormatException is thrown;
            /// with the argument "abc", the second becomes "Versión abc".
            /// </summary>
            public static readonly LocalizableString ABOUT = L(nameof(ABOUT), "Acerca de {0}");
            public static readonly LocalizableString ABOUT_VERSION_LBL = L(nameof(ABOUT_VERSION_LBL), "Versión {0}");
            public static readonly LocalizableString FULL_SCREEN_EXIT_BTN = L(nameof(FULL_SCREEN_EXIT_BTN), "Salir de pantalla completa");
            public static readonly LocalizableString RDL_PRINT_PREVIEW_FULL_SCREEN_BTN = L(nameof(RDL_PRINT_PREVIEW_FULL_SCREEN_BTN), "Ver a pantalla completa");
            public static readonly LocalizableString ABOUT_INSTALLED_COMPONENTS_LBL = L(nameof(ABOUT_INSTALLED_COMPONENTS_LBL), "Componentes instalados:");
            public static readonly LocalizableString ABOUT_WARNING_LBL = L(nameof(ABOUT_WARNING_LBL), "Advertencia: Este programa está protegido por las leyes de derechos de autor y otros tratados internacionales. La reproducción o distribución ilícitas de este programa o de cualquier parte del mismo está penada por la ley con severas sanciones civiles y penales y será objeto de todas las acciones judiciales que correspondan.");
            public static readonly LocalizableString ABOUT_LICENSE_INFO_LBL = L(nameof(ABOUT_LICENSE_INFO_LBL), "Información de Licencia:");
            public static readonly LocalizableString COMPONENT_NOT_FOUND = L(nameof(COMPONENT_NOT_FOUND), "Componente no encontrado");
            /// <summary>
            /// Both this title and the description below put the {0} placeholder inside single
            /// quotes right after the word for component, so each expects one value to fill it.
            /// </summary>
            public static readonly LocalizableString COMPONENT_NOT_FOUND_TITLE_LBL = L(nameof(COMPONENT_NOT_FOUND_TITLE_LBL), "El componente '{0}' no se encuentra instalado.");
            /// <summary>
            /// Same default text as WARNING, but a distinct key, so the two are separate entries
            /// despite reading alike.
            /// </summary>
            public static readonly LocalizableString COMPONENT_NOT_FOUND_WARN_GRP = L(nameof(COMPONENT_NOT_FOUND_WARN_GRP), "Atención");
            public static readonly LocalizableString COMPONENT_NOT_FOUND_DESCRIPTION_LBL = L(nameof(COMPONENT_NOT_FOUND_DESCRIPTION_LBL), "El componente '{0}'  no se encuentra instalado y es necesario para poder ejecutar Ágora. Puede descargarlo desde la dirección web indicada más abajo.");
            public static readonly LocalizableString COMPONENT_NOT_FOUND_DOWNLOAD_URL_LBL = L(nameof(COMPONENT_NOT_FOUND_DOWNLOAD_URL_LBL), "Página de descarga:");
            public static readonly LocalizableString PASSWORD_CONFIRMATION = L(nameof(PASSWORD_CONFIRMATION), "Confirmar Operación");
            public static readonly LocalizableString PASSWORD_CONFIRMATION_GRP = L(nameof(PASSWORD_CONFIRMATION_GRP), "Confirmación");
            /// <summary>
            /// The bracketed "[Aceptar]" is a literal copy of the OK_BTN default text; editing
            /// OK_BTN does not change this sentence, so the two must be kept in step by hand.
            /// </summary>
            public static readonly LocalizableString PASSWORD_CONFIRMATION_INTRODUCE_PASSWORD_LBL = L(nameof(PASSWORD_CONFIRMATION_INTRODUCE_PASSWORD_LBL), "Para continuar, introduzca su clave de usuario y pulse el botón [Aceptar].");
            public static readonly LocalizableString PASSWORD_CONFIRMATION_PASSWORD_LBL = L(nameof(PASSWORD_CONFIRMATION_PASSWORD_LBL), "Clave:");
            public static readonly LocalizableString SHOW_DOCUMENT_GRP = L(nameof(SHOW_DOCUMENT_GRP), "Contenido de {0}");
            public static readonly LocalizableString UNHANDLED_EXCEPTION = L(nameof(UNHANDLED_EXCEPTION), "Error inesperado");
            public static readonly LocalizableString UNHANDLED_EXCEPTION_TITLE_LBL = L(nameof(UNHANDLED_EXCEPTION_TITLE_LBL), "'{0}' ha encontrado un problema inesperado y se cerrará.");
            public static readonly LocalizableString UNHANDLED_EXCEPTION_ERROR_GRP = L(nameof(UNHANDLED_EXCEPTION_ERROR_GRP), "Error");
            /// <summary>
            /// One placeholder sits mid-sentence; the value and its formatting come entirely from
            /// the caller, because this string adds no format specifier after the 0.
            /// </summary>
            public static readonly LocalizableString UNHANDLED_EXCEPTION_EXCEPTION_DATE_LBL = L(nameof(UNHANDLED_EXCEPTION_EXCEPTION_DATE_LBL), "El error ocurrió a las {0}");
            /// <summary>
            /// The bracketed "[Cerrar]" repeats the CLOSE_BTN default as plain text rather than
            /// referring to that field.
            /// </summary>
            public static readonly LocalizableString UNHANDLED_EXCEPTION_DESCRIPTION_LBL = L(nameof(UNHANDLED_EXCEPTION_DESCRIPTION_LBL), "A continuación, cuando pulse el botón [Cerrar] la aplicación se cerrará inmediatamente. Si desea volver a ejecutar la aplicación automáticamente marque el check de [Reiniciar] y pulse en [Cerrar].");
            public static readonly LocalizableString UNHANDLED_EXCEPTION_RESTART_CHK = L(nameof(UNHANDLED_EXCEPTION_RESTART_CHK), "Volver a ejecutar la aplicación");
            /// <summary>
            /// The show and hide link texts are separate entries, so each state of the details
            /// section has its own caption.
            /// </summary>
            public static readonly LocalizableString UNHANDLED_EXCEPTION_SHOW_DETAILS_LNK = L(nameof(UNHANDLED_EXCEPTION_SHOW_DETAILS_LNK), "Mostrar detalles");
            public static readonly LocalizableString UNHANDLED_EXCEPTION_DETAILS_GRP = L(nameof(UNHANDLED_EXCEPTION_DETAILS_GRP), "Detalles");
            public static readonly LocalizableString UNHANDLED_EXCEPTION_HIDE_DETAILS_LNK = L(nameof(UNHANDLED_EXCEPTION_HIDE_DETAILS_LNK), "Ocultar detalles");
            public static readonly LocalizableString UNHANDLED_EXCEPTION_GET_LOGS_LNK = L(nameof(UNHANDLED_EXCEPTION_GET_LOGS_LNK), "Preparar envío de logs");
            /// <summary>
            /// Same default text as DELETE_BTN but a separate key, kept apart from the generic
            /// delete caption.
            /// </summary>
            public static readonly LocalizableString CMN_REMOVE_FILTER = L(nameof(CMN_REMOVE_FILTER), "Eliminar");
            public static readonly LocalizableString CMN_FILTER_CONTAINS = L(nameof(CMN_FILTER_CONTAINS), "contiene");
            public static readonly LocalizableString CMN_FILTER_IS_EQUAL_TO = L(nameof(CMN_FILTER_IS_EQUAL_TO), "es igual a");
            public static readonly LocalizableString CMN_FILTER_IS_GREATER_THAN = L(nameof(CMN_FILTER_IS_GREATER_THAN), "es mayor que");
            public static readonly LocalizableString CMN_FILTER_IS_LESS_THAN = L(nameof(CMN_FILTER_IS_LESS_THAN), "es menor que");
            public static readonly LocalizableString CMN_FILTER_IS_NOT_EQUAL_TO = L(nameof(CMN_FILTER_IS_NOT_EQUAL_TO), "es diferente de");
            /// <summary>
            /// This entry and the next are complementary conditions; their texts differ only by the
            /// leading negation "no".
            /// </summary>
            public static readonly LocalizableString CMN_FILTER_IS_NOT_NULL_OR_EMPTY = L(nameof(CMN_FILTER_IS_NOT_NULL_OR_EMPTY), "no es vacío");
            public static readonly LocalizableString CMN_FILTER_IS_NULL_OR_EMPTY = L(nameof(CMN_FILTER_IS_NULL_OR_EMPTY), "es vacío");
            /// <summary>
            /// A comma-separated list of tokens with no spaces around the commas. Splitting on ','
            /// gives 12 entries, from "1" first to "s" last. Both the accented "sí" and the
            /// unaccented "si" are listed, as are single letters such as "t", "c", "v" and "s".
            /// </summary>
            public static readonly LocalizableString CMN_TRUE_REPRESENTATIONS = L(nameof(CMN_TRUE_REPRESENTATIONS), "1,sí,si,cierto,verdadero,verdad,t,c,activo,v,true,s");
            /// <summary>
            /// Splitting on ',' gives 7 entries, from "0" to "n". No token here also appears in the
            /// true list: the single letters here are "f" and "n", while those there are "t", "c",
            /// "v" and "s".
            /// </summary>
            public static readonly LocalizableString CMN_FALSE_REPRESENTATIONS = L(nameof(CMN_FALSE_REPRESENTATIONS), "0,no,falso,inactivo,f,false,n");
            public static readonly LocalizableString CMN_FILTER_OPTIONS = L(nameof(CMN_FILTER_OPTIONS), "Opciones de Filtrado:");
            public static readonly LocalizableString CMN_ADD_FILTER = L(nameof(CMN_ADD_FILTER), "Añadir filtro");
            public static readonly LocalizableString CMN_REMOVE_ALL_FILTERS = L(nameof(CMN_REMOVE_ALL_FILTERS), "Eliminar todos");
            public static readonly LocalizableString CMN_APPLY_FILTER = L(nameof(CMN_APPLY_FILTER), "Aplicar filtro");
            public static readonly LocalizableString CMN_SHOW_FILTER = L(nameof(CMN_SHOW_FILTER), "Mostrar filtro");
            public static readonly LocalizableString CMN_HIDE_FILTER = L(nameof(CMN_HIDE_FILTER), "Ocultar filtro");
            /// <summary>
            /// The text ends with a colon followed by a space, so anything appended directly after
            /// it is already separated from the label.
            /// </summary>
            public static readonly LocalizableString CMN_TEXT_FILTER_DESCRIPTION = L(nameof(CMN_TEXT_FILTER_DESCRIPTION), "Búsqueda por texto libre: ");
            /// <summary>
            /// The angle brackets are ordinary characters inside the string, part of the default
            /// text itself.
            /// </summary>
            public static readonly LocalizableString CMN_TEXT_FILTER_EMPTY = L(nameof(CMN_TEXT_FILTER_EMPTY), "<cadena vacía>");
            /// <summary>
            /// CSV_PRODUCT_*_COLUMN entries hold column header texts, one key per header. Price
            /// headers come as plain, add-in and menu-supplement variants, each mirrored below by
            /// an alternative counterpart.
            /// </summary>
            public static readonly LocalizableString CSV_PRODUCT_NAME_COLUMN = L(nameof(CSV_PRODUCT_NAME_COLUMN), "Producto");
            public static readonly LocalizableString CSV_PRODUCT_ALLERGENS_COLUMN = L(nameof(CSV_PRODUCT_ALLERGENS_COLUMN), "Alérgenos");
            public static readonly LocalizableString CSV_PRODUCT_PRICE_COLUMN = L(nameof(CSV_PRODUCT_PRICE_COLUMN), "Precio");
            public static readonly LocalizableString CSV_PRODUCT_ADDIN_PRICE_COLUMN = L(nameof(CSV_PRODUCT_ADDIN_PRICE_COLUMN), "Precio Añadido");
            public static readonly LocalizableString CSV_PRODUCT_MENU_ITEM_PRICE_COLUMN = L(nameof(CSV_PRODUCT_MENU_ITEM_PRICE_COLUMN), "Precio Supl. Menú");
            /// <summary>
            /// The three alternative price headers repeat the three plain price headers above with
            /// "Alt." appended, in the same order.
            /// </summary>
            public static readonly LocalizableString CSV_PRODUCT_ALTERNATIVE_PRICE_COLUMN = L(nameof(CSV_PRODUCT_ALTERNATIVE_PRICE_COLUMN), "Precio Alt.");
            public static readonly LocalizableString CSV_PRODUCT_ALTERNATIVE_ADDIN_PRICE_COLUMN = L(nameof(CSV_PRODUCT_ALTERNATIVE_ADDIN_PRICE_COLUMN), "Precio Añadido Alt.");
            public static readonly LocalizableString CSV_PRODUCT_ALTERNATIVE_MENU_ITEM_PRICE_COLUMN = L(nameof(CSV_PRODUCT_ALTERNATIVE_MENU_ITEM_PRICE_COLUMN), "Precio Supl. Menú Alt.");
            public static readonly LocalizableString CSV_PRODUCT_BARCODE_COLUMN = L(nameof(CSV_PRODUCT_BARCODE_COLUMN), "Código");
            public static readonly LocalizableString CSV_PRODUCT_LOT_NUMBER_COLUMN = L(nameof(CSV_PRODUCT_LOT_NUMBER_COLUMN), "Número de Lote");
            public static readonly LocalizableString CSV_PRODUCT_LOT_NOTES_COLUMN = L(nameof(CSV_PRODUCT_LOT_NOTES_COLUMN), "Notas del Lote");
            public static readonly LocalizableString CSV_PRODUCT_EXPIRATION_DATE_COLUMN = L(nameof(CSV_PRODUCT_EXPIRATION_DATE_COLUMN), "Fecha de Caducidad");
            public static readonly LocalizableString CSV_PRODUCT_PACKING_DATE_COLUMN = L(nameof(CSV_PRODUCT_PACKING_DATE_COLUMN), "Fecha de Envasado");
            /// <summary>
            /// Quantity and reference price headers sit among the lot and date columns rather than
            /// with the price group above.
            /// </summary>
            public static readonly LocalizableString CSV_PRODUCT_ACTUAL_QUANTITY_COLUMN = L(nameof(CSV_PRODUCT_ACTUAL_QUANTITY_COLUMN), "Cantidad de Venta");
            public static readonly LocalizableString CSV_PRODUCT_REFERENCE_PRICE_COLUMN = L(nameof(CSV_PRODUCT_REFERENCE_PRICE_COLUMN), "Precio de Referencia");
            public static readonly LocalizableString CSV_PRODUCT_SIZE_COLUMN = L(nameof(CSV_PRODUCT_SIZE_COLUMN), "Talla");
            public static readonly LocalizableString CSV_PRODUCT_COLOR_COLUMN = L(nameof(CSV_PRODUCT_COLOR_COLUMN), "Color");
            /// <summary>
            /// Five numbered free-text headers; the digit in each key matches the digit in its
            /// default text, from LINE1 as "Texto 1" to LINE5 as "Texto 5".
            /// </summary>
            public static readonly LocalizableString CSV_PRODUCT_LINE1_COLUMN = L(nameof(CSV_PRODUCT_LINE1_COLUMN), "Texto 1");
            public static readonly LocalizableString CSV_PRODUCT_LINE2_COLUMN = L(nameof(CSV_PRODUCT_LINE2_COLUMN), "Texto 2");
            public static readonly LocalizableString CSV_PRODUCT_LINE3_COLUMN = L(nameof(CSV_PRODUCT_LINE3_COLUMN), "Texto 3");
            public static readonly LocalizableString CSV_PRODUCT_LINE4_COLUMN = L(nameof(CSV_PRODUCT_LINE4_COLUMN), "Texto 4");
            public static readonly LocalizableString CSV_PRODUCT_LINE5_COLUMN = L(nameof(CSV_PRODUCT_LINE5_COLUMN), "Texto 5");
        }
    }
}
