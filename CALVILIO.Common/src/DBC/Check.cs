namespace CALVILIO.Common.DBC
{
    /// <summary>
    /// Design by contract checks: each throws its own kind of contract exception when the
    /// condition is false.
    /// </summary>
    public static class Check
    {
        public static void Require(bool assertion, string message = "Precondition failed.")
        {
            if (!assertion) throw new PreconditionException(message);
        }

        public static void Ensure(bool assertion, string message = "Postcondition failed.")
        {
            if (!assertion) throw new PostconditionException(message);
        }

        public static void Assert(bool assertion, string message = "Assertion failed.")
        {
            if (!assertion) throw new AssertionException(message);
        }
    }
}
