namespace CALVILIO.POS.Infrastructure.CardProcessor.ClearOne
{
    /// <summary>
    /// Control bytes that open and close a ClearOne frame, as FrameBuilder writes them.
    /// </summary>
    public static class Characters
    {
        public const byte STX = 0x02;

        public const byte ETX = 0x03;
    }
}
