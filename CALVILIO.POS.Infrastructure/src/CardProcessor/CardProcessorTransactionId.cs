/*
 * Builds random identifiers of a requested length from uppercase letters and digits, choosing each
 * character by an index drawn from one shared cryptographic generator.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor;

using global::System;
using global::System.Linq;
using global::System.Security.Cryptography;

using CALVILIO.POS.Common.Extensions;

public static class CardProcessorTransactionId
{
    private static readonly RandomNumberGenerator RANDOM = RandomNumberGenerator.Create();

    public static string Create(int length)
    {
        const string charList = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

        // A length of zero gives an empty string, and a negative length makes Enumerable.Repeat
        // throw.
        return new string(Enumerable
            .Repeat(0, length)
            .Select(_ => RANDOM.Next(0, charList.Length))
            .Select(x => charList[x])
            .ToArray());
    }
}
