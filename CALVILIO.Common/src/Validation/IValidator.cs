/*
 * Validator contract returning a Notification; contravariant T accepts validators of base types.
 */
namespace CALVILIO.Common.Validation
{    
    public interface IValidator<in T>
    {
        Notification Validate(T entity);
    }
}
