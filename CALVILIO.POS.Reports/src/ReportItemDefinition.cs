/*
 * Describes one report column: its header, bound property, width in centimetres and a text
 * alignment string derived from a DataGridView alignment. ComputedValue is the only property with
 * a public setter, and it starts as an empty string.
 */
using System;
using System.Windows.Forms;

namespace CALVILIO.POS.Reports
{
    public class ReportItemDefinition
    {
        public string HeaderText { get; private set; }
        public string PropertyName { get; private set; }
        public float WidthInCm { get; private set; }
        public string TextAlign { get; private set; }
        public string ComputedValue { get; set; }

        public ReportItemDefinition(string headerText, string propertyName, DataGridViewContentAlignment alignment, float widthInCm)
        {
            HeaderText = headerText;
            WidthInCm = widthInCm;
            PropertyName = propertyName;
            TextAlign = GetTextAlign(alignment);
            ComputedValue = "";
        }

        /// <summary>
        /// Keeps only the horizontal part of the alignment. Centre values and NotSet map to
        /// "General", left values to "Left" and right values to "Right", so MiddleRight becomes
        /// "Right". Any other value, such as a combination of flags, throws ArgumentException.
        /// </summary>
        private static string GetTextAlign(DataGridViewContentAlignment alignment)
        {
            switch(alignment)
            {
                case DataGridViewContentAlignment.NotSet:
                case DataGridViewContentAlignment.TopCenter:
                case DataGridViewContentAlignment.MiddleCenter:
                case DataGridViewContentAlignment.BottomCenter:
                    return "General";
                case DataGridViewContentAlignment.TopLeft:
                case DataGridViewContentAlignment.MiddleLeft:
                case DataGridViewContentAlignment.BottomLeft:
                    return "Left";
                case DataGridViewContentAlignment.TopRight:
                case DataGridViewContentAlignment.MiddleRight:
                case DataGridViewContentAlignment.BottomRight:
                    return "Right";
                default:
                    throw new ArgumentException("Invalid argument","aligment");
            }
        }
    }
}
