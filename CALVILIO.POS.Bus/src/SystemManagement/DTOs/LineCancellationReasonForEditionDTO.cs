/*
 * Holds an editable line cancellation reason: translatable text, a priority and two behaviour
 * flags. It defines value equality over all five properties and a hash code built from the same
 * five, so instances with equal contents compare and hash alike.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

using CALVILIO.Common;

public class LineCancellationReasonForEditionDTO : IWithIdentity
{
    public LineCancellationReasonForEditionDTO()
    {
        this.Id = 0;
        this.Text = new();
        this.Priority = 0;
        this.GenerateLoss = false;
        this.PrintInKitckenPrinter = false;
    }

    public int Id { get; set; }
    public TranslatableStringDTO Text { get; set; }
    public int Priority { get; set; }
    public bool GenerateLoss { get; set; }
    public bool PrintInKitckenPrinter { get; set; }

    /// <summary>
    /// Compares every property. Text goes through static object.Equals, which handles a null on
    /// either side and otherwise uses TranslatableStringDTO's own Equals.
    /// </summary>
    protected bool Equals(LineCancellationReasonForEditionDTO other)
    {
        return this.Id == other.Id && Equals(this.Text, other.Text) && this.Priority == other.Priority && this.GenerateLoss == other.GenerateLoss && this.PrintInKitckenPrinter == other.PrintInKitckenPrinter;
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Requires the exact same runtime type, so an instance of a derived class never equals a
        // base instance even with identical values.
        if (obj.GetType() != this.GetType())
        {
            return false;
        }

        return this.Equals((LineCancellationReasonForEditionDTO)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Folds the five properties together by multiplying by 397 and XOR-ing, treating a
            // null Text as 0. The unchecked block lets overflow wrap instead of throwing. Since
            // every property is settable, changing one changes the hash, so instances must not be
            // changed while they are used as dictionary keys or set members.
            return ((((((this.Id * 397) ^ (this.Text != null ? this.Text.GetHashCode() : 0)) * 397) ^ this.Priority) * 397) ^ this.GenerateLoss.GetHashCode()) * 397 ^ this.PrintInKitckenPrinter.GetHashCode();
        }
    }
}
