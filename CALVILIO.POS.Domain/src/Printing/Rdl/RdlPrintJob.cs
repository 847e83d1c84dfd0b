/*
 * Print job bound to an RDL template, built like the ESC/POS job. The constructor requires a
 * non-null template, and printing and previewing pass this job to the executor. It also carries a
 * settable preview type.
 */
using System;

using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Printing.Data;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Domain.Printing.Rdl
{
  public class RdlPrintJob : PrintJob
  {
    private readonly RdlTemplate template;

    public RdlPrintJob(string printerName, RdlTemplate template, DocumentPrintData data, int numberOfCopies, ITicketPrintJobExecutor executor) : base(printerName, data, numberOfCopies, executor)
    {
      Check.Require(template!=null, "La plantilla no puede ser nula");
      this.template = template;
    }

    public RdlTemplate Template
    {
      get { return template; }
    }

    /// <summary>
    /// Not set by the constructor, so it holds the enum's default value until assigned. It takes no
    /// part in Equals or GetHashCode.
    /// </summary>
    public RdlPrintPreviewType PrintPreviewType { get; set; }

    public override string LanguageCode
    {
      get
      {
        return template.LanguageCode;
      }
    }

    protected internal override void DoPrint()
    {
      Executor.Execute<RdlPrintJob>(x => x.Print(this));
    }

    public override PrintPreview GetPrintPreview()
    {
      return Executor.Execute<RdlPrintJob, PrintPreview>(x => x.GetPrintPreview(this));
    }

    #region Equals

    public bool Equals(RdlPrintJob other)
    {
      if (other == null)
      {
        return false;
      }

      if (ReferenceEquals(this, other))
      {
        return true;
      }

      // Equal when the base job parts and the templates match. RdlTemplate equality depends on a
      // positive Id.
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
      return Equals(obj as RdlPrintJob);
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
