namespace CALVILIO.Stack.Persistence
{
    public enum UnitOfWorkNestingOptions
    {
        /// <summary>
        /// Joins the unit of work already started on this thread, or starts one when there is none.
        /// </summary>
        ReturnExistingOrCreateUnitOfWork,

        /// <summary>
        /// Always starts a unit of work with its own session. While it lives it is the current one;
        /// when it ends, the unit of work it was nested in becomes current again.
        /// </summary>
        CreateNewOrNestUnitOfWork
    }
}
