namespace CALVILIO.POS.Common.Display
{
    /// <summary>
    /// Enumera las pantallas en las que puede mostrarse un botón de acción. Las operaciones elegidas en un botón de acción sólo podrán ejecutarse si la 
    /// pantalla actual está definida en su propiedad <see cref="IActionButtonDefinition.ViewsWhereVisible"/>
    /// </summary>
    public enum ActionButtonVisibility
    {
        /// <summary>
        /// Pantalla mínima para trabajar con la caja
        /// </summary>
        MainView = 1,
        /// <summary>
        /// Pantalla de selección de puntos de venta
        /// </summary>
        SelectLocationView = 2
    }
}
