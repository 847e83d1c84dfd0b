/*
 * Defines the Spanish default texts for the settings, server-monitor, backup, licensing,
 * module-activation and setup-wizard screens as static readonly LocalizableString fields nested in
 * Res.Cfg. Each field is set by one call to L with a key and a default text. No initializer reads
 * another field, so moving a declaration never changes any value. Because every key equals its
 * field name, the compiler's ban on duplicate field names also keeps the keys distinct, as long as
 * the two stay in step. A few texts carry composite-format placeholders such as {0}, and several
 * embed \r\n, \t or leading spaces as part of their layout, so those characters must survive any
 * edit or translation.
 */
namespace CALVILIO.POS.Common.Localization
{
    public static partial class Res
    {
        /// <summary>
        /// Every field in this class is built by passing the field's own name as the key and the
        /// Spanish default text to L. Keep the key string identical to the field name when adding
        /// or renaming entries. The fields are static readonly, so they are set in text order the
        /// first time Cfg is touched, and they cannot be reassigned afterwards.
        /// </summary>
        public static class Cfg
        {
            /// <summary>
            /// Window titles such as this one and COMPATIBILITY_OPTIONS, CONFIGURE_EXIT_PASSWORD
            /// and SERVER_MONITOR start with the same product prefix followed by " - ". Keep that
            /// prefix consistent when you edit one of them.
            /// </summary>
            public static readonly LocalizableString POS_SETTINGS = L("POS_SETTINGS", "Ágora - Configurar Punto de Venta");
            /// <summary>
            /// This has the same text as POS_SETTINGS_WEB_POS_LBL but a different key. The separate
            /// keys let the two labels be translated differently, so do not merge them.
            /// </summary>
            public static readonly LocalizableString POS_SETTINGS_POS_LBL = L("POS_SETTINGS_POS_LBL", "TPV:");
            /// <summary>
            /// The key ends in _LNK, but the text ends in a colon like the label texts beside it.
            /// It is the start of a label and value pair, and the value is not part of this string.
            /// </summary>
            public static readonly LocalizableString POS_SETTINGS_BACKUP_STATE_LNK = L("POS_SETTINGS_BACKUP_STATE_LNK", "Copia de Seguridad:");
            /// <summary>
            /// The three _SECTION_ entries name the point-of-sale, backup and server sections. Each
            /// is a plain heading with no colon, unlike the field labels that follow them.
            /// </summary>
            public static readonly LocalizableString POS_SETTINGS_POS_SECTION_LBL = L("POS_SETTINGS_POS_SECTION_LBL", "Punto de Venta");
            /// <summary>
            /// The text is the plural "Copias de Seguridad", while POS_SETTINGS_BACKUP_STATE_LNK
            /// uses the singular with a colon. One is a section heading and the other a single
            /// label, so keep that difference in translation.
            /// </summary>
            public static readonly LocalizableString POS_SETTINGS_BACKUP_SECTION_LBL = L("POS_SETTINGS_BACKUP_SECTION_LBL", "Copias de Seguridad");
            /// <summary>
            /// This is the same word as POS_SETTINGS_SERVER_LBL without the colon. The separate
            /// keys let the heading and the label be translated differently.
            /// </summary>
            public static readonly LocalizableString POS_SETTINGS_SERVER_SECTION_LBL = L("POS_SETTINGS_SERVER_SECTION_LBL", "Servidor");
            /// <summary>
            /// "&lt;Ninguna&gt;" is feminine because it stands in for "copia" when no backup has
            /// been made yet. POS_CONFIGURATION_CONFIGURE_PASSWORD_VALUE_LBL and
            /// SUMMARY_PAGE_NOTHING use the same form, while SUMMARY_PAGE_EMPTY_USER_LIST_LBL uses
            /// "&lt;Ninguno&gt;" to agree with "usuario".
            /// </summary>
            public static readonly LocalizableString POS_SETTINGS_NO_LAST_BACKUP_DATE_LBL = L("POS_SETTINGS_NO_LAST_BACKUP_DATE_LBL", "<Ninguna>");
            /// <summary>
            /// {0} is a composite-format placeholder for the version text. For example, "1.2" gives
            /// "Actualizar a la versión 1.2". Any literal brace added to this text must be doubled.
            /// </summary>
            public static readonly LocalizableString POS_SETTINGS_PENDING_UPDATE_LBL = L("POS_SETTINGS_PENDING_UPDATE_LBL", "Actualizar a la versión {0}");
            /// <summary>
            /// Several buttons share the text "Configurar" under other keys, such as
            /// POS_CONFIGURATION_CONFIGURE_EXIT_PASSWORD_BTN. Editing this entry leaves those
            /// unchanged, because each key is a separate field.
            /// </summary>
            public static readonly LocalizableString POS_SETTINGS_CONFIGURE_BTN = L("POS_SETTINGS_CONFIGURE_BTN", "Configurar");
            /// <summary>
            /// This text uses the English word "Backup:", while the other backup entries in this
            /// class say "Copia de Seguridad". Each key is translated on its own, so the two
            /// wordings do not affect each other.
            /// </summary>
            public static readonly LocalizableString POS_SETTINGS_BACKUP_LBL = L("POS_SETTINGS_BACKUP_LBL", "Backup:");
            /// <summary>
            /// This label and the ones after it, up to POS_SETTINGS_SERVER_LBL, each end in a
            /// colon. Translations should keep the colon at the end so the label still reads as an
            /// introduction to a value.
            /// </summary>
            public static readonly LocalizableString POS_SETTINGS_ADMIN_LBL = L("POS_SETTINGS_ADMIN_LBL", "Administración:");
            public static readonly LocalizableString POS_SETTINGS_WEB_POS_LBL = L("POS_SETTINGS_WEB_POS_LBL", "TPV:");
            /// <summary>
            /// The text "Idioma:" is also stored under POS_CONFIGURATION_LANGUAGE_LBL and
            /// CONFIGURE_SERVER_LANGUAGE_LBL, each under its own key. Changing one changes none of
            /// the others.
            /// </summary>
            public static readonly LocalizableString POS_SETTINGS_LANGUAGE_LBL = L("POS_SETTINGS_LANGUAGE_LBL", "Idioma:");
            /// <summary>
            /// The text says "Gráficos" while the key says SKIN. The other skin entries in this
            /// class use "Aspecto Gráfico" or "tema", so translate from the text, not from the key.
            /// </summary>
            public static readonly LocalizableString POS_SETTINGS_SKIN_LBL = L("POS_SETTINGS_SKIN_LBL", "Gráficos:");
            /// <summary>
            /// The same "Servidor:" text appears under CONFIGURE_SERVER_DB_SERVER_LBL,
            /// SERVER_CONFIGURATION_SERVER_LBL and SHOW_CONNECTIONS_SERVER_LBL. Editing this entry
            /// leaves those untouched.
            /// </summary>
            public static readonly LocalizableString POS_SETTINGS_SERVER_LBL = L("POS_SETTINGS_SERVER_LBL", "Servidor:");
            /// <summary>
            /// COMPATIBILITY_OPTIONS_GRP, declared next, repeats this title without the product
            /// prefix and the " - ". The same pattern holds for CONFIGURE_EXIT_PASSWORD and
            /// CONFIGURE_EXIT_PASSWORD_CHANGE_GRP.
            /// </summary>
            public static readonly LocalizableString COMPATIBILITY_OPTIONS = L("COMPATIBILITY_OPTIONS", "Ágora - Opciones de Compatibilidad");
            public static readonly LocalizableString COMPATIBILITY_OPTIONS_GRP = L("COMPATIBILITY_OPTIONS_GRP", "Opciones de Compatibilidad");
            /// <summary>
            /// Both compatibility checkbox texts are whole sentences ending in a full stop, unlike
            /// most module checkbox captions further down. Keep each one a complete sentence in
            /// translation.
            /// </summary>
            public static readonly LocalizableString COMPATIBILITY_OPTIONS_DISABLE_HARDWARE_ACCELERATION_CHK = L("COMPATIBILITY_OPTIONS_DISABLE_HARDWARE_ACCELERATION_CHK", "Deshabilitar aceleración gráfica por hardware.");
            /// <summary>
            /// The key says FIX_TOUCH_EVENTS, but the text describes turning native touch-screen
            /// events off. Translate the wording as written rather than the key's idea of a fix.
            /// </summary>
            public static readonly LocalizableString COMPATIBILITY_OPTIONS_FIX_TOUCH_EVENTS_CHK = L("COMPATIBILITY_OPTIONS_FIX_TOUCH_EVENTS_CHK", "Deshabilitar eventos nativos de pantalla táctil.");
            public static readonly LocalizableString COMPATIBILITY_OPTIONS_REGIONAL_CONFIGURATION_GRP = L("COMPATIBILITY_OPTIONS_REGIONAL_CONFIGURATION_GRP", "Configuraicón Regional");
            /// <summary>
            /// This override checkbox comes right before the label for the ISO code. Only the label
            /// text is stored here; the code the user enters is not part of any string in this
            /// class.
            /// </summary>
            public static readonly LocalizableString COMPATIBILITY_OPTIONS_REGIONAL_CONFIGURATION_OVERRIDE_SYSTEM_CONFIGURATION_CHK = L("COMPATIBILITY_OPTIONS_REGIONAL_CONFIGURATION_OVERRIDE_SYSTEM_CONFIGURATION_CHK", "Sobreescribir configuración regional del sistema.");
            public static readonly LocalizableString COMPATIBILITY_OPTIONS_REGIONAL_CONFIGURATION_ISO_CODE_COFIGURATION_LBL = L("COMPATIBILITY_OPTIONS_REGIONAL_CONFIGURATION_ISO_CODE_COFIGURATION_LBL", "Código ISO:");
            /// <summary>
            /// The exit-password window texts follow: a title, new, confirm and current password
            /// labels, and a group heading. They all say "Clave", while the server and account
            /// screens use "Contraseña", so keep the term consistent within this window.
            /// </summary>
            public static readonly LocalizableString CONFIGURE_EXIT_PASSWORD = L("CONFIGURE_EXIT_PASSWORD", "Ágora - Establecer Clave");
            public static readonly LocalizableString CONFIGURE_EXIT_PASSWORD_NEW_PASSWORD_LBL = L("CONFIGURE_EXIT_PASSWORD_NEW_PASSWORD_LBL", "Nueva Clave:");
            public static readonly LocalizableString CONFIGURE_EXIT_PASSWORD_CONFIRM_NEW_PASSWORD_LBL = L("CONFIGURE_EXIT_PASSWORD_CONFIRM_NEW_PASSWORD_LBL", "Confirmar Clave:");
            public static readonly LocalizableString CONFIGURE_EXIT_PASSWORD_CHANGE_GRP = L("CONFIGURE_EXIT_PASSWORD_CHANGE_GRP", "Establecer Clave");
            public static readonly LocalizableString CONFIGURE_EXIT_PASSWORD_CURRENT_PASSWORD_LBL = L("CONFIGURE_EXIT_PASSWORD_CURRENT_PASSWORD_LBL", "Clave Actual:");
            /// <summary>
            /// The window title and its group heading share the text "Aspecto Gráfico" under two
            /// keys. This is the same arrangement used by several other windows in this class.
            /// </summary>
            public static readonly LocalizableString SELECT_SKIN = L("SELECT_SKIN", "Aspecto Gráfico");
            public static readonly LocalizableString SELECT_SKIN_GRP = L("SELECT_SKIN_GRP", "Aspecto Gráfico");
            /// <summary>
            /// The trailing space after the colon is part of the text and separates the label from
            /// whatever follows it on screen.
            /// </summary>
            public static readonly LocalizableString SELECT_SKIN_LBL = L("SELECT_SKIN_LBL", "Seleccione el aspecto gráfico de Ágora: ");
            /// <summary>
            /// The point-of-sale assignment window title and its first group heading share one text
            /// under separate keys.
            /// </summary>
            public static readonly LocalizableString POS_CONFIGURATION = L("POS_CONFIGURATION", "Asignar Punto de Venta");
            public static readonly LocalizableString POS_CONFIGURATION_SELECT_POS_GRP = L("POS_CONFIGURATION_SELECT_POS_GRP", "Asignar Punto de Venta");
            /// <summary>
            /// The prompt is phrased as an indirect question but ends in a colon rather than a
            /// question mark. What completes it on screen is not part of the string.
            /// </summary>
            public static readonly LocalizableString POS_CONFIGURATION_SELECT_POS_LBL = L("POS_CONFIGURATION_SELECT_POS_LBL", "Seleccione a qué Punto de Venta se corresponde la máquina actual:");
            public static readonly LocalizableString POS_CONFIGURATION_CONFIGURE_SKIN_GRP = L("POS_CONFIGURATION_CONFIGURE_SKIN_GRP", "Configurar Aspecto Gráfico");
            /// <summary>
            /// This longer sentence explains the skin option. POS_CONFIGURATION_CURRENT_SKIN_LBL,
            /// right after it, is the short label for the current choice.
            /// </summary>
            public static readonly LocalizableString POS_CONFIGURATION_CONFIGURE_SKIN_LBL = L("POS_CONFIGURATION_CONFIGURE_SKIN_LBL", "Configure el tema de pantalla de Ágora a su gusto personal o a la decoración de su local.");
            public static readonly LocalizableString POS_CONFIGURATION_CURRENT_SKIN_LBL = L("POS_CONFIGURATION_CURRENT_SKIN_LBL", "Configuración actual:");
            /// <summary>
            /// The Id and Nombre entries are column header texts with no colon, unlike the labels
            /// around them.
            /// </summary>
            public static readonly LocalizableString POS_CONFIGURATION_ID_CLM = L("POS_CONFIGURATION_ID_CLM", "Id");
            public static readonly LocalizableString POS_CONFIGURATION_NAME_CLM = L("POS_CONFIGURATION_NAME_CLM", "Nombre");
            /// <summary>
            /// The language part here has a label, a group heading without a colon and an info
            /// sentence. POS_CONFIGURATION_MONITOR_LANGUAGE_LBL later in the block names the
            /// monitor-side place for the same setting.
            /// </summary>
            public static readonly LocalizableString POS_CONFIGURATION_LANGUAGE_LBL = L("POS_CONFIGURATION_LANGUAGE_LBL", "Idioma:");
            public static readonly LocalizableString POS_CONFIGURATION_LANGUAGE_GRP = L("POS_CONFIGURATION_LANGUAGE_GRP", "Idioma");
            public static readonly LocalizableString POS_CONFIGURATION_LANGUAGE_INFO_LBL = L("POS_CONFIGURATION_LANGUAGE_INFO_LBL", "Seleccione el idioma por defecto que se utilizará en este equipo.");
            /// <summary>
            /// The key says LANGUAGE_LNK, but the text names the server monitor.
            /// INVALID_LICENCES_DIALOG_HOW_TO_ACTIVATE_LBL and
            /// POS_CONFIGURATION_MONITOR_LANGUAGE_LBL use the same monitor name, so keep the
            /// wording identical in all three.
            /// </summary>
            public static readonly LocalizableString POS_CONFIGURATION_LANGUAGE_LNK = L("POS_CONFIGURATION_LANGUAGE_LNK", "Monitor de Ágora");
            /// <summary>
            /// The key says DOWNLOAD but the text says "Mostrar" (show). Go by the text when you
            /// translate it.
            /// </summary>
            public static readonly LocalizableString POS_CONFIGURATION_DOWNLOAD_LOGS_LBL = L("POS_CONFIGURATION_DOWNLOAD_LOGS_LBL", "Mostrar logs:");
            /// <summary>
            /// This button text is the verb of POS_CONFIGURATION_DOWNLOAD_LOGS_LBL without the
            /// colon. The label and the button are separate keys and may diverge in translation.
            /// </summary>
            public static readonly LocalizableString POS_CONFIGURATION_DOWNLOAD_LOGS_BTN = L("POS_CONFIGURATION_DOWNLOAD_LOGS_BTN", "Mostrar");
            /// <summary>
            /// The trailing "..." is literal text in a progress message. The message has no
            /// placeholder, unlike POS_CONFIGURATION_DOWNLOAD_LOGS_ERROR below it.
            /// </summary>
            public static readonly LocalizableString POS_CONFIGURATION_DOWNLOAD_LOGS_LOADING = L("POS_CONFIGURATION_DOWNLOAD_LOGS_LOADING", "Cargando logs...");
            /// <summary>
            /// {0} receives the error detail. The text ends right after the placeholder, so the
            /// detail closes the sentence.
            /// </summary>
            public static readonly LocalizableString POS_CONFIGURATION_DOWNLOAD_LOGS_ERROR = L("POS_CONFIGURATION_DOWNLOAD_LOGS_ERROR", "Se ha producido un error al generar los logs: {0}");
            /// <summary>
            /// This text names a menu path, "Herramientas -&gt; Configurar Servidor". Those words
            /// match SERVER_MONITOR_TOOLS_MNU and SERVER_MONITOR_CONFIGURE_SERVER_MNU, so keep them
            /// in step if either menu text changes.
            /// </summary>
            public static readonly LocalizableString POS_CONFIGURATION_MONITOR_LANGUAGE_LBL = L("POS_CONFIGURATION_MONITOR_LANGUAGE_LBL", "Seleccione el idioma por defecto en Herramientas -> Configurar Servidor del Monitor de Ágora.");
            /// <summary>
            /// This text describes the password set through CONFIGURE_EXIT_PASSWORD and its labels.
            /// It is the prompt next to the configure button that follows.
            /// </summary>
            public static readonly LocalizableString POS_CONFIGURATION_CONFIGURE_EXIT_PASSWORD_LBL = L("POS_CONFIGURATION_CONFIGURE_EXIT_PASSWORD_LBL", "Si lo desea puede establecer una clave de seguridad para bloquear la salida al sistema operativo.");
            /// <summary>
            /// This caption is for the exit-password prompt above it. It has the same text as
            /// POS_SETTINGS_CONFIGURE_BTN, under its own key.
            /// </summary>
            public static readonly LocalizableString POS_CONFIGURATION_CONFIGURE_EXIT_PASSWORD_BTN = L("POS_CONFIGURATION_CONFIGURE_EXIT_PASSWORD_BTN", "Configurar");
            public static readonly LocalizableString POS_CONFIGURATION_CONFIGURE_PASSWORD_LBL = L("POS_CONFIGURATION_CONFIGURE_PASSWORD_LBL", "Clave:");
            /// <summary>
            /// The feminine "&lt;Ninguna&gt;" agrees with "clave" in
            /// POS_CONFIGURATION_CONFIGURE_PASSWORD_LBL on the line above. The angle brackets are
            /// literal characters in the text, not markup.
            /// </summary>
            public static readonly LocalizableString POS_CONFIGURATION_CONFIGURE_PASSWORD_VALUE_LBL = L("POS_CONFIGURATION_CONFIGURE_PASSWORD_VALUE_LBL", "<Ninguna>");
            /// <summary>
            /// The link text repeats the words of the COMPATIBILITY_OPTIONS title with "avanzadas"
            /// added. Keep the two recognisably related so the link and the window match.
            /// </summary>
            public static readonly LocalizableString POS_CONFIGURATION_COMPATIBILITY_OPTIONS_LNK = L("POS_CONFIGURATION_COMPATIBILITY_OPTIONS_LNK", "Opciones avanzadas de compatibilidad");
            /// <summary>
            /// The server monitor entries start here: two status headings, then menu captions in
            /// the order tools, data, backups and help, each menu name followed by its items.
            /// </summary>
            public static readonly LocalizableString SERVER_MONITOR_SERVICE_LBL = L("SERVER_MONITOR_SERVICE_LBL", "Estado del Servicio");
            /// <summary>
            /// This is the same text as POS_SETTINGS_BACKUP_SECTION_LBL and
            /// SERVER_MONITOR_BACKUPS_MNU, each kept under a different key.
            /// </summary>
            public static readonly LocalizableString SERVER_MONITOR_BACKUPS_LBL = L("SERVER_MONITOR_BACKUPS_LBL", "Copias de Seguridad");
            /// <summary>
            /// The menu captions from here down have no trailing colon. The only ending mark is the
            /// "..." of SERVER_MONITOR_ABOUT_MNU under the help menu.
            /// </summary>
            public static readonly LocalizableString SERVER_MONITOR_TOOLS_MNU = L("SERVER_MONITOR_TOOLS_MNU", "Herramientas");
            /// <summary>
            /// CONFIRM_BACKUP_WARNING_LBL and CONFIRM_WIZARD_WARNING_LBL also say the server stops
            /// briefly, but neither of them names this menu item.
            /// </summary>
            public static readonly LocalizableString SERVER_MONITOR_RESTART_SERVICE_MNU = L("SERVER_MONITOR_RESTART_SERVICE_MNU", "Reiniciar Servicio");
            public static readonly LocalizableString SERVER_MONITOR_CONFIGURE_SERVER_MNU = L("SERVER_MONITOR_CONFIGURE_SERVER_MNU", "Configurar Servidor");
            /// <summary>
            /// The window title CONFIGURE_CENTRALIZATION has exactly the same text under its own
            /// key.
            /// </summary>
            public static readonly LocalizableString SERVER_MONITOR_CONFIGURE_HUB_MNU = L("SERVER_MONITOR_CONFIGURE_HUB_MNU", "Configurar Centralización");
            /// <summary>
            /// This has the same text as the window title ACTIVATE_MODULES.
            /// </summary>
            public static readonly LocalizableString SERVER_MONITOR_ACTIVATE_ADDITIONAL_MODULES_MNU = L("SERVER_MONITOR_ACTIVATE_ADDITIONAL_MODULES_MNU", "Activar Módulos Adicionales");
            /// <summary>
            /// "Actualizar" here means refreshing the shown state, while CHANGE_LOG_UPDATE_BTN and
            /// POS_SETTINGS_PENDING_UPDATE_LBL use the same verb for a software update. Translate
            /// each one by its own context.
            /// </summary>
            public static readonly LocalizableString SERVER_MONITOR_UPDATE_STATE_MNU = L("SERVER_MONITOR_UPDATE_STATE_MNU", "Actualizar Estado");
            public static readonly LocalizableString SERVER_MONITOR_DATA_MNU = L("SERVER_MONITOR_DATA_MNU", "Datos");
            /// <summary>
            /// This has the same text as the window title CONFIRM_WIZARD and the first monitor
            /// wording of the wizard. CONFIRM_WIZARD_WARNING_LBL explains what running it replaces.
            /// </summary>
            public static readonly LocalizableString SERVER_MONITOR_DATA_ASSISTANT_MNU = L("SERVER_MONITOR_DATA_ASSISTANT_MNU", "Asistente de Configuración");
            public static readonly LocalizableString SERVER_MONITOR_BACKUPS_MNU = L("SERVER_MONITOR_BACKUPS_MNU", "Copias de Seguridad");
            /// <summary>
            /// The slash joins two actions under one menu item. It matches the window title
            /// CREATE_BACKUP.
            /// </summary>
            public static readonly LocalizableString SERVER_MONITOR_CREATE_BACKUP_MNU = L("SERVER_MONITOR_CREATE_BACKUP_MNU", "Crear/Programar");
            /// <summary>
            /// This verb also opens the window title RESTORE_BACKUP and is the text of
            /// CONFIRM_BACKUP_RESTORE_BTN. All three are separate keys.
            /// </summary>
            public static readonly LocalizableString SERVER_MONITOR_RESTORE_BACKUP_MNU = L("SERVER_MONITOR_RESTORE_BACKUP_MNU", "Recuperar");
            /// <summary>
            /// The help menu is followed by the licence, module licence, about, help contents and
            /// remote support items.
            /// </summary>
            public static readonly LocalizableString SERVER_MONITOR_HELP_MNU = L("SERVER_MONITOR_HELP_MNU", "Ayuda");
            public static readonly LocalizableString SERVER_MONITOR_ACTIVATE_LICENSE_MNU = L("SERVER_MONITOR_ACTIVATE_LICENSE_MNU", "Activar Licencia");
            public static readonly LocalizableString SERVER_MONITOR_ACTIVATE_MODULE_LICENSE_MNU = L("SERVER_MONITOR_ACTIVATE_MODULE_LICENSE_MNU", "Activar Licencia de Módulo");
            /// <summary>
            /// The trailing "..." is part of the text and the only ellipsis among the menu
            /// captions.
            /// </summary>
            public static readonly LocalizableString SERVER_MONITOR_ABOUT_MNU = L("SERVER_MONITOR_ABOUT_MNU", "Acerca de...");
            public static readonly LocalizableString SERVER_MONITOR_SHOW_HELP_MNU = L("SERVER_MONITOR_SHOW_HELP_MNU", "Contenido de la Ayuda");
            /// <summary>
            /// This has the same text as the window title REMOTE_SUPPORT and its group heading
            /// REMOTE_SUPPORT_GRP.
            /// </summary>
            public static readonly LocalizableString SERVER_MONITOR_REMOTE_SUPPORT_MNU = L("SERVER_MONITOR_REMOTE_SUPPORT_MNU", "Asistencia Remota");
            /// <summary>
            /// The database connection window texts follow: a title, a group heading, server and
            /// database name labels, an authentication mode label with two choices, then user and
            /// password labels, an info hint and two buttons.
            /// </summary>
            public static readonly LocalizableString CONFIGURE_SERVER = L("CONFIGURE_SERVER", "Configuración del Servidor");
            public static readonly LocalizableString CONFIGURE_SERVER_DB_GRP = L("CONFIGURE_SERVER_DB_GRP", "Base de Datos");
            public static readonly LocalizableString CONFIGURE_SERVER_DB_SERVER_LBL = L("CONFIGURE_SERVER_DB_SERVER_LBL", "Servidor:");
            public static readonly LocalizableString CONFIGURE_SERVER_DB_NAME_LBL = L("CONFIGURE_SERVER_DB_NAME_LBL", "Base de datos:");
            /// <summary>
            /// This label introduces the two CONFIGURE_SERVER_DB_*_AUTH texts that follow. Each of
            /// those is a full phrase with no colon, because it is a choice rather than a label.
            /// </summary>
            public static readonly LocalizableString CONFIGURE_SERVER_DB_AUTH_MODE_LBL = L("CONFIGURE_SERVER_DB_AUTH_MODE_LBL", "Modo de autenticación:");
            public static readonly LocalizableString CONFIGURE_SERVER_DB_INTEGRATED_SECURITY_LBL = L("CONFIGURE_SERVER_DB_INTEGRATED_SECURITY_LBL", "Utilizar autenticación de Windows");
            public static readonly LocalizableString CONFIGURE_SERVER_DB_SQL_SERVER_AUTH_LBL = L("CONFIGURE_SERVER_DB_SQL_SERVER_AUTH_LBL", "Utilizar autenticación de SQL Server");
            public static readonly LocalizableString CONFIGURE_SERVER_USER_LBL = L("CONFIGURE_SERVER_USER_LBL", "Usuario:");
            /// <summary>
            /// The password label here uses "Contraseña", while the exit-password window uses
            /// "Clave". The two terms are stored separately and are not linked.
            /// </summary>
            public static readonly LocalizableString CONFIGURE_SERVER_PASSWORD_LBL = L("CONFIGURE_SERVER_PASSWORD_LBL", "Contraseña:");
            /// <summary>
            /// This hint names buttons in square brackets. Bracketed names in these texts are meant
            /// to point at real button captions, so recheck them when a button text changes.
            /// </summary>
            public static readonly LocalizableString CONFIGURE_SERVER_DB_INFO_LBL = L("CONFIGURE_SERVER_DB_INFO_LBL", "Si desea crear la base de datos, pulse [Crear]. Puede comprobar los parámetros de conexión pulsando [Comprobar Conexión].");
            public static readonly LocalizableString CONFIGURE_SERVER_CREATE_DB_BTN = L("CONFIGURE_SERVER_CREATE_DB_BTN", "Crear base de datos");
            /// <summary>
            /// This has the same text as SERVER_CONFIGURATION_CHECK_CONNECTION_BTN, with lowercase
            /// "conexión", under its own key.
            /// </summary>
            public static readonly LocalizableString CONFIGURE_SERVER_CHECK_CONNECTION_BTN = L("CONFIGURE_SERVER_CHECK_CONNECTION_BTN", "Comprobar conexión");
            public static readonly LocalizableString CONFIGURE_SERVER_LANGUAGE_LBL = L("CONFIGURE_SERVER_LANGUAGE_LBL", "Idioma:");
            public static readonly LocalizableString CONFIGURE_SERVER_LANGUAGE_GRP = L("CONFIGURE_SERVER_LANGUAGE_GRP", "Idioma por Defecto");
            /// <summary>
            /// This is a long single paragraph with no \r\n. Any wrapping on screen comes from the
            /// layout and not from the string.
            /// </summary>
            public static readonly LocalizableString CONFIGURE_SERVER_LANGUAGE_INFO_LBL = L("CONFIGURE_SERVER_LANGUAGE_INFO_LBL", "Seleccione el idioma que se usará por defecto para mostrar los mensajes en pantalla de Ágora. Recuerde que también puede asignar idiomas específicos a cada usuario desde la Administración de Ágora.");
            public static readonly LocalizableString SERVER_MONITOR = L("SERVER_MONITOR", "Ágora - Estado del Servidor");
            /// <summary>
            /// The connection window texts follow. The title says "Conexión" while every key in the
            /// block starts with SERVER_CONFIGURATION.
            /// </summary>
            public static readonly LocalizableString SERVER_CONFIGURATION = L("SERVER_CONFIGURATION", "Configurar Conexión");
            public static readonly LocalizableString SERVER_CONFIGURATION_CONNECTION_PARAMS_GRP = L("SERVER_CONFIGURATION_CONNECTION_PARAMS_GRP", "Parámetros de Conexión");
            public static readonly LocalizableString SERVER_CONFIGURATION_SERVER_LBL = L("SERVER_CONFIGURATION_SERVER_LBL", "Servidor:");
            /// <summary>
            /// The port label holds no number. SERVER_CONFIGURATION_ADMIN_PORT_LBL and
            /// SERVER_CONFIGURATION_WEB_POS_PORT_LBL below name two further ports under the
            /// work-mode group.
            /// </summary>
            public static readonly LocalizableString SERVER_CONFIGURATION_PORT_LBL = L("SERVER_CONFIGURATION_PORT_LBL", "Puerto:");
            /// <summary>
            /// This SSL text is a short phrase, while the centralization and module screens use
            /// "SSL (Requiere certificado)". Each is a separate key.
            /// </summary>
            public static readonly LocalizableString SERVER_CONFIGURATION_SSL_LBL = L("SERVER_CONFIGURATION_SSL_LBL", "Requiere SSL");
            public static readonly LocalizableString SERVER_CONFIGURATION_CHECK_CONNECTION_BTN = L("SERVER_CONFIGURATION_CHECK_CONNECTION_BTN", "Comprobar conexión");
            /// <summary>
            /// The entries after this heading, up to SERVER_CONFIGURATION_SAVE_BTN, are the two
            /// port labels, the client-only checkbox and its explanation.
            /// </summary>
            public static readonly LocalizableString SERVER_CONFIGURATION_WORK_MODE_GRP = L("SERVER_CONFIGURATION_WORK_MODE_GRP", "Modo de Funcionamiento");
            public static readonly LocalizableString SERVER_CONFIGURATION_ADMIN_PORT_LBL = L("SERVER_CONFIGURATION_ADMIN_PORT_LBL", "Puerto Admininstración:");
            /// <summary>
            /// This label spells out "Punto de Venta", while POS_SETTINGS_WEB_POS_LBL uses the
            /// shorter "TPV:". Both are kept as written.
            /// </summary>
            public static readonly LocalizableString SERVER_CONFIGURATION_WEB_POS_PORT_LBL = L("SERVER_CONFIGURATION_WEB_POS_PORT_LBL", "Puerto Punto de Venta:");
            /// <summary>
            /// The trailing space is part of the stored text.
            /// </summary>
            public static readonly LocalizableString SERVER_CONFIGURATION_DISABLE_SERVER_COMPONENTS_CHK = L("SERVER_CONFIGURATION_DISABLE_SERVER_COMPONENTS_CHK", "Este equipo sólo se utiliza como cliente. ");
            /// <summary>
            /// This explains what SERVER_CONFIGURATION_DISABLE_SERVER_COMPONENTS_CHK implies and is
            /// shown under the same work-mode group.
            /// </summary>
            public static readonly LocalizableString SERVER_CONFIGURATION_WORK_MODE_INFO_LBL = L("SERVER_CONFIGURATION_WORK_MODE_INFO_LBL", "Las funciones de servidor quedarán desactivadas en este equipo.");
            /// <summary>
            /// This is the only entry in this class whose text is "Guardar".
            /// </summary>
            public static readonly LocalizableString SERVER_CONFIGURATION_SAVE_BTN = L("SERVER_CONFIGURATION_SAVE_BTN", "Guardar");
            /// <summary>
            /// This text matches the bracketed word at the end of CONFIRM_BACKUP_WARNING_LBL. It is
            /// declared before that warning, which is harmless because no initializer reads another
            /// field.
            /// </summary>
            public static readonly LocalizableString CONFIRM_BACKUP_RESTORE_BTN = L("CONFIRM_BACKUP_RESTORE_BTN", "Recuperar");
            /// <summary>
            /// {0} appears twice and both places take the same argument, the backup name. \r\n\r\n
            /// leaves a blank line between paragraphs, and \t indents the bullet lines. For
            /// example, with {0} = "copia1" both bullets and the first sentence read "copia1". The
            /// closing "[Recuperar]" matches CONFIRM_BACKUP_RESTORE_BTN.
            /// </summary>
            public static readonly LocalizableString CONFIRM_BACKUP_WARNING_LBL = L("CONFIRM_BACKUP_WARNING_LBL", "Ha elegido recuperar la copia de seguridad {0}.\r\n\r\nAntes de continuar con el proceso, asegúrese de que no se está ejecutando en ningún TPV la aplicación de venta o de administración.\r\n\r\nSi decide continuar con el proceso:\r\n\r\n\t- TODOS los datos de Ágora serán reemplazados por los de {0}.\r\n\r\n\t- El servidor de Ágora se detendrá durante unos instantes mientras completa el proceso.\r\n\r\nPara continuar, pulse el botón [Recuperar]");
            /// <summary>
            /// The texts ending in _RBT are radio-button captions. Each is paired with the _LBL
            /// explanation that follows it, and the two choices are mutually exclusive.
            /// </summary>
            public static readonly LocalizableString CONFIRM_BACKUP_RESTORE_SAME_LOCAL_RBT = L("CONFIRM_BACKUP_RESTORE_SAME_LOCAL_RBT", "La copia de seguridad a restaurar pertenece al mismo local.");
            /// <summary>
            /// This explanation goes with CONFIRM_BACKUP_RESTORE_SAME_LOCAL_RBT right above it. It
            /// says the restored database is left exactly as it was when copied.
            /// </summary>
            public static readonly LocalizableString CONFIRM_BACKUP_RESTORE_SAME_LOCAL_LBL = L("CONFIRM_BACKUP_RESTORE_SAME_LOCAL_LBL", "Esta opción no modifica la base de datos restaurada, dejándo la base de datos tal y como se ha relizado en la copia de seguridad.");
            public static readonly LocalizableString CONFIRM_BACKUP_RESTORE_FROM_OTHER_LOCAL_RBT = L("CONFIRM_BACKUP_RESTORE_FROM_OTHER_LOCAL_RBT", "La copia de seguridad a restaurar pertenece a otro local.");
            /// <summary>
            /// This describes the destructive option. Sales, purchase and customer data are removed
            /// and ids are regenerated, unlike the same-site option above.
            /// </summary>
            public static readonly LocalizableString CONFIRM_BACKUP_RESTORE_FROM_OTHER_LOCAL_LBL = L("CONFIRM_BACKUP_RESTORE_FROM_OTHER_LOCAL_LBL", "Esta opción modifica la base de datos restaurada, eliminando los datos de ventas, compras y clientes. Además regenera los índices e Ids de los locales y cartas digitales.");
            /// <summary>
            /// This is the dialog title for saving a single backup. The folder description after it
            /// names the folder for scheduled copies instead, so the two texts describe different
            /// targets.
            /// </summary>
            public static readonly LocalizableString CREATE_BACKUP_SAVE_DIALOG_TITLE = L("CREATE_BACKUP_SAVE_DIALOG_TITLE", "Crear Copia de Seguridad");
            public static readonly LocalizableString CREATE_BACKUP_FOLDER_BROWSER_DESCRIPTION = L("CREATE_BACKUP_FOLDER_BROWSER_DESCRIPTION", "Carpeta de Copias de Seguridad Programadas");
            /// <summary>
            /// The window title repeats SERVER_MONITOR_CREATE_BACKUP_MNU, including the slash, and
            /// adds the object noun.
            /// </summary>
            public static readonly LocalizableString CREATE_BACKUP = L("CREATE_BACKUP", "Crear/Programar Copias de Seguridad");
            public static readonly LocalizableString CREATE_BACKUP_PROGRAM_BACKUPS_GRP = L("CREATE_BACKUP_PROGRAM_BACKUPS_GRP", "Programar Copias de Seguridad");
            /// <summary>
            /// The checkbox sentence ends with a full stop, like the compatibility checkboxes.
            /// </summary>
            public static readonly LocalizableString CREATE_BACKUP_AUTOCREATE_BACKUP_CHK = L("CREATE_BACKUP_AUTOCREATE_BACKUP_CHK", "Realizar copias de seguridad automáticamente.");
            /// <summary>
            /// CREATE_BACKUP_KEEP_LAST_COPIES_LBL, a count input and CREATE_BACKUP_BACKUPS_LBL read
            /// as one sentence, for example "Mantener las últimas 7 copias de seguridad". The word
            /// "días" here is a separate unit label, so the order of these fragments matters when
            /// translating.
            /// </summary>
            public static readonly LocalizableString CREATE_BACKUP_DAYS_LBL = L("CREATE_BACKUP_DAYS_LBL", "días");
            /// <summary>
            /// The text has no trailing space or colon. Any gap before the count that follows it is
            /// not part of this string.
            /// </summary>
            public static readonly LocalizableString CREATE_BACKUP_KEEP_LAST_COPIES_LBL = L("CREATE_BACKUP_KEEP_LAST_COPIES_LBL", "Mantener las últimas");
            /// <summary>
            /// The 24-hour and fixed-hours captions are alternatives. The second ends with a colon
            /// because the hours it refers to are given outside this text.
            /// </summary>
            public static readonly LocalizableString CREATE_BACKUP_EVERY_24_HOURS_RBT = L("CREATE_BACKUP_EVERY_24_HOURS_RBT", "Cada 24 horas.");
            public static readonly LocalizableString CREATE_BACKUP_FIXED_HOURS_RBT = L("CREATE_BACKUP_FIXED_HOURS_RBT", "A estas horas:");
            /// <summary>
            /// This fragment is lowercase because it continues a sentence rather than starting one.
            /// </summary>
            public static readonly LocalizableString CREATE_BACKUP_BACKUPS_LBL = L("CREATE_BACKUP_BACKUPS_LBL", "copias de seguridad");
            /// <summary>
            /// This is a sentence fragment that a folder path follows on screen, so it has no
            /// trailing colon.
            /// </summary>
            public static readonly LocalizableString CREATE_BACKUP_SAVE_BACKUPS_LBL = L("CREATE_BACKUP_SAVE_BACKUPS_LBL", "Guardar las copias de seguridad en");
            /// <summary>
            /// This has the same text as CREATE_BACKUP_SAVE_DIALOG_TITLE under a separate key.
            /// </summary>
            public static readonly LocalizableString CREATE_BACKUP_CREATE_BACKUP_GRP = L("CREATE_BACKUP_CREATE_BACKUP_GRP", "Crear Copia de Seguridad");
            /// <summary>
            /// "[Crear]" refers to CREATE_BACKUP_CREATE_BTN. Keep the two in step.
            /// </summary>
            public static readonly LocalizableString CREATE_BACKUP_RIGHT_NOW_LBL = L("CREATE_BACKUP_RIGHT_NOW_LBL", "Además de las copias de seguridad programadas, puede realizar una copia de seguridad en este momento. Para ello, pulse el botón [Crear].");
            public static readonly LocalizableString CREATE_BACKUP_CREATE_BTN = L("CREATE_BACKUP_CREATE_BTN", "Crear");
            /// <summary>
            /// The key says SAVE_DIALOG, but the text is about restoring. It is a dialog title kept
            /// separate from the window title RESTORE_BACKUP.
            /// </summary>
            public static readonly LocalizableString RESTORE_BACKUP_SAVE_DIALOG_TITLE = L("RESTORE_BACKUP_SAVE_DIALOG_TITLE", "Restaurar Copia de Seguridad");
            /// <summary>
            /// This is a file-dialog filter: pairs of description and pattern separated by "|".
            /// There are two entries, backups and all files. {0} and {1} are two file extensions
            /// without the dot, and each is used twice. For example, with "a" and "b" the first
            /// entry becomes "Copias de Seguridad (*.a, *.b)|*.a; *.b". A stray "|" in a
            /// translation breaks the pairing.
            /// </summary>
            public static readonly LocalizableString RESTORE_BACKUP_ESTABLISH_BACKUP_FILE_FILTER = L("RESTORE_BACKUP_ESTABLISH_BACKUP_FILE_FILTER", "Copias de Seguridad (*.{0}, *.{1})|*.{0}; *.{1}|Todos los archivos|*.*");
            /// <summary>
            /// This is the same filter shape as the restore filter but with one extension. Only {0}
            /// is used, in both the description and the pattern.
            /// </summary>
            public static readonly LocalizableString CREATE_BACKUP_ESTABLISH_BACKUP_FILE_FILTER = L("CREATE_BACKUP_ESTABLISH_BACKUP_FILE_FILTER", "Copias de Seguridad (*.{0})|*.{0}|Todos los archivos|*.*");
            /// <summary>
            /// The window title uses "Recuperar", while RESTORE_BACKUP_SAVE_DIALOG_TITLE and
            /// RESTORE_BACKUP_RESTORE_AUTOMATIC_BACKUP_BTN use "Restaurar" for the same action.
            /// </summary>
            public static readonly LocalizableString RESTORE_BACKUP = L("RESTORE_BACKUP", "Recuperar Copia de Seguridad");
            public static readonly LocalizableString RESTORE_BACKUP_AUTOMATIC_BACKUPS_GRP = L("RESTORE_BACKUP_AUTOMATIC_BACKUPS_GRP", "Copias de Seguridad Programadas");
            /// <summary>
            /// This fragment has no colon. Whatever is shown after it, such as a folder, completes
            /// the phrase, as with CREATE_BACKUP_SAVE_BACKUPS_LBL.
            /// </summary>
            public static readonly LocalizableString RESTORE_BACKUP_AVAILABLE_BACKUPS_LBL = L("RESTORE_BACKUP_AVAILABLE_BACKUPS_LBL", "Copias disponibles en");
            public static readonly LocalizableString RESTORE_BACKUP_FILE_LBL = L("RESTORE_BACKUP_FILE_LBL", "Fichero:");
            public static readonly LocalizableString RESTORE_BACKUP_DATE_LBL = L("RESTORE_BACKUP_DATE_LBL", "Fecha:");
            /// <summary>
            /// The unit "MB" is inside the label, so the value shown next to it is read in
            /// megabytes. A translation has to keep the unit.
            /// </summary>
            public static readonly LocalizableString RESTORE_BACKUP_SIZE_LBL = L("RESTORE_BACKUP_SIZE_LBL", "Tamaño (MB):");
            /// <summary>
            /// "[Buscar]" refers to RESTORE_BACKUP_RESTORE_MANUAL_BACKUP_BTN.
            /// </summary>
            public static readonly LocalizableString RESTORE_BACKUP_RECOVER_LBL = L("RESTORE_BACKUP_RECOVER_LBL", "Si desea recuperar una copia de seguridad que no aparece en la lista, pulse el botón [Buscar] y se iniciará el proceso de recuperación.");
            /// <summary>
            /// "Restaurar" acts on a backup from the scheduled list, going by its key.
            /// RESTORE_BACKUP_RESTORE_MANUAL_BACKUP_BTN, "Buscar", covers a file that is not
            /// listed.
            /// </summary>
            public static readonly LocalizableString RESTORE_BACKUP_RESTORE_AUTOMATIC_BACKUP_BTN = L("RESTORE_BACKUP_RESTORE_AUTOMATIC_BACKUP_BTN", "Restaurar");
            public static readonly LocalizableString RESTORE_BACKUP_RESTORE_MANUAL_BACKUP_BTN = L("RESTORE_BACKUP_RESTORE_MANUAL_BACKUP_BTN", "Buscar");
            /// <summary>
            /// The licence buttons activate, reactivate all and edit data. They are declared before
            /// the window title ACTIVATE_LICENSE, which has no effect because the initializers are
            /// independent.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_LICENSE_ACTIVATE_BTN = L("ACTIVATE_LICENSE_ACTIVATE_BTN", "Activar");
            public static readonly LocalizableString ACTIVATE_LICENSE_REACTIVATE_ALL_BTN = L("ACTIVATE_LICENSE_REACTIVATE_ALL_BTN", "Reactivar todas");
            public static readonly LocalizableString ACTIVATE_LICENSE_EDIT_DATA_BTN = L("ACTIVATE_LICENSE_EDIT_DATA_BTN", "Editar");
            /// <summary>
            /// The window title says "Producto", while the caption below names the product. Both
            /// are activation headings under separate keys.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_LICENSE = L("ACTIVATE_LICENSE", "Activación de Producto");
            public static readonly LocalizableString ACTIVATE_LICENSE_CAPTION_LBL = L("ACTIVATE_LICENSE_CAPTION_LBL", "Activación de Ágora");
            /// <summary>
            /// The 30-day trial period is also stated in ACTIVATE_LICENSE_ACTIVATE_DEMO_RTB, so
            /// change both together.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_LICENSE_INFO_LBL = L("ACTIVATE_LICENSE_INFO_LBL", "Para poder utilizar este producto es necesario disponer de una licencia. Si desea probar el producto antes de adquirir una licencia, puede utilizarlo en modo demostración durante un período de 30 días.");
            /// <summary>
            /// The sentence ends with a colon because ACTIVATE_LICENSE_CONTACT_DETAILS_LBL follows
            /// with the contact lines.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_LICENSE_OBTAIN_LICENSE_LBL = L("ACTIVATE_LICENSE_OBTAIN_LICENSE_LBL", "Puede adquirir licencias de este producto contactando con CALVILIO Microelectronics:");
            /// <summary>
            /// The text has three lines separated by \r\n, each starting with "- ". The contact
            /// values are part of the text, so changing one means editing this string and every
            /// translation of it.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_LICENSE_CONTACT_DETAILS_LBL = L("ACTIVATE_LICENSE_CONTACT_DETAILS_LBL", "- Teléfono: 000 000 00 00\r\n- Correo Electrónico: comercial@vendor.example\r\n- Web: http://www.vendor.example");
            /// <summary>
            /// The _RTB options on this screen are the choice between activating through the
            /// internet and the trial. ACTIVATE_LICENSE_REQUIRE_INTERNET_LBL annotates the first
            /// option.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_LICENSE_ACTIVATE_REGULAR_RTB = L("ACTIVATE_LICENSE_ACTIVATE_REGULAR_RTB", "Deseo activar la siguiente licencia a través de internet:");
            public static readonly LocalizableString ACTIVATE_LICENSE_LICENSE_LBL = L("ACTIVATE_LICENSE_LICENSE_LBL", "Licencia:");
            /// <summary>
            /// The leading asterisk is part of the text.
            /// ACTIVATE_MODULE_LICENSE_REQUIRE_INTERNET_LBL stores the same text under its own key.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_LICENSE_REQUIRE_INTERNET_LBL = L("ACTIVATE_LICENSE_REQUIRE_INTERNET_LBL", "* Requiere conexión a internet.");
            /// <summary>
            /// This is phrased in the first person, like ACTIVATE_LICENSE_ACTIVATE_REGULAR_RTB, so
            /// the two options read as the user's own choices.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_LICENSE_ACTIVATE_DEMO_RTB = L("ACTIVATE_LICENSE_ACTIVATE_DEMO_RTB", "Deseo probar el producto durante 30 días.");
            /// <summary>
            /// The owner data labels start here. Most of them are repeated with the same text under
            /// CONFIRM_OWNER_*, such as Nombre Fiscal, Dirección, Población and Provincia.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_LICENSE_FISCAL_NAME_LBL = L("ACTIVATE_LICENSE_FISCAL_NAME_LBL", "Nombre Fiscal:");
            public static readonly LocalizableString ACTIVATE_LICENSE_COMERCIAL_NAME_LBL = L("ACTIVATE_LICENSE_COMERCIAL_NAME_LBL", "Nombre Comercial:");
            public static readonly LocalizableString ACTIVATE_LICENSE_ADDRESS_LBL = L("ACTIVATE_LICENSE_ADDRESS_LBL", "Dirección:");
            public static readonly LocalizableString ACTIVATE_LICENSE_CITY_LBL = L("ACTIVATE_LICENSE_CITY_LBL", "Población:");
            public static readonly LocalizableString ACTIVATE_LICENSE_REGION_LBL = L("ACTIVATE_LICENSE_REGION_LBL", "Provincia:");
            /// <summary>
            /// This label and ACTIVATE_LICENSE_ZIP_CODE have no _LBL suffix, yet they end in a
            /// colon like the labels around them.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_LICENSE_DOC_ID_TYPE = L("ACTIVATE_LICENSE_DOC_ID_TYPE", "Tipo Documento:");
            public static readonly LocalizableString ACTIVATE_LICENSE_ZIP_CODE = L("ACTIVATE_LICENSE_ZIP_CODE", "Código Postal:");
            public static readonly LocalizableString ACTIVATE_LICENSE_CONTACT_LBL = L("ACTIVATE_LICENSE_CONTACT_LBL", "Contacto:");
            public static readonly LocalizableString ACTIVATE_LICENSE_PHONE_LBL = L("ACTIVATE_LICENSE_PHONE_LBL", "Teléfono:");
            /// <summary>
            /// This has the same text as CONFIRM_OWNER_EMAIL_LBL. "establecimiento" marks it as the
            /// business address, as distinct from the account email labels elsewhere.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_LICENSE_EMAIL_LBL = L("ACTIVATE_LICENSE_EMAIL_LBL", "Email establecimiento:");
            public static readonly LocalizableString ACTIVATE_LICENSE_WEB_LBL = L("ACTIVATE_LICENSE_WEB_LBL", "Página Web:");
            /// <summary>
            /// The checkbox text ends in a colon because the two link texts that follow name the
            /// conditions.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_LICENSE_ACCEPT_CONDITIONS_CHK = L("ACTIVATE_LICENSE_ACCEPT_CONDITIONS_CHK", "Acepto las siguientes condiciones del servicio:");
            public static readonly LocalizableString ACTIVATE_LICENSE_CONDITIONS_LNK = L("ACTIVATE_LICENSE_CONDITIONS_LNK", "Condiciones de uso de la licencia");
            /// <summary>
            /// The parentheses are part of the text.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_LICENSE_PRIVACY_CONDITIONS_LNK = L("ACTIVATE_LICENSE_PRIVACY_CONDITIONS_LNK", "(Política de privacidad)");
            /// <summary>
            /// This is a validation message shown for a required field left empty on the activation
            /// form.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_LICENSE_DATA_IS_EMPTY = L("ACTIVATE_LICENSE_DATA_IS_EMPTY", "Este campo es requerido para validar la licencia");
            /// <summary>
            /// This is the same text as CONFIRM_OWNER_MY_AGORA_HELP_LBL. The \r\n splits it into
            /// two lines.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_LICENSE_MY_AGORA_HELP_LBL = L("ACTIVATE_LICENSE_MY_AGORA_HELP_LBL", "El nombre comercial se usará como identificador de local en My Ágora.\r\nAsegúrese de introducir un nombre comercial distinto para cada uno de sus locales.");
            /// <summary>
            /// The module licence window title and its caption share one text. The info text after
            /// them is a shorter call to action.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULE_LICENSE = L("ACTIVATE_MODULE_LICENSE", "Activación de Licencia de Módulo");
            public static readonly LocalizableString ACTIVATE_MODULE_LICENSE_CAPTION_LBL = L("ACTIVATE_MODULE_LICENSE_CAPTION_LBL", "Activación de Licencia de Módulo");
            /// <summary>
            /// Compare ACTIVATE_LICENSE_INFO_LBL_2, which has the same shape but ends with a colon.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULE_LICENSE_INFO_LBL = L("ACTIVATE_MODULE_LICENSE_INFO_LBL", "Activar nueva licencia de módulo");
            public static readonly LocalizableString ACTIVATE_MODULE_LICENSE_LICENSE_LBL = L("ACTIVATE_MODULE_LICENSE_LICENSE_LBL", "Licencia:");
            public static readonly LocalizableString ACTIVATE_MODULE_LICENSE_REQUIRE_INTERNET_LBL = L("ACTIVATE_MODULE_LICENSE_REQUIRE_INTERNET_LBL", "* Requiere conexión a internet.");
            /// <summary>
            /// The column captions that follow use the ACTIVATE_LICENSE_MODULE_ prefix rather than
            /// ACTIVATE_MODULE_LICENSE_. The field names are what callers use, so each prefix stays
            /// exactly as written.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULE_LICENSE_ACTIVATED_LICENSES_LBL = L("ACTIVATE_MODULE_LICENSE_ACTIVATED_LICENSES_LBL", "Licencias de módulo activadas:");
            public static readonly LocalizableString ACTIVATE_LICENSE_MODULE_PRODUCT_CLM = L("ACTIVATE_LICENSE_MODULE_PRODUCT_CLM", "Producto");
            public static readonly LocalizableString ACTIVATE_LICENSE_MODULE_LICENSE_CLM = L("ACTIVATE_LICENSE_MODULE_LICENSE_CLM", "Licencia");
            /// <summary>
            /// The key says DEVICES, while the header says "Cantidad". Translate from the text.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_LICENSE_MODULE_DEVICES_CLM = L("ACTIVATE_LICENSE_MODULE_DEVICES_CLM", "Cantidad");
            public static readonly LocalizableString ACTIVATE_LICENSE_MODULE_LICENSING_MODE_CLM = L("ACTIVATE_LICENSE_MODULE_LICENSING_MODE_CLM", "Tipo");
            public static readonly LocalizableString ACTIVATE_LICENSE_MODULE_STATUS_CLM = L("ACTIVATE_LICENSE_MODULE_STATUS_CLM", "Estado");
            /// <summary>
            /// The window title and the caption repeat the same text under separate keys so they
            /// can be translated independently.
            /// </summary>
            public static readonly LocalizableString SHOW_LICENSE_INFORMATION = L("SHOW_LICENSE_INFORMATION", "Información de Licencias");
            public static readonly LocalizableString SHOW_LICENSE_INFORMATION_CAPTION_LBL = L("SHOW_LICENSE_INFORMATION_CAPTION_LBL", "Información de Licencias");
            /// <summary>
            /// This text says the stored licences are registered with the server each time the
            /// program runs. Keep that meaning when translating.
            /// </summary>
            public static readonly LocalizableString SHOW_LICENSE_INFORMATION_INFO_LBL = L("SHOW_LICENSE_INFORMATION_INFO_LBL", "A continuación se muestran las licencias almacenadas en este equipo. Estas licencias serán registradas en el servidor cada vez que se ejecute Ágora.");
            /// <summary>
            /// This has the same text as ACTIVATE_LICENSE_MACHINE_ID_LBL, under its own key.
            /// </summary>
            public static readonly LocalizableString SHOW_LICENSE_INFORMATION_MACHINE_ID_LBL = L("SHOW_LICENSE_INFORMATION_MACHINE_ID_LBL", "ID de Equipo:");
            public static readonly LocalizableString SHOW_LICENSE_INFORMATION_LICENSES_LBL = L("SHOW_LICENSE_INFORMATION_LICENSES_LBL", "Licencias:");
            public static readonly LocalizableString SHOW_LICENSE_INFORMATION_ADD_BTN = L("SHOW_LICENSE_INFORMATION_ADD_BTN", "Añadir");
            /// <summary>
            /// The _2 suffix separates this key from ACTIVATE_LICENSE_INFO_LBL, the long
            /// explanation. This one is a short prompt ending in a colon.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_LICENSE_INFO_LBL_2 = L("ACTIVATE_LICENSE_INFO_LBL_2", "Activar nueva licencia:");
            public static readonly LocalizableString ACTIVATE_LICENSE_ACTIVATED_LICENSES_LBL = L("ACTIVATE_LICENSE_ACTIVATED_LICENSES_LBL", "Licencias activadas:");
            public static readonly LocalizableString ACTIVATE_LICENSE_MACHINE_ID_LBL = L("ACTIVATE_LICENSE_MACHINE_ID_LBL", "ID de Equipo:");
            /// <summary>
            /// The key spells LICENCES while neighbouring keys spell LICENSE. Use the key exactly
            /// as written.
            /// </summary>
            public static readonly LocalizableString INVALID_LICENCES_DIALOG = L("INVALID_LICENCES_DIALOG", "Error de Licencia");
            /// <summary>
            /// The title and the caption share "Error de Licencia" under two keys.
            /// </summary>
            public static readonly LocalizableString INVALID_LICENCES_DIALOG_CAPTION_LBL = L("INVALID_LICENCES_DIALOG_CAPTION_LBL", "Error de Licencia");
            /// <summary>
            /// The text ends in a colon, and the required licences listed after it are not part of
            /// the string.
            /// </summary>
            public static readonly LocalizableString INVALID_LICENCES_DIALOG_INFO_LBL = L("INVALID_LICENCES_DIALOG_INFO_LBL", "Para poder ejecutar la aplicación son necesarias las siguientes licencias:");
            /// <summary>
            /// This points the user to the server monitor window, whose title is SERVER_MONITOR.
            /// </summary>
            public static readonly LocalizableString INVALID_LICENCES_DIALOG_HOW_TO_ACTIVATE_LBL = L("INVALID_LICENCES_DIALOG_HOW_TO_ACTIVATE_LBL", "Utilice el Monitor de Ágora para activar las licencias necesarias y vuelva a ejecutar la aplicación.");
            /// <summary>
            /// The question uses both opening and closing marks, as Spanish requires. Translations
            /// into other languages may drop the opening one.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_LICENSE_HOW_TO_GET_LICENSE_LBL = L("ACTIVATE_LICENSE_HOW_TO_GET_LICENSE_LBL", "¿Cómo conseguir una licencia?");
            /// <summary>
            /// The centralization window texts follow: a title, an administration group and a
            /// point-of-sale group, each with its own info text and TCP port label.
            /// </summary>
            public static readonly LocalizableString CONFIGURE_CENTRALIZATION = L("CONFIGURE_CENTRALIZATION", "Configurar Centralización");
            public static readonly LocalizableString CONFIGURE_CENTRALIZATION_GRP = L("CONFIGURE_CENTRALIZATION_GRP", "Administración");
            public static readonly LocalizableString CONFIGURE_POS_GRP = L("CONFIGURE_POS_GRP", "Punto de Venta");
            /// <summary>
            /// The token and URL labels belong to the client-side parameters described by
            /// CONFIGURE_CENTRALIZATION_CLIENT_INFO_LBL.
            /// </summary>
            public static readonly LocalizableString CONFIGURE_CENTRALIZATION_CONNECTION_TOKEN_LBL = L("CONFIGURE_CENTRALIZATION_CONNECTION_TOKEN_LBL", "Clave de Conexión:");
            public static readonly LocalizableString CONFIGURE_CENTRALIZATION_URL_LBL = L("CONFIGURE_CENTRALIZATION_URL_LBL", "Url de Conexión:");
            public static readonly LocalizableString CONFIGURE_CENTRALIZATION_CLIENT_INFO_LBL = L("CONFIGURE_CENTRALIZATION_CLIENT_INFO_LBL", "Introduzca los parámetros de conexión con la central para realizar el intercambio de datos.");
            public static readonly LocalizableString CONFIGURE_CENTRALIZATION_ENABLE_HUB_CONNECTION_LBL = L("CONFIGURE_CENTRALIZATION_ENABLE_HUB_CONNECTION_LBL", "Habilitar conexión con la central.");
            public static readonly LocalizableString CONFIGURE_CENTRALIZATION_HUB_INFO_LBL = L("CONFIGURE_CENTRALIZATION_HUB_INFO_LBL", "Introduzca los parámetros de comunicaciones para la administración.");
            /// <summary>
            /// This text differs from CONFIGURE_CENTRALIZATION_HUB_INFO_LBL only in its last words,
            /// "el punto de venta" against "la administración".
            /// </summary>
            public static readonly LocalizableString CONFIGURE_POS_INFO_LBL = L("CONFIGURE_POS_INFO_LBL", "Introduzca los parámetros de comunicaciones para el punto de venta.");
            /// <summary>
            /// The "TPC" in the key is part of the key name. The text itself says TCP.
            /// </summary>
            public static readonly LocalizableString CONFIGURE_CENTRALIZATION_TPC_PORT_LBL = L("CONFIGURE_CENTRALIZATION_TPC_PORT_LBL", "Puerto TCP:");
            /// <summary>
            /// This has the same text as CONFIGURE_CENTRALIZATION_TPC_PORT_LBL, under its own key.
            /// </summary>
            public static readonly LocalizableString CONFIGURE_POS_TPC_PORT_LBL = L("CONFIGURE_POS_TPC_PORT_LBL", "Puerto TCP:");
            /// <summary>
            /// This is the same text as ACTIVATE_MODULES_REQUIRE_SSL_CERTIFICATE_CHK, kept under
            /// its own key.
            /// </summary>
            public static readonly LocalizableString CONFIGURE_CENTRALIZATION_SSL_LBL = L("CONFIGURE_CENTRALIZATION_SSL_LBL", "SSL (Requiere certificado)");
            /// <summary>
            /// The module activation texts start here. Most checkbox captions begin with "Activar
            /// Módulo de", and a few begin with "Habilitar".
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES = L("ACTIVATE_MODULES", "Activar Módulos Adicionales");
            public static readonly LocalizableString ACTIVATE_MODULES_GRP = L("ACTIVATE_MODULES_GRP", "Módulos Disponibles");
            /// <summary>
            /// The performance warning is generic and names no module, so adding or removing a
            /// module needs no change here.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_INFO_LBL = L("ACTIVATE_MODULES_INFO_LBL", "Desde esta ventana podrá activar módulos que ofrecen nuevas opciones en Ágora. Tenga en cuenta que algunos módulos pueden suponer una penalización en el rendimiento de la aplicación.");
            public static readonly LocalizableString ACTIVATE_MODULES_EMAILING_CHK = L("ACTIVATE_MODULES_EMAILING_CHK", "Activar Módulo de e-mailing");
            /// <summary>
            /// This is one of the captions that uses "Habilitar" instead of "Activar Módulo de".
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_TABLE_PAYMENT_CHK = L("ACTIVATE_MODULES_TABLE_PAYMENT_CHK", "Habilitar pago en mesa");
            public static readonly LocalizableString ACTIVATE_MODULES_ENABLE_TICKET_BAI_CHK = L("ACTIVATE_MODULES_ENABLE_TICKET_BAI_CHK", "Activar Módulo de Ticket BAI");
            public static readonly LocalizableString ACTIVATE_MODULES_SMART_MENU_CHK = L("ACTIVATE_MODULES_SMART_MENU_CHK", "Activar Módulo de Carta Digital");
            /// <summary>
            /// The account email and password labels have the same texts as
            /// ACTIVATE_MY_AGORA_PAGE_EMAIL_LBL and ACTIVATE_MY_AGORA_PAGE_PASSWORD_LBL in the
            /// wizard.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_MY_AGORA_USER_LBL = L("ACTIVATE_MODULES_MY_AGORA_USER_LBL", "Correo electrónico:");
            public static readonly LocalizableString ACTIVATE_MODULES_MY_AGORA_PASSWORD_LBL = L("ACTIVATE_MODULES_MY_AGORA_PASSWORD_LBL", "Contraseña My Ágora:");
            /// <summary>
            /// The text has no colon and no full stop, so it reads as a standalone link phrase.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_MY_AGORA_RESET_PASSWORD_LBL = L("ACTIVATE_MODULES_MY_AGORA_RESET_PASSWORD_LBL", "He olvidado mi contraseña");
            public static readonly LocalizableString ACTIVATE_MODULES_STOCK_CHK = L("ACTIVATE_MODULES_STOCK_CHK", "Activar Módulo de Compras y Stock");
            public static readonly LocalizableString ACTIVATE_MODULES_PRICE_LIST_SCHEDULE_CHK = L("ACTIVATE_MODULES_PRICE_LIST_SCHEDULE_CHK", "Activar Módulo de Programación de Tarifas");
            public static readonly LocalizableString ACTIVATE_MODULES_CASH_CONTROL_CHK = L("ACTIVATE_MODULES_CASH_CONTROL_CHK", "Activar Módulo de Control de Efectivo");
            public static readonly LocalizableString ACTIVATE_MODULES_CCTV_CHK = L("ACTIVATE_MODULES_CCTV_CHK", "Activar Módulo de Cámaras de Video");
            public static readonly LocalizableString ACTIVATE_MODULES_INTEGRATION_SERVICES_CHK = L("ACTIVATE_MODULES_INTEGRATION_SERVICES_CHK", "Activar Módulo de Servicios de Integración");
            public static readonly LocalizableString ACTIVATE_MODULES_ENABLE_ATTENDANCE_MODULE_CHK = L("ACTIVATE_MODULES_ENABLE_ATTENDANCE_MODULE_CHK", "Activar Módulo de Fichajes");
            public static readonly LocalizableString ACTIVATE_MODULES_CARD_PROCESSOR_CHK = L("ACTIVATE_MODULES_CARD_PROCESSOR_CHK", "Activar Módulo de Enlace con Pasarela de Pago");
            /// <summary>
            /// ACTIVATE_MODULES_SIZE_AND_COLOR_CHK, further down, stores the same text under a key
            /// that differs only by the final S.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_SIZE_AND_COLORS_CHK = L("ACTIVATE_MODULES_SIZE_AND_COLORS_CHK", "Activar Módulo de Tallas y Colores");
            /// <summary>
            /// Port labels near this entry repeat "Puerto TCP:" per module so each can be
            /// translated on its own.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_REQUIRE_SSL_CERTIFICATE_CHK = L("ACTIVATE_MODULES_REQUIRE_SSL_CERTIFICATE_CHK", "SSL (Requiere certificado)");
            /// <summary>
            /// The web admin and kitchen display modules each pair a checkbox with a "Puerto TCP:"
            /// label declared right after it.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_ENABLE_WEB_ADMIN_CHK = L("ACTIVATE_MODULES_ENABLE_WEB_ADMIN_CHK", "Activar Módulo de Administración Web");
            /// <summary>
            /// This configure text is phrased as a heading and has no colon.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_CONFIGURE_WEB_ADMIN_MODULE_LBL = L("ACTIVATE_MODULES_CONFIGURE_WEB_ADMIN_MODULE_LBL", "Configurar Módulo de Administración Web");
            public static readonly LocalizableString ACTIVATE_MODULES_WEB_ADMIN_PORT_LBL = L("ACTIVATE_MODULES_WEB_ADMIN_PORT_LBL", "Puerto TCP:");
            public static readonly LocalizableString ACTIVATE_MODULES_ENABLE_HTTP_KITCHEN_DISPLAY_MODULE_CHK = L("ACTIVATE_MODULES_ENABLE_HTTP_KITCHEN_DISPLAY_MODULE_CHK", "Activar Módulo de Monitores de Cocina");
            public static readonly LocalizableString ACTIVATE_MODULES_HTTP_KITCHEN_DISPLAY_PORT_LBL = L("ACTIVATE_MODULES_HTTP_KITCHEN_DISPLAY_PORT_LBL", "Puerto TCP:");
            public static readonly LocalizableString ACTIVATE_MODULES_SALE_FORMATS_CHK = L("ACTIVATE_MODULES_SALE_FORMATS_CHK", "Activar Módulo de Formatos de Venta");
            /// <summary>
            /// Each reservation provider block has an info text, its credential labels and a
            /// "Probar Conexión" button. The button text is repeated under one key per provider.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_COVER_MANAGER_RESERVATION_TEST_BTN = L("ACTIVATE_MODULES_COVER_MANAGER_RESERVATION_TEST_BTN", "Probar Conexión");
            /// <summary>
            /// The provider name is part of the info text. Keep it unchanged in translations.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_COVER_MANAGER_RESERVATION_INFO_LBL = L("ACTIVATE_MODULES_COVER_MANAGER_RESERVATION_INFO_LBL", "Configure los parámetros de CoverManager");
            public static readonly LocalizableString ACTIVATE_MODULES_COVER_MANAGER_RESERVATION_RESTAURANT_LBL = L("ACTIVATE_MODULES_COVER_MANAGER_RESERVATION_RESTAURANT_LBL", "Restaurante:");
            public static readonly LocalizableString ACTIVATE_MODULES_COVER_MANAGER_RESERVATION_APIKEY_LBL = L("ACTIVATE_MODULES_COVER_MANAGER_RESERVATION_APIKEY_LBL", "ApiKey:");
            /// <summary>
            /// The text ends in a colon, so a selection shown after it completes it.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_ONLINE_RESERVATIONS_MODULE_LBL = L("ACTIVATE_MODULES_ONLINE_RESERVATIONS_MODULE_LBL", "Modulo de reservas online:");
            /// <summary>
            /// This has the same shape as the other provider info texts but names the product's own
            /// reservations rather than an outside provider.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_SPOTLINKER_INFO_LBL = L("ACTIVATE_MODULES_SPOTLINKER_INFO_LBL", "Configure los parámetros de reservas de Ágora");
            public static readonly LocalizableString ACTIVATE_MODULES_SPOTLINKER_TOKEN_LBL = L("ACTIVATE_MODULES_SPOTLINKER_TOKEN_LBL", "Token:");
            public static readonly LocalizableString ACTIVATE_MODULES_SPOTLINKER_RESERVATION_TEST_BTN = L("ACTIVATE_MODULES_SPOTLINKER_RESERVATION_TEST_BTN", "Probar Conexión");
            public static readonly LocalizableString ACTIVATE_MODULES_EVEVE_INFO_LBL = L("ACTIVATE_MODULES_EVEVE_INFO_LBL", "Configure los parámetros de Eveve");
            /// <summary>
            /// This provider block has five value labels: client id, client key, provision key,
            /// user and site id.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_EVEVE_CLIENT_ID_LBL = L("ACTIVATE_MODULES_EVEVE_CLIENT_ID_LBL", "Id Cliente:");
            public static readonly LocalizableString ACTIVATE_MODULES_EVEVE_CLIENT_SECRET_LBL = L("ACTIVATE_MODULES_EVEVE_CLIENT_SECRET_LBL", "Clave Cliente:");
            public static readonly LocalizableString ACTIVATE_MODULES_EVEVE_PROVISION_KEY_LBL = L("ACTIVATE_MODULES_EVEVE_PROVISION_KEY_LBL", "Clave Provisión:");
            public static readonly LocalizableString ACTIVATE_MODULES_EVEVE_USER_LBL = L("ACTIVATE_MODULES_EVEVE_USER_LBL", "Usuario:");
            public static readonly LocalizableString ACTIVATE_MODULES_EVEVE_LOCAL_ID_LBL = L("ACTIVATE_MODULES_EVEVE_LOCAL_ID_LBL", "Id Local:");
            public static readonly LocalizableString ACTIVATE_MODULES_EVEVE_TEST_BTN = L("ACTIVATE_MODULES_EVEVE_TEST_BTN", "Probar Conexión");
            public static readonly LocalizableString ACTIVATE_MODULES_RESTOO_INFO_LBL = L("ACTIVATE_MODULES_RESTOO_INFO_LBL", "Configure los parámetros de Restoo");
            /// <summary>
            /// This has the same text as ACTIVATE_MODULES_CUSTOM_API_TOKEN_LBL, although that key
            /// says TOKEN.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_RESTOO_API_KEY_LBL = L("ACTIVATE_MODULES_RESTOO_API_KEY_LBL", "API Key:");
            /// <summary>
            /// The key contains three O's. Use it exactly as written, because the key must match
            /// the field name.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_RESTOOO_RESERVATION_TEST_BTN = L("ACTIVATE_MODULES_RESTOOO_RESERVATION_TEST_BTN", "Probar Conexión");
            /// <summary>
            /// The button text is plural, while EDIT_MY_AGORA_USER names a single account.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_NEW_MY_AGORA_USERS_BTN = L("ACTIVATE_MODULES_NEW_MY_AGORA_USERS_BTN", "Cuentas Adicionales");
            /// <summary>
            /// The export and import checkboxes end in a colon because a folder path follows.
            /// ACTIVATE_MODULES_SELECT_EXPORT_IMPORT_FOLDER_LBL is the prompt for choosing it.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_ENABLE_INTEGRATION_SERVICES_AUTO_EXPORT_CHK = L("ACTIVATE_MODULES_ENABLE_INTEGRATION_SERVICES_AUTO_EXPORT_CHK", "Exportar automáticamente en la siguiente carpeta:");
            /// <summary>
            /// This text says "en la siguiente carpeta" like the export text, and both end in a
            /// colon.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_ENABLE_INTEGRATION_SERVICES_AUTO_IMPORT_CHK = L("ACTIVATE_MODULES_ENABLE_INTEGRATION_SERVICES_AUTO_IMPORT_CHK", "Importar automáticamente en la siguiente carpeta:");
            /// <summary>
            /// This applies to exported files. The date and time go before the file name, not after
            /// it.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_ENABLE_INTEGRATION_SERVICES_AUTO_EXPORT_INCLUDE_DATETIME_PREFIX_CHK = L("ACTIVATE_MODULES_ENABLE_INTEGRATION_SERVICES_AUTO_EXPORT_INCLUDE_DATETIME_PREFIX_CHK", "Incluir como prefijo del fichero la fecha y hora de exportación");
            /// <summary>
            /// A single prompt covers both export and import, so one folder choice serves either
            /// direction by its wording.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_SELECT_EXPORT_IMPORT_FOLDER_LBL = L("ACTIVATE_MODULES_SELECT_EXPORT_IMPORT_FOLDER_LBL", "Seleccione la carpeta desde la que se realizará el proceso de exportación o importación automático.");
            /// <summary>
            /// The name of the outside stock service is part of this text. Its id, secret and test
            /// button follow.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_ENABLE_GSTOCK_MODULE_CHK = L("ACTIVATE_MODULES_ENABLE_GSTOCK_MODULE_CHK", "Activar Módulo de Enlace con G-Stock");
            /// <summary>
            /// The id and secret are labelled "Aplicación" here, while the other providers use
            /// "Cliente" for values of the same kind.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_GSTOCK_CLIENT_ID_LBL = L("ACTIVATE_MODULES_GSTOCK_CLIENT_ID_LBL", "ID Aplicación:");
            public static readonly LocalizableString ACTIVATE_MODULES_GSTOCK_CLIENT_SECRET_LBL = L("ACTIVATE_MODULES_GSTOCK_CLIENT_SECRET_LBL", "Clave Aplicación:");
            public static readonly LocalizableString ACTIVATE_MODULES_GSTOCK_TEST_BTN = L("ACTIVATE_MODULES_GSTOCK_TEST_BTN", "Probar Conexión");
            /// <summary>
            /// Unlike the other provider info texts, this one ends with a colon.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_SEVEN_ROOMS_INFO_LBL = L("ACTIVATE_MODULES_SEVEN_ROOMS_INFO_LBL", "Configure los parámetros de SevenRooms:");
            public static readonly LocalizableString ACTIVATE_MODULES_SEVEN_ROOMS_CLIENT_ID_LBL = L("ACTIVATE_MODULES_SEVEN_ROOMS_CLIENT_ID_LBL", "Id Cliente:");
            /// <summary>
            /// This uses "Secreto Cliente", where another provider block uses "Clave Cliente" for
            /// the same kind of value.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_SEVEN_ROOMS_CLIENT_SECRET_LBL = L("ACTIVATE_MODULES_SEVEN_ROOMS_CLIENT_SECRET_LBL", "Secreto Cliente:");
            public static readonly LocalizableString ACTIVATE_MODULES_SEVEN_ROOMS_VENUE_ID_LBL = L("ACTIVATE_MODULES_SEVEN_ROOMS_VENUE_ID_LBL", "Id Negocio:");
            public static readonly LocalizableString ACTIVATE_MODULES_SEVEN_ROOMS_TEST_SETTINGS_BTN = L("ACTIVATE_MODULES_SEVEN_ROOMS_TEST_SETTINGS_BTN", "Probar Conexión");
            /// <summary>
            /// Besides its test button, the custom provider block has only a URL and an API key
            /// label.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_CUSTOM_INFO_LBL = L("ACTIVATE_MODULES_CUSTOM_INFO_LBL", "Configure los parámetros personalizados");
            public static readonly LocalizableString ACTIVATE_MODULES_CUSTOM_URL_LBL = L("ACTIVATE_MODULES_CUSTOM_URL_LBL", "URL:");
            public static readonly LocalizableString ACTIVATE_MODULES_CUSTOM_API_TOKEN_LBL = L("ACTIVATE_MODULES_CUSTOM_API_TOKEN_LBL", "API Key:");
            public static readonly LocalizableString ACTIVATE_MODULES_CUSTOM_RESERVATION_TEST_BTN = L("ACTIVATE_MODULES_CUSTOM_RESERVATION_TEST_BTN", "Probar Conexión");
            public static readonly LocalizableString ACTIVATE_MODULES_TRACEABILITY_CHK = L("ACTIVATE_MODULES_TRACEABILITY_CHK", "Activar Módulo de Trazabilidad");
            /// <summary>
            /// The slash joins two services into one module name.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_DELIVERY_CHK = L("ACTIVATE_MODULES_DELIVERY_CHK", "Activar Módulo de Delivery/Take Away");
            public static readonly LocalizableString ACTIVATE_MODULES_SCALE_SYSTEM_CHK = L("ACTIVATE_MODULES_SCALE_SYSTEM_CHK", "Activar Módulo de Balanzas Autónomas");
            /// <summary>
            /// This label is for an outside program's path.
            /// ACTIVATE_MODULES_VIEW_SELECT_SCALE_EXPORTER_FILTER lists the file types offered for
            /// choosing it.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_SCALE_SYSTEM_EXPORTER_PATH_LBL = L("ACTIVATE_MODULES_SCALE_SYSTEM_EXPORTER_PATH_LBL", "Aplicación de Exportación:");
            /// <summary>
            /// ACTIVATE_MODULES_VIEW_SELECT_SCALE_FOLDER_LBL is the prompt text that goes with
            /// picking this folder.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_SCALE_SYSTEM_WORKING_FOLDER_LBL = L("ACTIVATE_MODULES_SCALE_SYSTEM_WORKING_FOLDER_LBL", "Carpeta de Trabajo:");
            public static readonly LocalizableString ACTIVATE_MODULES_SCALE_SYSTEM_DIBAL_USER_PC_SCALE_CHK = L("ACTIVATE_MODULES_SCALE_SYSTEM_DIBAL_USER_PC_SCALE_CHK", "Usar Balanzas PC");
            public static readonly LocalizableString ACTIVATE_MODULES_VIEW_SELECT_SCALE_FOLDER_LBL = L("ACTIVATE_MODULES_VIEW_SELECT_SCALE_FOLDER_LBL", "Seleccione la carpeta de exportación");
            /// <summary>
            /// This is a file-dialog filter with two entries. Within one pattern, ";" separates
            /// several extensions, and "|" separates the description from the pattern and one entry
            /// from the next. It has no placeholders.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_VIEW_SELECT_SCALE_EXPORTER_FILTER = L("ACTIVATE_MODULES_VIEW_SELECT_SCALE_EXPORTER_FILTER", "Programas (*.exe;*.bat;*.cmd;*.ps1)|*.exe;*.bat;*.cmd;*.ps1|Todos (*.*)|*.*");
            /// <summary>
            /// The scale types themselves are not among the texts in this class.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_SCALE_TYPE_LBL = L("ACTIVATE_MODULES_SCALE_TYPE_LBL", "Tipo de Balanzas:");
            /// <summary>
            /// This is the only column header in the account list, and its text is plural.
            /// </summary>
            public static readonly LocalizableString MY_AGORA_USER_CONTROL_NAME_CLM = L("MY_AGORA_USER_CONTROL_NAME_CLM", "Cuentas disponibles");
            public static readonly LocalizableString EDIT_MY_AGORA_USER = L("EDIT_MY_AGORA_USER", "Editar Cuenta de My Ágora");
            public static readonly LocalizableString EDIT_MY_AGORA_USER_GRP = L("EDIT_MY_AGORA_USER_GRP", "Cuenta");
            /// <summary>
            /// This is the same text as ACTIVATE_MY_AGORA_PAGE_DATA_INFO_LBL except for "una"
            /// instead of "su".
            /// </summary>
            public static readonly LocalizableString EDIT_MY_AGORA_USER_INFO_LBL = L("EDIT_MY_AGORA_USER_INFO_LBL", "Introduzca una cuenta de My Ágora. Si no existe, se creará una nueva cuenta con los datos proporcionados.");
            /// <summary>
            /// The link names the integration services, whose window title and group heading are
            /// declared next.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_INTEGRATION_SERVICE_ADVANCED_OPTIONS_LNK = L("ACTIVATE_MODULES_INTEGRATION_SERVICE_ADVANCED_OPTIONS_LNK", "Configurar Servicios de Integración");
            public static readonly LocalizableString ACTIVATE_MODULES_CONFIGURE_INTEGRATION_SERVICES = L("ACTIVATE_MODULES_CONFIGURE_INTEGRATION_SERVICES", "Servicios de Integración");
            public static readonly LocalizableString ACTIVATE_MODULES_CONFIGURE_INTEGRATION_SERVICES_GRP = L("ACTIVATE_MODULES_CONFIGURE_INTEGRATION_SERVICES_GRP", "Configuración");
            /// <summary>
            /// Each integration option ends in a colon and is followed by labels for its values.
            /// The HTTP API has one key, loyalty has two URLs, and external documents have one URL
            /// and three send options.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_ENABLE_INTEGRATION_SERVICES_ENABLE_HTTP_API_CHK = L("ACTIVATE_MODULES_ENABLE_INTEGRATION_SERVICES_ENABLE_HTTP_API_CHK", "Habilitar integración a través de API HTTP:");
            public static readonly LocalizableString ACTIVATE_MODULES_ENABLE_INTEGRATION_SERVICES_HTTP_API_TOKEN_LBL = L("ACTIVATE_MODULES_ENABLE_INTEGRATION_SERVICES_HTTP_API_TOKEN_LBL", "Clave:");
            public static readonly LocalizableString ACTIVATE_MODULES_ENABLE_LOYALTY_INTEGRATION_CHK = L("ACTIVATE_MODULES_ENABLE_LOYALTY_INTEGRATION_CHK", "Habilitar integración con sistema de fidelización:");
            public static readonly LocalizableString ACTIVATE_MODULES_ENABLE_LOYALTY_INTEGRATION_MEMBER_URL_LBL = L("ACTIVATE_MODULES_ENABLE_LOYALTY_INTEGRATION_MEMBER_URL_LBL", "URL para validación de participantes:");
            public static readonly LocalizableString ACTIVATE_MODULES_ENABLE_LOYALTY_INTEGRATION_INVOICE_URL_LBL = L("ACTIVATE_MODULES_ENABLE_LOYALTY_INTEGRATION_INVOICE_URL_LBL", "URL para envío de facturas:");
            public static readonly LocalizableString ACTIVATE_MODULES_ENABLE_EXTERNAL_INFO_INTEGRATION_DOCUMENT_URL_LBL = L("ACTIVATE_MODULES_ENABLE_EXTERNAL_INFO_INTEGRATION_DOCUMENT_URL_LBL", "URL para envío y validación de documentos:");
            /// <summary>
            /// The three send options end with full stops and read as separate, independent
            /// sentences.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_ENABLE_EXTERNAL_INFO_INTEGRATION_SUBMIT_INVOICES_LBL = L("ACTIVATE_MODULES_ENABLE_EXTERNAL_INFO_INTEGRATION_SUBMIT_INVOICES_LBL", "Enviar facturas.");
            public static readonly LocalizableString ACTIVATE_MODULES_ENABLE_EXTERNAL_INFO_INTEGRATION_SUBMIT_DELIVERY_NOTES_LBL = L("ACTIVATE_MODULES_ENABLE_EXTERNAL_INFO_INTEGRATION_SUBMIT_DELIVERY_NOTES_LBL", "Enviar albaranes.");
            public static readonly LocalizableString ACTIVATE_MODULES_ENABLE_EXTERNAL_INFO_INTEGRATION_SUBMIT_SALES_ORDERS_LBL = L("ACTIVATE_MODULES_ENABLE_EXTERNAL_INFO_INTEGRATION_SUBMIT_SALES_ORDERS_LBL", "Enviar pedidos.");
            /// <summary>
            /// This checkbox is declared after its own labels. Declaration order does not affect
            /// any value here.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_ENABLE_EXTERNAL_INFO_INTEGRATION_CHK = L("ACTIVATE_MODULES_ENABLE_EXTERNAL_INFO_INTEGRATION_CHK", "Habilitar integración de creación de documentos con sistemas externos:");
            public static readonly LocalizableString REMOTE_SUPPORT = L("REMOTE_SUPPORT", "Asistencia Remota");
            public static readonly LocalizableString REMOTE_SUPPORT_GRP = L("REMOTE_SUPPORT_GRP", "Asistencia Remota");
            /// <summary>
            /// \r\n\r\n separates the bullet items. Each requirement starts with "- " on its own
            /// paragraph.
            /// </summary>
            public static readonly LocalizableString REMOTE_SUPPORT_CONDITIONS_LBL = L("REMOTE_SUPPORT_CONDITIONS_LBL", "El sistema de asistencia remota de Ágora permite que un técnico de CALVILIO Microelectronics se conecte a su equipo para ayudarle a resolver problemas.\r\nPara solicitar la asistencia remota, deberá:\r\n\r\n- Tener un contrato de mantenimiento en vigor con CALVILIO.\r\n\r\n- Contactar con el equipo de soporte de CALVILIO.\r\n\r\n- Asegurarse de que este equipo dispone una conexión a internet.");
            /// <summary>
            /// The text "Activar" is the same as ACTIVATE_LICENSE_ACTIVATE_BTN, but here it starts
            /// remote support.
            /// </summary>
            public static readonly LocalizableString REMOTE_SUPPORT_CONNECT_BTN = L("REMOTE_SUPPORT_CONNECT_BTN", "Activar");
            /// <summary>
            /// The edit-server window texts follow: a title, a group heading and name, address,
            /// port and point-of-sale labels.
            /// </summary>
            public static readonly LocalizableString EDIT_CONNECTION = L("EDIT_CONNECTION", "Editar Servidor");
            public static readonly LocalizableString EDIT_CONNECTION_GRP = L("EDIT_CONNECTION_GRP", "Servidor");
            public static readonly LocalizableString EDIT_CONNECTION_SERVER_NAME_LBL = L("EDIT_CONNECTION_SERVER_NAME_LBL", "Nombre:");
            /// <summary>
            /// Here the address is a server's, while the licence and company forms use the same
            /// "Dirección:" for a postal address. The texts are equal but their meanings differ.
            /// </summary>
            public static readonly LocalizableString EDIT_CONNECTION_SERVER_ADDRESS_LBL = L("EDIT_CONNECTION_SERVER_ADDRESS_LBL", "Dirección:");
            public static readonly LocalizableString EDIT_CONNECTION_SERVER_PORT_LBL = L("EDIT_CONNECTION_SERVER_PORT_LBL", "Puerto:");
            public static readonly LocalizableString EDIT_CONNECTION_POS_LBL = L("EDIT_CONNECTION_POS_LBL", "Punto de Venta:");
            /// <summary>
            /// The remote administration window title and its group heading share one text.
            /// </summary>
            public static readonly LocalizableString SHOW_CONNECTIONS = L("SHOW_CONNECTIONS", "Administración Remota");
            public static readonly LocalizableString SHOW_CONNECTIONS_GRP = L("SHOW_CONNECTIONS_GRP", "Administración Remota");
            public static readonly LocalizableString SHOW_CONNECTIONS_SERVER_LIST_LBL = L("SHOW_CONNECTIONS_SERVER_LIST_LBL", "Servidores disponibles:");
            /// <summary>
            /// The server, port and point-of-sale labels repeat those of EDIT_CONNECTION, with
            /// "Servidor:" in place of the name and address labels.
            /// </summary>
            public static readonly LocalizableString SHOW_CONNECTIONS_SERVER_LBL = L("SHOW_CONNECTIONS_SERVER_LBL", "Servidor:");
            public static readonly LocalizableString SHOW_CONNECTIONS_PORT_LBL = L("SHOW_CONNECTIONS_PORT_LBL", "Puerto:");
            public static readonly LocalizableString SHOW_CONNECTIONS_POS_LBL = L("SHOW_CONNECTIONS_POS_LBL", "Punto de Venta:");
            public static readonly LocalizableString SHOW_CONNECTIONS_CONNECT_GRP = L("SHOW_CONNECTIONS_CONNECT_GRP", "Conectar");
            /// <summary>
            /// The change log window title is a noun phrase. CHANGE_LOG_GRP uses a verb phrase
            /// about updating.
            /// </summary>
            public static readonly LocalizableString CHANGE_LOG = L("CHANGE_LOG", "Lista de Cambios");
            public static readonly LocalizableString CHANGE_LOG_GRP = L("CHANGE_LOG_GRP", "Actualizar Ágora");
            /// <summary>
            /// {0} is the available version. The text names the [Actualizar] button
            /// (CHANGE_LOG_UPDATE_BTN) and a Cancel button, so keep those names in step.
            /// </summary>
            public static readonly LocalizableString CHANGE_LOG_INFORMATION_LBL = L("CHANGE_LOG_INFORMATION_LBL", "Se encuentra disponible la versión {0} de Ágora. Compruebe las mejoras incluidas en esta versión y pulse el botón [Actualizar] para descargar e instalar la nueva versión. Si no desea actualizarse en este momento, pulse el botón [Cancelar].");
            public static readonly LocalizableString CHANGE_LOG_UPDATE_BTN = L("CHANGE_LOG_UPDATE_BTN", "Actualizar");
            /// <summary>
            /// The download window title and its group heading share one text. A fixed waiting
            /// message and a two-part remaining-time line follow them.
            /// </summary>
            public static readonly LocalizableString DOWNLOAD_UPGRADE = L("DOWNLOAD_UPGRADE", "Descarga de Actualización");
            public static readonly LocalizableString DOWNLOAD_UPGRADE_DETAILS_GRP = L("DOWNLOAD_UPGRADE_DETAILS_GRP", "Descarga de Actualización");
            /// <summary>
            /// The text ends with "..." and so does DOWNLOAD_UPGRADE_REMAINING_TIME_LBL. Both
            /// ellipses are literal text.
            /// </summary>
            public static readonly LocalizableString DOWNLOAD_UPGRADE_MESSAGE_LBL = L("DOWNLOAD_UPGRADE_MESSAGE_LBL", "Se está descargando la actualización de Ágora. Esta descarga puede tardar varios minutos, por favor, espere...");
            /// <summary>
            /// This label precedes the remaining time. DOWNLOAD_UPGRADE_REMAINING_TIME_LBL fills
            /// the value slot until an estimate exists.
            /// </summary>
            public static readonly LocalizableString DOWNLOAD_UPGRADE_DYNAMIC_MESSAGE_LBL = L("DOWNLOAD_UPGRADE_DYNAMIC_MESSAGE_LBL", "Tiempo restante estimado:");
            public static readonly LocalizableString DOWNLOAD_UPGRADE_REMAINING_TIME_LBL = L("DOWNLOAD_UPGRADE_REMAINING_TIME_LBL", "Calculando...");
            /// <summary>
            /// This has the same text as SERVER_MONITOR_DATA_ASSISTANT_MNU.
            /// </summary>
            public static readonly LocalizableString CONFIRM_WIZARD = L("CONFIRM_WIZARD", "Asistente de Configuración");
            /// <summary>
            /// This is the single word "Atención" with no colon, while CONFIRM_OWNER_WARNING_LBL is
            /// "Atención:".
            /// </summary>
            public static readonly LocalizableString CONFIRM_WIZARD_GRP = L("CONFIRM_WIZARD_GRP", "Atención");
            /// <summary>
            /// This follows the layout of CONFIRM_BACKUP_WARNING_LBL, with blank lines,
            /// tab-indented bullets and a bracketed button, but it has no placeholder. "[Ejecutar]"
            /// matches CONFIRM_WIZARD_EXECUTE_BTN.
            /// </summary>
            public static readonly LocalizableString CONFIRM_WIZARD_WARNING_LBL = L("CONFIRM_WIZARD_WARNING_LBL", "Ha elegido ejecutar el Asistente de Configuración.\r\n\r\nAntes de continuar con el proceso, asegúrese de que no se está ejecutando en ningún TPV la aplicación de venta o de administración.\r\n\r\nSi decide continuar con el proceso:\r\n\r\n\t- TODOS los datos de Ágora se perderán y se generará una nueva configuración de productos.\r\n\r\n\t- El servidor de Ágora se detendrá durante unos instantes mientras completa el proceso.\r\n\r\nPara continuar, pulse el botón [Ejecutar]");
            public static readonly LocalizableString CONFIRM_WIZARD_EXECUTE_BTN = L("CONFIRM_WIZARD_EXECUTE_BTN", "Ejecutar");
            /// <summary>
            /// Each wizard page has a CAPTION, a PREFACE and an INFO text. Adding a page means
            /// adding all three keys under its prefix.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_EMAILING_PAGE_CAPTION_LBL = L("ACTIVATE_EMAILING_PAGE_CAPTION_LBL", "Activar envío de e-mailings");
            /// <summary>
            /// The preface is a short instruction. The info text below it states what the module
            /// needs to work.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_EMAILING_PAGE_PREFACE_LBL = L("ACTIVATE_EMAILING_PAGE_PREFACE_LBL", "Indique si va a realizar envío de e-mailings desde Ágora");
            public static readonly LocalizableString ACTIVATE_EMAILING_PAGE_INFO_LBL = L("ACTIVATE_EMAILING_PAGE_INFO_LBL", "El módulo de e-mailing le permitirá realizar envíos de correos masivos a su base de datos de clientes. Para poder utilizar este módulo deberá contar con una conexión a internet de banda ancha y una cuenta de correo desde la que enviar los e-mails.");
            /// <summary>
            /// This ends with a full stop, unlike ACTIVATE_MODULES_EMAILING_CHK.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_EMAILING_PAGE_ENABLE_MODULE_CHK = L("ACTIVATE_EMAILING_PAGE_ENABLE_MODULE_CHK", "Activar envío de e-mailings.");
            public static readonly LocalizableString ACTIVATE_EMAILING_PAGE_CONFIGURE_INFO_LBL = L("ACTIVATE_EMAILING_PAGE_CONFIGURE_INFO_LBL", "Configure la cuenta de correo desde la que se enviarán los emailings.");
            /// <summary>
            /// These mail account labels match the ACTIVATE_MODULES_* mail labels near the end of
            /// the class, but use "Dirección:" and "Clave:" where those use "Correo electrónico:"
            /// and "Contraseña:".
            /// </summary>
            public static readonly LocalizableString ACTIVATE_EMAILING_PAGE_ADDRESS_LBL = L("ACTIVATE_EMAILING_PAGE_ADDRESS_LBL", "Dirección:");
            public static readonly LocalizableString ACTIVATE_EMAILING_PAGE_SERVER_LBL = L("ACTIVATE_EMAILING_PAGE_SERVER_LBL", "Servidor SMTP:");
            public static readonly LocalizableString ACTIVATE_EMAILING_PAGE_PORT_LBL = L("ACTIVATE_EMAILING_PAGE_PORT_LBL", "Puerto:");
            public static readonly LocalizableString ACTIVATE_EMAILING_PAGE_USER_LBL = L("ACTIVATE_EMAILING_PAGE_USER_LBL", "Usuario:");
            public static readonly LocalizableString ACTIVATE_EMAILING_PAGE_PASSWORD_LBL = L("ACTIVATE_EMAILING_PAGE_PASSWORD_LBL", "Clave:");
            public static readonly LocalizableString ACTIVATE_EMAILING_PAGE_ENABLE_SSL_CHK = L("ACTIVATE_EMAILING_PAGE_ENABLE_SSL_CHK", "Habilitar conexión SSL");
            /// <summary>
            /// The key ends in _LBL, but the text reads like a button caption.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_EMAILING_PAGE_TEST_CONFIGURATION_LBL = L("ACTIVATE_EMAILING_PAGE_TEST_CONFIGURATION_LBL", "Probar Configuración");
            /// <summary>
            /// These texts name an Excel workbook. EXCEL_PAGE_CREATE_EXCEL_FILE_CHK ends in a colon
            /// because a file path follows it.
            /// </summary>
            public static readonly LocalizableString EXCEL_PAGE_CAPTION_LBL = L("EXCEL_PAGE_CAPTION_LBL", "Generar fichero excel para importación de precios");
            /// <summary>
            /// The preface is about choosing the file name. The info text below explains exporting
            /// the prices and importing them again later.
            /// </summary>
            public static readonly LocalizableString EXCEL_PAGE_PREFACE_LBL = L("EXCEL_PAGE_PREFACE_LBL", "Elija el nombre del fichero para la importación de los precios.");
            public static readonly LocalizableString EXCEL_PAGE_INFO_LBL = L("EXCEL_PAGE_INFO_LBL", "Ágora le permite exportar los precios de los productos a un libro de Microsoft Excel para poder establecer las tarifas de una forma cómoda y luego importarlas utilizando la Administración de Ágora.");
            /// <summary>
            /// The checkbox ends in a colon. EXCEL_PAGE_FILE_LBL is the separate label for the file
            /// itself.
            /// </summary>
            public static readonly LocalizableString EXCEL_PAGE_CREATE_EXCEL_FILE_CHK = L("EXCEL_PAGE_CREATE_EXCEL_FILE_CHK", "Crear fichero de importación de precios:");
            public static readonly LocalizableString EXCEL_PAGE_FILE_LBL = L("EXCEL_PAGE_FILE_LBL", "Fichero:");
            /// <summary>
            /// The mode page offers two alternatives, custom and sample data, each followed by an
            /// explanation.
            /// </summary>
            public static readonly LocalizableString MODE_PAGE_CAPTION_LBL = L("MODE_PAGE_CAPTION_LBL", "Tipo de configuración");
            public static readonly LocalizableString MODE_PAGE_PREFACE_LBL = L("MODE_PAGE_PREFACE_LBL", "Seleccione el tipo de configuración que desea realizar");
            public static readonly LocalizableString MODE_PAGE_INFO_LBL = L("MODE_PAGE_INFO_LBL", "Este asistente le permite configurar Ágora con datos de ejemplo para poder realizar pruebas rápidamente, o personalizar los datos que se incluirán en Ágora para luego adaptarlos cómodamente a su negocio.");
            /// <summary>
            /// The _RTB captions on this page end with full stops, like the BUSINESS_PAGE_*_RBT
            /// captions below.
            /// </summary>
            public static readonly LocalizableString MODE_PAGE_CUSTOM_MODE_RTB = L("MODE_PAGE_CUSTOM_MODE_RTB", "Personalizar la configuración de Ágora.");
            public static readonly LocalizableString MODE_PAGE_CUSTOM_MODE_INFO_LBL = L("MODE_PAGE_CUSTOM_MODE_INFO_LBL", "Esta opción le permitirá decidir qué datos incorporar a Ágora. Posteriormente, podrá realizar cambios adicionales desde la Administración de Ágora para ajustar los datos a su negocio.");
            public static readonly LocalizableString MODE_PAGE_DEMO_MODE_RTB = L("MODE_PAGE_DEMO_MODE_RTB", "Utilizar datos de ejemplo.");
            /// <summary>
            /// The text warns that the sample data may not suit the business. Keep that warning
            /// when translating.
            /// </summary>
            public static readonly LocalizableString MODE_PAGE_DEMO_MODE_INFO_LBL = L("MODE_PAGE_DEMO_MODE_INFO_LBL", "Esta opción incorporará a Ágora un conjunto de datos de ejemplo listo para empezar a hacer pruebas con Ágora. Recuerde que los datos de ejemplo pueden incluir productos, familias o precios no adecuados para su negocio.");
            /// <summary>
            /// This is an option under the sample-data mode. USER_PAGE_INFO1_LITE_LBL is the
            /// variant text that goes with the same compatible setup.
            /// </summary>
            public static readonly LocalizableString MODE_PAGE_DEMO_MODE_LITE_CHK = L("MODE_PAGE_DEMO_MODE_LITE_CHK", "Utilizar configuración compatible con Ágora Lite.");
            public static readonly LocalizableString BUSINESS_PAGE_CAPTION_LBL = L("BUSINESS_PAGE_CAPTION_LBL", "Tipo de instalación");
            public static readonly LocalizableString BUSINESS_PAGE_PREFACE_LBL = L("BUSINESS_PAGE_PREFACE_LBL", "Seleccione el tipo de su instalación.");
            public static readonly LocalizableString BUSINESS_PAGE_INFO_LBL = L("BUSINESS_PAGE_INFO_LBL", "Ágora le permite personalizar la instalación según su tipo de negocio. Seleccione el tipo de negocio para configurar correctamente Ágora.");
            /// <summary>
            /// These two business types are the only choices declared on this page, and each ends
            /// with a full stop.
            /// </summary>
            public static readonly LocalizableString BUSINESS_PAGE_RESTAURANT_RBT = L("BUSINESS_PAGE_RESTAURANT_RBT", "Restauración.");
            public static readonly LocalizableString BUSINESS_PAGE_RETAIL_RBT = L("BUSINESS_PAGE_RETAIL_RBT", "Retail/Comercio.");
            public static readonly LocalizableString DEMO_DATA_SET_PAGE_CAPTION_LBL = L("DEMO_DATA_SET_PAGE_CAPTION_LBL", "Seleccionar datos de ejemplo");
            public static readonly LocalizableString DEMO_DATA_SET_PAGE_PREFACE_LBL = L("DEMO_DATA_SET_PAGE_PREFACE_LBL", "Seleccione el tipo de datos de ejemplo que desea utilizar");
            public static readonly LocalizableString DEMO_DATA_SET_PAGE_LBL = L("DEMO_DATA_SET_PAGE_LBL", "Puede seleccionar datos de ejemplo de distintos sectores. Estos datos incluyen familias, productos, precios, etc.");
            /// <summary>
            /// The data set names themselves are not among the texts in this class.
            /// </summary>
            public static readonly LocalizableString DEMO_DATA_SET_PAGE_DATA_SET_LBL = L("DEMO_DATA_SET_PAGE_DATA_SET_LBL", "Datos:");
            public static readonly LocalizableString ACTIVATE_MY_AGORA_PAGE_CAPTION_LBL = L("ACTIVATE_MY_AGORA_PAGE_CAPTION_LBL", "Activar My Ágora");
            public static readonly LocalizableString ACTIVATE_MY_AGORA_PAGE_PREFACE_LBL = L("ACTIVATE_MY_AGORA_PAGE_PREFACE_LBL", "Indique si va a activar el servicio de My Ágora");
            public static readonly LocalizableString ACTIVATE_MY_AGORA_PAGE_INFO_LBL = L("ACTIVATE_MY_AGORA_PAGE_INFO_LBL", "El enlace con My Ágora le permitirá consultar el estado de su negocio a través de internet. Para poder utilizar esta funcionalidad deberá contar con una conexión a internet para actualizar sus datos en My Ágora.");
            public static readonly LocalizableString ACTIVATE_MY_AGORA_PAGE_ENABLE_MODULE_CHK = L("ACTIVATE_MY_AGORA_PAGE_ENABLE_MODULE_CHK", "Activar Enlace con My Ágora");
            public static readonly LocalizableString ACTIVATE_MY_AGORA_PAGE_DATA_INFO_LBL = L("ACTIVATE_MY_AGORA_PAGE_DATA_INFO_LBL", "Introduzca su cuenta de My Ágora. Si no existe, se creará una nueva cuenta con los datos proporcionados.");
            public static readonly LocalizableString ACTIVATE_MY_AGORA_PAGE_COMPANY_LBL = L("ACTIVATE_MY_AGORA_PAGE_COMPANY_LBL", "Empresa:");
            public static readonly LocalizableString ACTIVATE_MY_AGORA_PAGE_EMAIL_LBL = L("ACTIVATE_MY_AGORA_PAGE_EMAIL_LBL", "Correo electrónico:");
            public static readonly LocalizableString ACTIVATE_MY_AGORA_PAGE_PASSWORD_LBL = L("ACTIVATE_MY_AGORA_PAGE_PASSWORD_LBL", "Contraseña My Ágora:");
            /// <summary>
            /// This confirmation label pairs with ACTIVATE_MY_AGORA_PAGE_PASSWORD_LBL and starts
            /// its second word in lowercase.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MY_AGORA_PAGE_CONFIRM_PASSWORD_LBL = L("ACTIVATE_MY_AGORA_PAGE_CONFIRM_PASSWORD_LBL", "Confirmar contraseña:");
            /// <summary>
            /// The PREPARATION_PRINTERS_*_SAMPLE values are sample order content printed by the
            /// test buttons on the preparation-printer page. They are fixed sample words and do not
            /// come from any stored data.
            /// </summary>
            public static readonly LocalizableString PREPARATION_PRINTERS_USER_SAMPLE = L("PREPARATION_PRINTERS_USER_SAMPLE", "Pablo");
            /// <summary>
            /// The dash separates an area from a table name in this sample location text.
            /// </summary>
            public static readonly LocalizableString PREPARATION_PRINTERS_LOCATION_SAMPLE = L("PREPARATION_PRINTERS_LOCATION_SAMPLE", "TERRAZA - T1");
            /// <summary>
            /// The samples come in pairs: FAMILY1 goes with PRODUCT1, and FAMILY2 goes with
            /// PRODUCT2 and its add-on and note.
            /// </summary>
            public static readonly LocalizableString PREPARATION_PRINTERS_FAMILY1_SAMPLE = L("PREPARATION_PRINTERS_FAMILY1_SAMPLE", "Ensaladas");
            public static readonly LocalizableString PREPARATION_PRINTERS_PRODUCT1_SAMPLE = L("PREPARATION_PRINTERS_PRODUCT1_SAMPLE", "Ensaladilla rusa");
            public static readonly LocalizableString PREPARATION_PRINTERS_FAMILY2_SAMPLE = L("PREPARATION_PRINTERS_FAMILY2_SAMPLE", "Hamburguesas");
            public static readonly LocalizableString PREPARATION_PRINTERS_PRODUCT2_SAMPLE = L("PREPARATION_PRINTERS_PRODUCT2_SAMPLE", "Hamburguesa");
            /// <summary>
            /// This is the add-on line for the sample product PRODUCT2. The NOTE sample that
            /// follows is its preparation note.
            /// </summary>
            public static readonly LocalizableString PREPARATION_PRINTERS_PRODUCT2_ADDIN_SAMPLE = L("PREPARATION_PRINTERS_PRODUCT2_ADDIN_SAMPLE", "Queso y Bacon");
            public static readonly LocalizableString PREPARATION_PRINTERS_PRODUCT2_NOTE_SAMPLE = L("PREPARATION_PRINTERS_PRODUCT2_NOTE_SAMPLE", "Poco hecha");
            /// <summary>
            /// The preparation page has a caption, a preface and an info text. Bar and kitchen then
            /// each get a checkbox, a printer label and a test button.
            /// </summary>
            public static readonly LocalizableString PREPARATION_PRINTERS_PAGE_CAPTION_LBL = L("PREPARATION_PRINTERS_PAGE_CAPTION_LBL", "Configurar órdenes a cocina");
            public static readonly LocalizableString PREPARATION_PRINTERS_PAGE_PREFACE_LBL = L("PREPARATION_PRINTERS_PAGE_PREFACE_LBL", "Configure el modo de envío de comandas a cocina");
            public static readonly LocalizableString PREPARATION_PRINTERS_PAGE_INFO_LBL = L("PREPARATION_PRINTERS_PAGE_INFO_LBL", "Si desea que Ágora envíe automáticamente las peticiones de los clientes a los puntos de preparación, marque la opción correspondiente y seleccione la impresora que usará para generar las órdenes de preparación.");
            /// <summary>
            /// The bar and kitchen entries mirror each other. Keep their wording parallel in
            /// translation.
            /// </summary>
            public static readonly LocalizableString PREPARATION_PRINTERS_PAGE_SEND_TO_BAR_CHK = L("PREPARATION_PRINTERS_PAGE_SEND_TO_BAR_CHK", "Enviar comandas a barra");
            public static readonly LocalizableString PREPARATION_PRINTERS_PAGE_BAR_PRINTER_LBL = L("PREPARATION_PRINTERS_PAGE_BAR_PRINTER_LBL", "Impresora:");
            public static readonly LocalizableString PREPARATION_PRINTERS_PAGE_SEND_TO_KITCHEN_CHK = L("PREPARATION_PRINTERS_PAGE_SEND_TO_KITCHEN_CHK", "Enviar comandas a cocina");
            /// <summary>
            /// This has the same "Impresora:" text as the bar printer label and
            /// PRINTER_PAGE_PRINTER_LBL.
            /// </summary>
            public static readonly LocalizableString PREPARATION_PRINTERS_PAGE_KITCHEN_PRINTER_LBL = L("PREPARATION_PRINTERS_PAGE_KITCHEN_PRINTER_LBL", "Impresora:");
            /// <summary>
            /// The bar and kitchen test buttons share one text under separate keys.
            /// </summary>
            public static readonly LocalizableString PREPARATION_PRINTERS_PAGE_PRINT_BAR_PREPARATION_BTN = L("PREPARATION_PRINTERS_PAGE_PRINT_BAR_PREPARATION_BTN", "Probar");
            public static readonly LocalizableString PREPARATION_PRINTERS_PAGE_PRINT_KITCHEN_PREPARATION_BTN = L("PREPARATION_PRINTERS_PAGE_PRINT_KITCHEN_PREPARATION_BTN", "Probar");
            /// <summary>
            /// This is the name given to the sample template used by the ticket printer test.
            /// </summary>
            public static readonly LocalizableString PRINTER_PAGE_SAMPLE_TEMPLATE_NAME = L("PRINTER_PAGE_SAMPLE_TEMPLATE_NAME", "Plantilla de Ejemplo");
            /// <summary>
            /// The ticket printer page has printer and type labels and a test button.
            /// </summary>
            public static readonly LocalizableString PRINTER_PAGE_CAPTION_LBL = L("PRINTER_PAGE_CAPTION_LBL", "Seleccionar impresora de tickets");
            public static readonly LocalizableString PRINTER_PAGE_PREFACE_LBL = L("PRINTER_PAGE_PREFACE_LBL", "Seleccione la impresora que va a utilizar para imprimir los tickets");
            public static readonly LocalizableString PRINTER_PAGE_INFO_LBL = L("PRINTER_PAGE_INFO_LBL", "Seleccione la impresora que desea utilizar con Ágora para imprimir tickets. Si la impresora no aparece en la lista de impresoras disponibles, asegúrese de haberla instalado y configurado correctamente en el sistema.");
            public static readonly LocalizableString PRINTER_PAGE_PRINTER_LBL = L("PRINTER_PAGE_PRINTER_LBL", "Impresora:");
            public static readonly LocalizableString PRINTER_PAGE_TYPE_LBL = L("PRINTER_PAGE_TYPE_LBL", "Tipo:");
            /// <summary>
            /// This has the same "Probar" text as the two preparation test buttons.
            /// </summary>
            public static readonly LocalizableString PRINTER_PAGE_TEST_PRINTER_BTN = L("PRINTER_PAGE_TEST_PRINTER_BTN", "Probar");
            public static readonly LocalizableString SALE_CENTER_PAGE_CAPTION_LBL = L("SALE_CENTER_PAGE_CAPTION_LBL", "Crear centros de venta");
            public static readonly LocalizableString SALE_CENTER_PAGE_PREFACE_LBL = L("SALE_CENTER_PAGE_PREFACE_LBL", "Introduzca los centros de venta que desea crear en Ágora.");
            public static readonly LocalizableString SALE_CENTER_PAGE_INFO1_LBL = L("SALE_CENTER_PAGE_INFO1_LBL", "Los centros de venta son las zonas de su local en las que se pueden generar tickets. En cada centro de venta puede definir el número de ubicaciones o mesas que desee. Además, Ágora le permitirá establecer los precios de los artículos de forma independiente para cada centro de venta.");
            /// <summary>
            /// This is the second paragraph of the sale-center explanation. It is shown after
            /// SALE_CENTER_PAGE_INFO1_LBL.
            /// </summary>
            public static readonly LocalizableString SALE_CENTER_PAGE_INFO2_LBL = L("SALE_CENTER_PAGE_INFO2_LBL", "En algunos casos como en la barra, es probable que las ubicaciones del centro de venta no se correspondan con ubicaciones fijas reales. En estos casos, el número de ubicaciones le permitirá controlar cuantos tickets pueden mantener abiertos a la vez en ese centro de venta.");
            /// <summary>
            /// This label ends with a full stop, not a colon.
            /// </summary>
            public static readonly LocalizableString SALE_CENTER_PAGE_SALE_CENTER_LBL = L("SALE_CENTER_PAGE_SALE_CENTER_LBL", "Centro de Venta.");
            /// <summary>
            /// The slash offers two words for the same thing.
            /// </summary>
            public static readonly LocalizableString SALE_CENTER_PAGE_LOCATIONS_LBL = L("SALE_CENTER_PAGE_LOCATIONS_LBL", "Ubicaciones/Mesas:");
            /// <summary>
            /// The caption says the database is being created. SAVE_CHANGES_PAGE_INFO_LBL adds that
            /// this may take a few minutes.
            /// </summary>
            public static readonly LocalizableString SAVE_CHANGES_PAGE_CAPTION_LBL = L("SAVE_CHANGES_PAGE_CAPTION_LBL", "Creando base de datos");
            public static readonly LocalizableString SAVE_CHANGES_PAGE_PREFACE_LBL = L("SAVE_CHANGES_PAGE_PREFACE_LBL", "Actualizando base de datos con la información recogida.");
            public static readonly LocalizableString SAVE_CHANGES_PAGE_INFO_LBL = L("SAVE_CHANGES_PAGE_INFO_LBL", "A continuación, se creará una nueva base de datos para Ágora con la información que ha introducido en este asistente. Esta operación puede tardar unos minutos, por favor, espere.");
            public static readonly LocalizableString SELECT_SKIN_PAGE_CAPTION_LBL = L("SELECT_SKIN_PAGE_CAPTION_LBL", "Configurar aspecto gráfico");
            public static readonly LocalizableString SELECT_SKIN_PAGE_PREFACE_LBL = L("SELECT_SKIN_PAGE_PREFACE_LBL", "Seleccione el aspecto gráfico que prefiera");
            public static readonly LocalizableString SELECT_SKIN_PAGE_INFO_LBL = L("SELECT_SKIN_PAGE_INFO_LBL", "Los temas de pantalla permiten ajustar el aspecto de Ágora a sus gustos personales o a la decoración de su local.");
            public static readonly LocalizableString SELECT_SKIN_PAGE_SELECT_SKIN_LBL = L("SELECT_SKIN_PAGE_SELECT_SKIN_LBL", "Tema seleccionado:");
            public static readonly LocalizableString PRICE_LIST_PAGE_CAPTION_LBL = L("PRICE_LIST_PAGE_CAPTION_LBL", "Crear tarifas");
            public static readonly LocalizableString PRICE_LIST_PAGE_PREFACE_LBL = L("PRICE_LIST_PAGE_PREFACE_LBL", "Introduzca las tarifas adicionales que desea crear en Ágora");
            /// <summary>
            /// Weekend, holiday and happy-hour rates are given as examples, and "etc." closes the
            /// list.
            /// </summary>
            public static readonly LocalizableString PRICE_LIST_PAGE_INFO_LBL = L("PRICE_LIST_PAGE_INFO_LBL", "Ágora le permitirá establecer un precio diferente por cada centro de venta que exista. Además, puede crear nuevas tarifas para aplicar durante el fin de semana, fiestas, hora feliz, etc.");
            public static readonly LocalizableString PRICE_LIST_PAGE_PRICE_LIST_LBL = L("PRICE_LIST_PAGE_PRICE_LIST_LBL", "Tarifa:");
            /// <summary>
            /// The key ends in _BTN, but the text reads like a heading over the list of extra
            /// rates.
            /// </summary>
            public static readonly LocalizableString PRICE_LIST_PAGE_CREATE_SPECIAL_PRICE_LIST_BTN = L("PRICE_LIST_PAGE_CREATE_SPECIAL_PRICE_LIST_BTN", "Utilizar las siguientes tarifas");
            public static readonly LocalizableString START_PAGE_CAPTION_LBL = L("START_PAGE_CAPTION_LBL", "Bienvenido al Asistente de Configuración de Ágora");
            /// <summary>
            /// This text names the "Siguiente" and "Cancelar" buttons. WIZARD_NEXT_BTN is
            /// "Siguiente &gt;", where the arrow is decoration.
            /// </summary>
            public static readonly LocalizableString START_PAGE_PREFACE_LBL = L("START_PAGE_PREFACE_LBL", "El asistente de Configuración de Ágora le permitirá configurar de una manera rápida los usuarios, productos, centros de venta, etcétera, que modelan su negocio. Pulse Siguiente para continuar o Cancelar para salir del Asistente de Configuración.");
            /// <summary>
            /// The language prompt ends in a colon.
            /// </summary>
            public static readonly LocalizableString START_PAGE_LANGUAGE_LBL = L("START_PAGE_LANGUAGE_LBL", "Por favor seleccione un idioma:");
            public static readonly LocalizableString ACTIVATE_STOCK_PAGE_CAPTION_LBL = L("ACTIVATE_STOCK_PAGE_CAPTION_LBL", "Activar control de stock");
            public static readonly LocalizableString ACTIVATE_STOCK_PAGE_PREFACE_LBL = L("ACTIVATE_STOCK_PAGE_PREFACE_LBL", "Seleccione si va a realizar control de compras y stock.");
            public static readonly LocalizableString ACTIVATE_STOCK_PAGE_INFO_LBL = L("ACTIVATE_STOCK_PAGE_INFO_LBL", "Utilizando Ágora puede controlar el stock disponible de cada producto y las compras realizadas. Si decide activar esta opción, deberá introducir en Ágora información de cada compra realizada y realizar inventarios regularmente para asegurar un correcto funcionamiento.");
            /// <summary>
            /// This ends with a full stop, like ACTIVATE_EMAILING_PAGE_ENABLE_MODULE_CHK.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_STOCK_PAGE_ENABLE_MODULE_CHK = L("ACTIVATE_STOCK_PAGE_ENABLE_MODULE_CHK", "Activar control de compras y stock.");
            public static readonly LocalizableString SUMMARY_PAGE_CAPTION_LBL = L("SUMMARY_PAGE_CAPTION_LBL", "Resumen");
            public static readonly LocalizableString SUMMARY_PAGE_PREFACE_LBL = L("SUMMARY_PAGE_PREFACE_LBL", "Compruebe que los datos que ha introducido son correctos antes de continuar");
            /// <summary>
            /// This is the summary-page warning. It restates the data loss described in
            /// CONFIRM_WIZARD_WARNING_LBL.
            /// </summary>
            public static readonly LocalizableString SUMMARY_PAGE_WARNING_INFO_LBL = L("SUMMARY_PAGE_WARNING_INFO_LBL", "Recuerde que al continuar se perderán TODOS los datos que existieran previamente en Ágora y se sustituirán por la información recogida en este asistente.");
            /// <summary>
            /// This text covers importing an existing database.
            /// SUMMARY_PAGE_A_NEW_DATABASE_WILL_BE_GENERATED_LBL covers the sample-data case.
            /// </summary>
            public static readonly LocalizableString SUMMARY_PAGE_IMPORT_THE_FOLLOWING_DATABASE_LBL = L("SUMMARY_PAGE_IMPORT_THE_FOLLOWING_DATABASE_LBL", "Se importará la siguiente base de datos de Ágora Mini:");
            public static readonly LocalizableString SUMMARY_PAGE_A_NEW_DATABASE_WILL_BE_GENERATED_LBL = L("SUMMARY_PAGE_A_NEW_DATABASE_WILL_BE_GENERATED_LBL", "Se generará una base de datos de ejemplo que incluirá:");
            /// <summary>
            /// Each list item starts with two spaces and "- " so it sits indented under
            /// SUMMARY_PAGE_A_NEW_DATABASE_WILL_BE_GENERATED_LBL.
            /// </summary>
            public static readonly LocalizableString SUMMARY_PAGE_USERS_LBL = L("SUMMARY_PAGE_USERS_LBL", "  - Usuarios");
            /// <summary>
            /// This uses the same two-space and "- " indent as SUMMARY_PAGE_USERS_LBL. Keep the
            /// spaces in translation.
            /// </summary>
            public static readonly LocalizableString SUMMARY_PAGE_SALE_CENTERS_LBL = L("SUMMARY_PAGE_SALE_CENTERS_LBL", "  - Centros de Venta");
            public static readonly LocalizableString SUMMARY_PAGE_FAMILIES_LBL = L("SUMMARY_PAGE_FAMILIES_LBL", "  - Familias");
            public static readonly LocalizableString SUMMARY_PAGE_CATEGORIES_LBL = L("SUMMARY_PAGE_CATEGORIES_LBL", "  - Categorías");
            public static readonly LocalizableString SUMMARY_PAGE_PRODUCTS_LBL = L("SUMMARY_PAGE_PRODUCTS_LBL", "  - Productos");
            public static readonly LocalizableString SUMMARY_PAGE_PRICES_LBL = L("SUMMARY_PAGE_PRICES_LBL", "  - Precios");
            /// <summary>
            /// The header ends in a colon and has no line break. The lines built from
            /// SUMMARY_PAGE_SALE_CENTER_INFO_LBL supply their own tabs and breaks.
            /// </summary>
            public static readonly LocalizableString SUMMARY_PAGE_SALE_CENTERS_LIST_HEADER_LBL = L("SUMMARY_PAGE_SALE_CENTERS_LIST_HEADER_LBL", "Centros de Venta:");
            /// <summary>
            /// This is one line per sale center. A leading \t indents it under
            /// SUMMARY_PAGE_SALE_CENTERS_LIST_HEADER_LBL, and the trailing \r\n ends the line, so
            /// repeated entries can be concatenated. {0} is the name and {1} the number of
            /// locations. For example, ("Terraza", 12) gives "\tTerraza, con 12
            /// ubicaciones/mesas\r\n".
            /// </summary>
            public static readonly LocalizableString SUMMARY_PAGE_SALE_CENTER_INFO_LBL = L("SUMMARY_PAGE_SALE_CENTER_INFO_LBL", "\t{0}, con {1} ubicaciones/mesas\r\n");
            public static readonly LocalizableString SUMMARY_PAGE_FAMILIES_LIST_HEADER_LBL = L("SUMMARY_PAGE_FAMILIES_LIST_HEADER_LBL", "Familias:");
            public static readonly LocalizableString SUMMARY_PAGE_PRINTER_LBL = L("SUMMARY_PAGE_PRINTER_LBL", "Impresora:");
            /// <summary>
            /// The text ends in a colon, and the file path that follows is not part of it.
            /// </summary>
            public static readonly LocalizableString SUMMARY_PAGE_GENERATE_IMPORT_FILE_LBL = L("SUMMARY_PAGE_GENERATE_IMPORT_FILE_LBL", "Generar archivo de importación de precios en:");
            public static readonly LocalizableString SUMMARY_PAGE_SPECIAL_ADDITIONAL_PRICE_LISTS_HEADER_LBL = L("SUMMARY_PAGE_SPECIAL_ADDITIONAL_PRICE_LISTS_HEADER_LBL", "Tarifas Adicionales:");
            public static readonly LocalizableString SUMMARY_PAGE_USERS_LIST_HEADER_LBL = L("SUMMARY_PAGE_USERS_LIST_HEADER_LBL", "Usuarios:");
            public static readonly LocalizableString SUMMARY_PAGE_EMPTY_USER_LIST_LBL = L("SUMMARY_PAGE_EMPTY_USER_LIST_LBL", "<Ninguno>");
            /// <summary>
            /// SUMMARY_PAGE_CIF_AND_COMPANY_PHONE_LBL supplies the tab-indented detail line for
            /// this company entry.
            /// </summary>
            public static readonly LocalizableString SUMMARY_PAGE_COMPANY_LBL = L("SUMMARY_PAGE_COMPANY_LBL", "Empresa:");
            /// <summary>
            /// This takes two values, {0} the tax id and {1} the phone number, separated by a tab.
            /// It ends with \r\n like the other summary lines.
            /// </summary>
            public static readonly LocalizableString SUMMARY_PAGE_CIF_AND_COMPANY_PHONE_LBL = L("SUMMARY_PAGE_CIF_AND_COMPANY_PHONE_LBL", "\tCIF: {0}\tTeléfono: {1}\r\n");
            /// <summary>
            /// The three enable lines have no tab and no trailing \r\n, unlike the detail lines
            /// that take placeholders.
            /// </summary>
            public static readonly LocalizableString SUMMARY_PAGE_ENABLE_STOCK_MODULE_LBL = L("SUMMARY_PAGE_ENABLE_STOCK_MODULE_LBL", "Habilitar Módulo de Compras y Stock");
            public static readonly LocalizableString SUMMARY_PAGE_ENABLE_EMAILING_LBL = L("SUMMARY_PAGE_ENABLE_EMAILING_LBL", "Habilitar Módulo de Emailing");
            public static readonly LocalizableString SUMMARY_PAGE_ENABLE_MY_AGORA_MODULE_LBL = L("SUMMARY_PAGE_ENABLE_MY_AGORA_MODULE_LBL", "Habilitar Enlace con My Ágora");
            /// <summary>
            /// {0} is the sender address. It uses the same tab and line-break wrapping as the other
            /// summary detail lines.
            /// </summary>
            public static readonly LocalizableString SUMMARY_PAGE_EMAIL_FOR_EMAILING_LBL = L("SUMMARY_PAGE_EMAIL_FOR_EMAILING_LBL", "\tEnviar desde: {0}\r\n");
            /// <summary>
            /// {0} is the user name. It has the same tab and \r\n wrapping as the other summary
            /// detail lines.
            /// </summary>
            public static readonly LocalizableString SUMMARY_PAGE_USER_LBL = L("SUMMARY_PAGE_USER_LBL", "\tUsuario: {0}\r\n");
            public static readonly LocalizableString SUMMARY_PAGE_NOTHING = L("SUMMARY_PAGE_NOTHING", "<Ninguna>");
            public static readonly LocalizableString USER_PAGE_CAPTION_LBL = L("USER_PAGE_CAPTION_LBL", "Crear usuarios");
            public static readonly LocalizableString USER_PAGE_PREFACE_LBL = L("USER_PAGE_PREFACE_LBL", "Introduzca los usuarios que desea crear en Ágora.");
            /// <summary>
            /// The default user name and password are written literally inside the text. A change
            /// to that default means editing this entry and USER_PAGE_INFO1_LITE_LBL.
            /// </summary>
            public static readonly LocalizableString USER_PAGE_INFO1_LBL = L("USER_PAGE_INFO1_LBL", "Al instalar Ágora se crea automáticamente un usuario con nombre 'admin' y clave '123'. Puede crear más usuarios introduciendo su nombre.");
            /// <summary>
            /// This is the shorter variant of USER_PAGE_INFO1_LBL, without the sentence about
            /// creating more users.
            /// </summary>
            public static readonly LocalizableString USER_PAGE_INFO1_LITE_LBL = L("USER_PAGE_INFO1_LITE_LBL", "Al instalar Ágora se crea automáticamente un usuario con nombre 'admin' y clave '123'.");
            /// <summary>
            /// This says the users created here have no password, in line with the default user
            /// described in USER_PAGE_INFO1_LBL.
            /// </summary>
            public static readonly LocalizableString USER_PAGE_INFO2_LBL = L("USER_PAGE_INFO2_LBL", "Estos usuarios serán creados sin clave de acceso. Si desea establecer una clave de acceso para los usuarios, puede hacerlo de la Administración de Ágora.");
            public static readonly LocalizableString USER_PAGE_USER_LBL = L("USER_PAGE_USER_LBL", "Usuario:");
            /// <summary>
            /// "Terminar" is the button named by END_PAGE_PREFACE_INTERRUPTED_LBL and
            /// END_PAGE_PREFACE_COMPLETED_LBL.
            /// </summary>
            public static readonly LocalizableString WIZARD_FINISH_BTN = L("WIZARD_FINISH_BTN", "Terminar");
            /// <summary>
            /// The "&gt;" and "&lt;" in the next and back captions are literal characters.
            /// </summary>
            public static readonly LocalizableString WIZARD_NEXT_BTN = L("WIZARD_NEXT_BTN", "Siguiente >");
            public static readonly LocalizableString WIZARD = L("WIZARD", "Configuración Inicial de Ágora");
            public static readonly LocalizableString WIZARD_BACK_BTN = L("WIZARD_BACK_BTN", "< Atrás");
            /// <summary>
            /// The end page has an interrupted caption and a completed caption, each with a
            /// matching preface. Only one pair applies per run.
            /// </summary>
            public static readonly LocalizableString END_PAGE_CAPTION_INTERRUPTED_LBL = L("END_PAGE_CAPTION_INTERRUPTED_LBL", "El Asistente de Configuración de Ágora ha sido interrumpido");
            public static readonly LocalizableString END_PAGE_CAPTION_COMPLETED_LBL = L("END_PAGE_CAPTION_COMPLETED_LBL", "Asistente de Configuración de Ágora completado");
            /// <summary>
            /// The interrupted preface ends by naming the Terminar button, as the completed preface
            /// does.
            /// </summary>
            public static readonly LocalizableString END_PAGE_PREFACE_INTERRUPTED_LBL = L("END_PAGE_PREFACE_INTERRUPTED_LBL", "Se ha interrumpido la configuración de Ágora. Su sistema no ha sido modificado. Si desea volver a configurarlo más adelante, por favor ejecute de nuevo el asistente. Pulse el botón Terminar para salir del asistente.");
            public static readonly LocalizableString END_PAGE_PREFACE_COMPLETED_LBL = L("END_PAGE_PREFACE_COMPLETED_LBL", "Pulse el botón Terminar para salir del Asistente de Configuración.");
            public static readonly LocalizableString COMPANY_PAGE_CAPTION_LBL = L("COMPANY_PAGE_CAPTION_LBL", "Configurar empresa");
            public static readonly LocalizableString COMPANY_PAGE_PREFACE_LBL = L("COMPANY_PAGE_PREFACE_LBL", "Introduzca los datos de su empresa.");
            /// <summary>
            /// The text says the company data appears on printed tickets and invoices.
            /// </summary>
            public static readonly LocalizableString COMPANY_PAGE_LBL = L("COMPANY_PAGE_LBL", "Introduzca los datos legales y la información de contacto de su empresa. Esta información se mostrará en los tickets y facturas que imprima.");
            public static readonly LocalizableString COMPANY_PAGE_FISCAL_NAME_LBL = L("COMPANY_PAGE_FISCAL_NAME_LBL", "Nombre Fiscal:");
            /// <summary>
            /// The wizard uses "CIF:", while CONFIRM_OWNER_CIF_LBL uses "Nº Doc.:".
            /// </summary>
            public static readonly LocalizableString COMPANY_PAGE_CIF_LBL = L("COMPANY_PAGE_CIF_LBL", "CIF:");
            /// <summary>
            /// This label is abbreviated as "Correo Elect.:", while other forms spell out "Correo
            /// electrónico:".
            /// </summary>
            public static readonly LocalizableString COMPANY_PAGE_EMAIL_LBL = L("COMPANY_PAGE_EMAIL_LBL", "Correo Elect.:");
            public static readonly LocalizableString COMPANY_PAGE_BUSINESS_NAME_LBL = L("COMPANY_PAGE_BUSINESS_NAME_LBL", "Nombre Comercial:");
            public static readonly LocalizableString COMPANY_PAGE_PHONE_LBL = L("COMPANY_PAGE_PHONE_LBL", "Teléfono:");
            public static readonly LocalizableString COMPANY_PAGE_WEB_LBL = L("COMPANY_PAGE_WEB_LBL", "Página Web:");
            public static readonly LocalizableString COMPANY_PAGE_ADDRESS_LBL = L("COMPANY_PAGE_ADDRESS_LBL", "Dirección:");
            public static readonly LocalizableString COMPANY_PAGE_REGION_LBL = L("COMPANY_PAGE_REGION_LBL", "Provincia:");
            public static readonly LocalizableString COMPANY_PAGE_ZIPCODE_LBL = L("COMPANY_PAGE_ZIPCODE_LBL", "Código Postal:");
            public static readonly LocalizableString COMPANY_PAGE_CITY_LBL = L("COMPANY_PAGE_CITY_LBL", "Población:");
            public static readonly LocalizableString FAMILY_PAGE_CAPTION_LBL = L("FAMILY_PAGE_CAPTION_LBL", "Seleccionar familias");
            public static readonly LocalizableString FAMILY_PAGE_PREFACE_LBL = L("FAMILY_PAGE_PREFACE_LBL", "Seleccione las familias que desea usar con Ágora");
            public static readonly LocalizableString FAMILY_PAGE_INFO_LBL = L("FAMILY_PAGE_INFO_LBL", "Puede añadir a Ágora algunos productos ya configurados seleccionando las familias que desee de la lista inferior. Posteriormente tendrá la opción de establecer los precios de venta para todos los productos que añada.");
            /// <summary>
            /// The text ends in a colon, and the family name shown after it is not part of the
            /// string.
            /// </summary>
            public static readonly LocalizableString FAMILY_PAGE_CONTENT_OF_LBL = L("FAMILY_PAGE_CONTENT_OF_LBL", "Contenido de:");
            public static readonly LocalizableString ACTIVATE_SALE_FORMATS_PAGE_CAPTION_LBL = L("ACTIVATE_SALE_FORMATS_PAGE_CAPTION_LBL", "Activar formatos de venta");
            public static readonly LocalizableString ACTIVATE_SALE_FORMATS_PAGE_PREFACE_LBL = L("ACTIVATE_SALE_FORMATS_PAGE_PREFACE_LBL", "Indique si desea actviar el módulo de venta por formatos");
            /// <summary>
            /// Two example lists are given in parentheses. Keep them as examples in translation.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_SALE_FORMATS_PAGE_INFO_LBL = L("ACTIVATE_SALE_FORMATS_PAGE_INFO_LBL", "Los formatos de venta le permiten asignar distintas maneras de vender un mismo producto. Por ejemplo, podrá indicar los distintos tamaños en que se sirve un refresco (Pequeño, Mediano, Grande) o proporciones de un plato (Ración, Media Ración, Tapa).");
            public static readonly LocalizableString ACTIVATE_SALE_FORMATS_PAGE_ENABLE_MODULE_CHK = L("ACTIVATE_SALE_FORMATS_PAGE_ENABLE_MODULE_CHK", "Activar venta por formatos");
            public static readonly LocalizableString ACTIVATE_SALE_FORMATS_PAGE_EXTRA_LICENSE_LBL = L("ACTIVATE_SALE_FORMATS_PAGE_EXTRA_LICENSE_LBL", "Para el uso de esta opción es necesario activar o tener activadas las licencias correspondientes.");
            /// <summary>
            /// The confirm-owner window repeats the licence form's owner labels and adds
            /// CONFIRM_OWNER_BUSINESS_TYPE_LBL.
            /// </summary>
            public static readonly LocalizableString CONFIRM_OWNER = L("CONFIRM_OWNER", "Confirmar Datos de Activación");
            public static readonly LocalizableString CONFIRM_OWNER_FISCAL_NAME_LBL = L("CONFIRM_OWNER_FISCAL_NAME_LBL", "Nombre Fiscal:");
            public static readonly LocalizableString CONFIRM_OWNER_COMERCIAL_NAME_LBL = L("CONFIRM_OWNER_COMERCIAL_NAME_LBL", "Nombre Comercial:");
            /// <summary>
            /// This label reads "Nº Doc.:", although its key says CIF.
            /// </summary>
            public static readonly LocalizableString CONFIRM_OWNER_CIF_LBL = L("CONFIRM_OWNER_CIF_LBL", "Nº Doc.:");
            public static readonly LocalizableString CONFIRM_OWNER_ADDRESS_LBL = L("CONFIRM_OWNER_ADDRESS_LBL", "Dirección:");
            public static readonly LocalizableString CONFIRM_OWNER_CITY_LBL = L("CONFIRM_OWNER_CITY_LBL", "Población:");
            public static readonly LocalizableString CONFIRM_OWNER_REGION_LBL = L("CONFIRM_OWNER_REGION_LBL", "Provincia:");
            public static readonly LocalizableString CONFIRM_OWNER_ZIP_CODE = L("CONFIRM_OWNER_ZIP_CODE", "Código Postal:");
            public static readonly LocalizableString CONFIRM_OWNER_PHONE_LBL = L("CONFIRM_OWNER_PHONE_LBL", "Teléfono:");
            public static readonly LocalizableString CONFIRM_OWNER_CONTACT_LBL = L("CONFIRM_OWNER_CONTACT_LBL", "Contacto:");
            public static readonly LocalizableString CONFIRM_OWNER_EMAIL_LBL = L("CONFIRM_OWNER_EMAIL_LBL", "Email establecimiento:");
            public static readonly LocalizableString CONFIRM_OWNER_WEB_LBL = L("CONFIRM_OWNER_WEB_LBL", "Página Web:");
            public static readonly LocalizableString CONFIRM_OWNER_BUSINESS_TYPE_LBL = L("CONFIRM_OWNER_BUSINESS_TYPE_LBL", "Tipo Negocio:");
            public static readonly LocalizableString CONFIRM_OWNER_CAPTION_LBL = L("CONFIRM_OWNER_CAPTION_LBL", "Datos de Activación:");
            /// <summary>
            /// The text ends in a colon. CONFIRM_OWNER_INFO_LBL holds the warning text itself.
            /// </summary>
            public static readonly LocalizableString CONFIRM_OWNER_WARNING_LBL = L("CONFIRM_OWNER_WARNING_LBL", "Atención:");
            /// <summary>
            /// \r\n\r\n separates the warning from the instruction to check the data.
            /// </summary>
            public static readonly LocalizableString CONFIRM_OWNER_INFO_LBL = L("CONFIRM_OWNER_INFO_LBL", "Esta información NO PODRÁ SER MODIFICADA posteriormente.\r\n\r\nCompruebe que la información introducida es correcta.");
            public static readonly LocalizableString CONFIRM_OWNER_CONFIRM_BTN = L("CONFIRM_OWNER_CONFIRM_BTN", "Continuar con la activación");
            public static readonly LocalizableString CONFIRM_OWNER_MY_AGORA_HELP_LBL = L("CONFIRM_OWNER_MY_AGORA_HELP_LBL", "El nombre comercial se usará como identificador de local en My Ágora.\r\nAsegúrese de introducir un nombre comercial distinto para cada uno de sus locales.");
            /// <summary>
            /// The title and the group heading have the same text as RESTORE_BACKUP.
            /// </summary>
            public static readonly LocalizableString RESTORE_HUBCLIENT_BACKUP = L("RESTORE_HUBCLIENT_BACKUP", "Recuperar Copia de Seguridad");
            public static readonly LocalizableString RESTORE_HUBCLIENT_BACKUP_GRP = L("RESTORE_HUBCLIENT_BACKUP_GRP", "Recuperar Copia de Seguridad");
            /// <summary>
            /// The paragraphs are separated by blank lines. "[Recuperar Copia de Seguridad]"
            /// matches RESTORE_HUBCLIENT_BACKUP_RESTORE_BTN, and the code it asks for is entered
            /// next to RESTORE_HUBCLIENT_BACKUP_NUMBER_LBL.
            /// </summary>
            public static readonly LocalizableString RESTORE_HUBCLIENT_BACKUP_INFO_LBL = L("RESTORE_HUBCLIENT_BACKUP_INFO_LBL", "Recuperar una copia de seguridad en un cliente de centralización puede provocar pérdida y/o duplicidad de facturas.\r\n\r\nEs recomendable volver a conectar el local con la central para descargar datos maestros en lugar de recuperar una copia de seguridad.\r\n\r\nSi aun así desea recuperar la copia de seguridad, introduzca el código de recuperación y pulse [Recuperar Copia de Seguridad].");
            /// <summary>
            /// This is the label for the recovery code asked for at the end of
            /// RESTORE_HUBCLIENT_BACKUP_INFO_LBL. The code itself is not part of any text.
            /// </summary>
            public static readonly LocalizableString RESTORE_HUBCLIENT_BACKUP_NUMBER_LBL = L("RESTORE_HUBCLIENT_BACKUP_NUMBER_LBL", "Código de Recuperación:");
            public static readonly LocalizableString RESTORE_HUBCLIENT_BACKUP_RESTORE_BTN = L("RESTORE_HUBCLIENT_BACKUP_RESTORE_BTN", "Recuperar Copia de Seguridad");
            /// <summary>
            /// From here to the end, each key is written as nameof(field) instead of a string
            /// literal. The compiler then produces the field's own name as the key, so renaming the
            /// field renames the key too. The literal-key entries above depend on the two being
            /// kept equal by hand.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_APPOINTMENT_CHK = L(nameof(ACTIVATE_MODULES_APPOINTMENT_CHK), "Activar Módulo de Citas");
            /// <summary>
            /// This has the same meaning as ACTIVATE_EMAILING_PAGE_CONFIGURE_INFO_LBL, worded with
            /// "correo electrónico" and "mensajes".
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_EMAILING_INFO_LBL = L(nameof(ACTIVATE_MODULES_EMAILING_INFO_LBL), "Configure la cuenta de correo electrónico desde la que se enviarán los mensajes.");
            public static readonly LocalizableString ACTIVATE_MODULES_EMAIL_LBL = L(nameof(ACTIVATE_MODULES_EMAIL_LBL), "Correo electrónico:");
            public static readonly LocalizableString ACTIVATE_MODULES_ENABLE_SSL_CHK = L(nameof(ACTIVATE_MODULES_ENABLE_SSL_CHK), "Usar SSL");
            /// <summary>
            /// This block has a checkbox, merchant and site id labels, and an acceptance sentence
            /// with a link for one payment service's conditions.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_ENABLE_ZAPPER_MODULE_CHK = L(nameof(ACTIVATE_MODULES_ENABLE_ZAPPER_MODULE_CHK), "Activar Módulo de Zapper");
            public static readonly LocalizableString ACTIVATE_MODULES_MERCHANT_ID_LBL = L(nameof(ACTIVATE_MODULES_MERCHANT_ID_LBL), "Id. de comercio:");
            /// <summary>
            /// The text says "Mi Cuenta", while ACTIVATE_MY_AGORA_PAGE_ENABLE_MODULE_CHK names the
            /// account service.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_MY_AGORA_CHK = L(nameof(ACTIVATE_MODULES_MY_AGORA_CHK), "Activar Mi Cuenta");
            public static readonly LocalizableString ACTIVATE_MODULES_MY_AGORA_INFO_LBL = L(nameof(ACTIVATE_MODULES_MY_AGORA_INFO_LBL), "Introduzca los datos de su cuenta.");
            /// <summary>
            /// The conditions texts come in pairs: the _LBL entry is the acceptance sentence, and
            /// the _LNK entry is the link text.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_MY_AGORA_SERVICE_CONDITIONS_LBL = L(nameof(ACTIVATE_MODULES_MY_AGORA_SERVICE_CONDITIONS_LBL), "Acepto las condiciones del servicio");
            public static readonly LocalizableString ACTIVATE_MODULES_MY_AGORA_SERVICE_CONDITIONS_LNK = L(nameof(ACTIVATE_MODULES_MY_AGORA_SERVICE_CONDITIONS_LNK), "Condiciones del servicio");
            /// <summary>
            /// The PASSWORD, PORT and USER labels in this block carry no screen name in their keys.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_PASSWORD_LBL = L(nameof(ACTIVATE_MODULES_PASSWORD_LBL), "Contraseña:");
            public static readonly LocalizableString ACTIVATE_MODULES_PORT_LBL = L(nameof(ACTIVATE_MODULES_PORT_LBL), "Puerto:");
            public static readonly LocalizableString ACTIVATE_MODULES_SITE_ID_LBL = L(nameof(ACTIVATE_MODULES_SITE_ID_LBL), "Id. de sitio:");
            /// <summary>
            /// This has the same text as ACTIVATE_MODULES_SIZE_AND_COLORS_CHK. Its nameof key is
            /// this field's name, which lacks the final S.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_SIZE_AND_COLOR_CHK = L(nameof(ACTIVATE_MODULES_SIZE_AND_COLOR_CHK), "Activar Módulo de Tallas y Colores");
            public static readonly LocalizableString ACTIVATE_MODULES_SMTP_SERVER_LBL = L(nameof(ACTIVATE_MODULES_SMTP_SERVER_LBL), "Servidor SMTP:");
            /// <summary>
            /// This is the test button for the mail settings. Its text is longer than "Probar
            /// Configuración" on the wizard page.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_TEST_EMALING_BTN = L(nameof(ACTIVATE_MODULES_TEST_EMALING_BTN), "Probar correo electrónico");
            public static readonly LocalizableString ACTIVATE_MODULES_USER_LBL = L(nameof(ACTIVATE_MODULES_USER_LBL), "Usuario:");
            public static readonly LocalizableString ACTIVATE_MODULES_ZAPPER_CONDITIONS_LNK = L(nameof(ACTIVATE_MODULES_ZAPPER_CONDITIONS_LNK), "Condiciones de Zapper");
            /// <summary>
            /// This is the last entry. An entry written in the nameof form, as here, keeps its key
            /// tied to its field name by the compiler.
            /// </summary>
            public static readonly LocalizableString ACTIVATE_MODULES_ZAPPER_SERVICE_CONDITIONS_LBL = L(nameof(ACTIVATE_MODULES_ZAPPER_SERVICE_CONDITIONS_LBL), "Acepto las condiciones del servicio de Zapper");
        }
    }
}
