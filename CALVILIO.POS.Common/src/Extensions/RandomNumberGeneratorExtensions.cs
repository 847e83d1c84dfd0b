/*
 * Draws an int in the range min to max from a cryptographic generator. min can be returned; max
 * cannot.
 */
using System;
using System.Security.Cryptography;

namespace CALVILIO.POS.Common.Extensions
{
    public static class RandomNumberGeneratorExtensions
    {
        public static int Next(this RandomNumberGenerator rng, int min, int max)
        {
            // Starting at uint.MaxValue forces at least one draw. Redrawing whenever MaxValue
            // comes up keeps the ratio below 1, so max itself is never produced.
            uint range = uint.MaxValue;
            while (range == uint.MaxValue)
            {
                byte[] bytes = new byte[4];
                rng.GetBytes(bytes);
                range = BitConverter.ToUInt32(bytes, 0);
            }

            // Scales the ratio into the range. For min 1, max 7 and ratio 0.5, this gives floor(1
            // + 6 × 0.5) = 4.
            return (int)Math.Floor(min + ((max - min) * (range / (double)uint.MaxValue)));
        }
    }
}
