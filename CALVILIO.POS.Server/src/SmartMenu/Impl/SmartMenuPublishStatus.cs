/*
 * Immutable state of a menu publish: whether one is running and the error text, created only
 * through the four factory methods. Empty and PublishSuccess give the same value, not publishing
 * with an empty error. A failed publish is told apart only by a non-empty Error.
 */
using System;

namespace CALVILIO.POS.Server.SmartMenu.Impl
{
    public class SmartMenuPublishStatus
    {
        private readonly bool isPublishing;
        private readonly string error;

        public bool IsPublishing => isPublishing;

        public string Error => error;

        private SmartMenuPublishStatus(bool isPublishing, string error)
        {
            this.isPublishing = isPublishing;
            this.error = error;
        }

        public static SmartMenuPublishStatus Empty()
        {
            return new SmartMenuPublishStatus(false, String.Empty);
        }

        public static SmartMenuPublishStatus StartPublish()
        {
            return new SmartMenuPublishStatus(true, String.Empty);
        }

        public static SmartMenuPublishStatus PublishSuccess()
        {
            return new SmartMenuPublishStatus(false, String.Empty);
        }

        public static SmartMenuPublishStatus PublishError(string error)
        {
            // The error text is stored as given, including null.
            return new SmartMenuPublishStatus(false, error);
        }
    }
}
