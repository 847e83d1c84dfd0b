/*
 * Print job bound to an ESC/POS template. The constructor requires a non-null template, and both
 * printing and previewing hand the job itself to the executor given at construction. Its language
 * code comes from the template.
 */
using System;

using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain.Printing.Data;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Domain.Printing.EscPos
{
  public class EscPosPrintJob : PrintJob
  {
    private readonly EscPosTemplate template;

    public EscPosPrintJob(string printerName, EscPosTemplate template, DocumentPrintData data, int numberOfCopies, ITicketPrintJobExecutor executor)
      : base(printerName, data, numberOfCopies, executor)
    {
      Check.Require(template != null, "La plantilla no puede ser nula");
      this.template = template;
    }

    public EscPosTemplate Template
    {
      get { return template; }
    }

    public override string LanguageCode
    {
      get
      {
        return template.LanguageCode;
      }
    }

    protected internal override void DoPrint()
    {
      Executor.Execute<EscPosPrintJob>(x => x.Print(this));
    }

    public override PrintPreview GetPrintPreview()
    {
      return Executor.Execute<EscPosPrintJob, PrintPreview>(x => x.GetPrintPreview(this));
    }

    #region Equals

    public bool Equals(EscPosPrintJob other)
    {
      if (other == null)
      {
        return false;
      }

      if (ReferenceEquals(this, other))
      {
        return true;
      }

      // Equal only when the base job parts match and the two templates are equal by the template's
      // own Equals.
      return base.Equals(other) && Equals(other.template, template);
    }

    public override bool Equals(object obj)
    {
      if (obj == null)
      {
        return false;
      }
      if (ReferenceEquals(this, obj))
      {
        return true;
      }
      // Uses "as", so a subclass instance still reaches the typed Equals.
      return Equals(obj as EscPosPrintJob);
    }

    public override int GetHashCode()
    {
      unchecked
      {
        // Unchecked, so the multiply by 397 wraps instead of throwing.
        return (base.GetHashCode() * 397) ^ template.GetHashCode();
      }
    }

    #endregion
  }
}
