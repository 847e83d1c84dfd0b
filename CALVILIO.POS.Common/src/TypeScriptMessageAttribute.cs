namespace CALVILIO.POS.Common
{
    /// <summary>
    /// Marks a bus message or DTO that is exchanged with the TypeScript client, so that its type is
    /// written into the client's endpoint declarations. <see cref="IsBlocking"/> marks a request during
    /// which the client blocks its screen until the response arrives.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Property, Inherited = false)]
    public sealed class TypeScriptMessageAttribute : Attribute
    {
        public bool IsBlocking { get; set; }
    }
}
