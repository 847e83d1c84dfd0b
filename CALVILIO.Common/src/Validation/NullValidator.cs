/*
 * Validator that accepts anything: each call returns a new, empty, valid Notification.
 */
namespace CALVILIO.Common.Validation
{
    public class NullValidator<T> : IValidator<T>
    {
        public Notification Validate(T entity)
        {
            return new Notification();
        }
    }
}
