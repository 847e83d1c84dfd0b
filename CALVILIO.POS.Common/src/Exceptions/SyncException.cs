/*
 * Exception whose SyncErrorCode is fixed at construction. Both constructors require a code and a
 * message.
 */
using System;

namespace CALVILIO.POS.Common.Exceptions
{
    [Serializable]
    public class SyncException : Exception
    {
        /// <summary>
        /// The private setter is assigned only in the constructors.
        /// </summary>
        public SyncErrorCode ErrorCode { get; private set; }

        public SyncException(SyncErrorCode code, string message) : base(message)
        {
            ErrorCode = code;
        }

        public SyncException(SyncErrorCode code, string message, Exception inner) : base(message, inner)
        {
            ErrorCode = code;
        }
    }
}
