
namespace CALVILIO.POS.Common
{
    /// <summary>
    /// Base of the persistent domain classes. Two entities are equal when they are the same
    /// object, or when both are saved (Id other than 0) with the same Id; an unsaved entity
    /// equals only itself.
    /// </summary>
    public abstract class Entity<T> : IEquatable<T>
    {
        // Named "id": callers that set ids of sample, cloned and imported entities reach this
        // field by reflection.
        private int id;

        public virtual int Id { get { return id; } protected internal set { id = value; } }

        public virtual bool Equals(T other)
        {
            var entity = other as Entity<T>;
            if (entity == null) return false;
            if (ReferenceEquals(this, entity)) return true;
            return Id != 0 && entity.Id == Id;
        }

        public override bool Equals(object obj)
        {
            return obj is T other && Equals(other);
        }

        public override int GetHashCode()
        {
            return Id == 0 ? base.GetHashCode() : Id.GetHashCode();
        }
    }

    /// <summary>
    /// An entity that is never removed from the database: deleting it sets its deletion date.
    /// </summary>
    public abstract class LogicalDeletionEntity<T> : Entity<T>
    {
        public virtual DateTime? DeletionDate { get; set; }

        public virtual bool IsDeleted => DeletionDate.HasValue;
    }
}
