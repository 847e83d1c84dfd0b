/*
 * Collects sale format records in insertion order and joins their text into one file body, one
 * record per line.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Server.ScaleSystem
{
   public class DibalScaleSystemDataFile
   {
      private readonly List<DibalScaleSystemSaleFormatRecord> formats;
      
      public DibalScaleSystemDataFile()
      {
         this.formats = new List<DibalScaleSystemSaleFormatRecord>();
      }

      public DibalScaleSystemSaleFormatRecord[] SaleFormats
      {
         // A new array is returned on each call, so callers cannot change the internal list
         // through it.
         get { return this.formats.ToArray(); }
      }

      public void Add(DibalScaleSystemSaleFormatRecord record)
      {
         this.formats.Add(record);
      }

      public string GetFileContent()
      {
         var builder = new StringBuilder();
         this.SaleFormats.Each(x => builder.AppendLine(x.GetFileContent()));
         return builder.ToString();
      }
   }
}
