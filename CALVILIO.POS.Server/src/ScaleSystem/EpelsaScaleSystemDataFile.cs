/*
 * Collects the Epelsa sale-format, additional-description and key records for one output file,
 * plus a single barcode-format block, and joins them into the file's text. Callers add records
 * through the Add overloads and set BarcodeFormat, then call GetFileContent. The output has all
 * sale formats first, then the descriptions, then the keys, and the barcode block last, each in
 * the order it was added.
 */
using System.Collections.Generic;
using System.Text;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Server.ScaleSystem
{
    public class EpelsaScaleSystemDataFile
    {
        /// <summary>
        /// The lists are private and only grow through Add. Duplicates are kept, and nothing here
        /// removes records.
        /// </summary>
        private readonly List<EpelsaScaleSystemSaleFormatRecord> formats;
        private readonly List<EpelsaScaleSystemKeyRecord> keys;
        private readonly List<EpelsaScaleSystemAdditionalDescriptionRecord> descriptions;

        public EpelsaScaleSystemDataFile(string fullFileName)
        {
            FullFileName = fullFileName;
            formats = new List<EpelsaScaleSystemSaleFormatRecord>();
            keys = new List<EpelsaScaleSystemKeyRecord>();
            descriptions = new List<EpelsaScaleSystemAdditionalDescriptionRecord>();
        }

        public string FullFileName { get; private set; }

        /// <summary>
        /// ToArray returns a new array on each read, so changing the returned array does not change
        /// the collected records.
        /// </summary>
        public EpelsaScaleSystemKeyRecord[] Keys
        {
            get { return keys.ToArray(); }
        }

        public EpelsaScaleSystemSaleFormatRecord[] SaleFormats
        {
            get { return formats.ToArray(); }
        }
        
        public EpelsaScaleSystemAdditionalDescriptionRecord[] Descriptions
        {
            get { return descriptions.ToArray(); }
        }

        public EpelsaScaleSystemBarcodeRecord BarcodeFormat { get; set; }

        public void Add(EpelsaScaleSystemSaleFormatRecord record)
        {
            formats.Add(record);
        }

        public void Add(EpelsaScaleSystemKeyRecord record)
        {
            keys.Add(record);
        }

        public void Add(EpelsaScaleSystemAdditionalDescriptionRecord record)
        {
            descriptions.Add(record);
        }

        /// <summary>
        /// Each record's text is followed by a newline. BarcodeFormat must be set first, otherwise
        /// building the last block throws a NullReferenceException.
        /// </summary>
        public string GetFileContent()
        {
            var builder = new StringBuilder();
            SaleFormats.Each(x => builder.AppendLine(x.GetFileContent()));
            Descriptions.Each(x => builder.AppendLine(x.GetFileContent()));
            Keys.Each(x => builder.AppendLine(x.GetFileContent()));
            builder.AppendLine(BarcodeFormat.GetFileContent());
            return builder.ToString();
        }
    }
}
