/*
 * Holds the message texts the library shows, behind the static Loc.MSG. A static constructor
 * installs the Spanish DefaultMessages before the first access, and callers can assign another
 * ICommonMessages at any time; every later read of Loc.MSG, such as the errors ProcessManager
 * builds, then uses the new texts.
 */
namespace CALVILIO.Common
{
    public static class Loc
    {
        /// <summary>
        /// Setter is public and unsynchronised, so replacing it affects every reader from then on.
        /// </summary>
        public static ICommonMessages MSG { get; set; }

        static Loc()
        {
            MSG = new DefaultMessages();
        }

        /// <summary>
        /// The default ICommonMessages: each property returns a fixed Spanish literal.
        /// </summary>
        public class DefaultMessages : ICommonMessages
        {
            /// <summary>
            /// Texts holding {0} are format strings: string.Format(Err_CannotStartProcess,
            /// "tool.exe") puts the file name in place of {0}.
            /// </summary>
            public string Err_CannotStartProcess { get { return "No se ha podido iniciar el proceso {0}"; } }
            public string Err_ProcessTimeout { get { return "El proceso {0} no ha finalizado en el plazo esperado."; } }
            public string Err_InvalidFormat { get { return "El formato no es válido."; } }
            /// <summary>
            /// {0} takes the column name.
            /// </summary>
            public string Err_InvalidColumnValue { get { return "El valor de {0} no es válido."; } }
            public string Err_InvalidValue { get { return "El valor no es válido."; } }

            public string UI_RemoveFilter { get { return "Eliminar"; } }
            public string Err_MustSelectTheFilterColumn { get { return "Debe seleccionar una columna"; } }
            public string Err_MustSelectTheFilterCondition { get { return "Debe seleccionar una condición"; } }
            public string UI_Yes { get { return "Sí"; } }
            public string UI_No { get { return "No"; } }
            public string UI_FilterContains { get { return "contiene"; } }
            public string UI_FilterIsEqualTo { get { return "es igual a"; } }
            public string UI_FilterIsGreaterThan { get { return "es mayor que"; } }
            public string UI_FilterIsLessThan { get { return "es menor que"; } }
            public string UI_FilterIsNotEqualTo { get { return "es diferente de"; } }
            public string UI_FilterIsNotNullOrEmpty { get { return "no es vacío"; } }
            public string UI_FilterIsNullOrEmpty { get { return "es vacío"; } }
            /// <summary>
            /// {0} takes the text that could not be converted.
            /// </summary>
            public string Err_CannotConvertTextToBooleanValue { get { return "No se puede convertir el texto '{0}' a un valor booleano"; } }
            /// <summary>
            /// Each of these two properties is a single comma-separated string of lowercase tokens,
            /// not a list; whoever reads it has to split it.
            /// </summary>
            public string UI_TrueRepresentations { get { return "1,sí,si,cierto,verdadero,verdad,t,c,activo,v,true,s"; } }
            public string UI_FalseRepresentations { get { return "0,no,falso,inactivo,f,false,n"; } }

            public string UI_FilterOptions { get { return "Opciones de Filtrado:"; } }
            public string UI_AddFilter { get { return "Añadir filtro"; } }
            public string UI_RemoveAllFilters { get { return "Eliminar todos"; } }
            public string UI_ApplyFilter { get { return "Aplicar filtro"; } }
            public string UI_ShowFilter { get { return "Mostrar filtro"; } }
            public string UI_HideFilter { get { return "Ocultar filtro"; } }
            public string UI_TextFilterDescription { get { return "Búsqueda por texto libre: "; } }
            /// <summary>
            /// Shown in place of an empty search text, since an empty string would be invisible.
            /// </summary>
            public string UI_TextFilterEmpty { get { return "<cadena vacía>"; } }
            public string UI_Error { get { return "Error"; } }
            public string UI_Warning { get { return "Atención"; } }
        }
    }
}
