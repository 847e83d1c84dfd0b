using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using CALVILIO.Common.System;

namespace CALVILIO.POS.Infrastructure.Printing
{
    /// <summary>
    /// Documento preparado para generar los comandos para la impresora
    /// </summary>
    public class EscPosDocument
    {
        //caracteres de escape y control
        public const byte ESC = 0x1B;
        /// <summary>
        /// Only ESC and GS prefix the commands built below; other control bytes are written
        /// literally.
        /// </summary>
        public const byte GS = 0x1D;

        //fonts internas
        private const byte F_10CPP = 0x00;
        /// <summary>
        /// Font and style values are OR-ed into one byte sent with ESC !, so each style must keep
        /// its own bit.
        /// </summary>
        private const byte F_12CPP = 0x01;
        /// <summary>
        /// 10 cpi is zero, so closing &lt;cpp10&gt; clears nothing.
        /// </summary>
        private const byte F_PROP = 0x02;
        private const byte F_COMP = 0x04;

        //mascaras de estilos
        private const byte F_BOLD = 0x08;
        private const byte F_DBLHEIGHT = 0x10;
        private const byte F_DBLWIDTH = 0x20;
        private const byte F_ITALIC = 0x40;
        private const byte F_UNDERLINED = 0x80;

        //etiquetas simples para activación de estilos
        private const string T_10CPP = "<cpp10>";
        private const string T_12CPP = "<cpp12>";
        private const string T_PROP = "<prop>";
        private const string T_COMP = "<comp>";
        private const string T_BOLD = "<b>";
        private const string T_DBLHEIGHT = "<dh>";
        private const string T_DBLWIDTH = "<dw>";
        private const string T_ITALIC = "<i>";
        private const string T_UNDERLINED = "<u>";
        private const string T_CUT = "<cut/>";
        private const string T_PCUT = "<pcut/>";

        private const string T_RED = "<red>";
        private const string T_RED_END = "</red>";

        private const string T_NEGATIVE = "<neg>";
        private const string T_NEGATIVE_END = "</neg>";
       
        /// <summary>
        /// Select the receipt or slip paper station.
        /// </summary>
        private const string T_USE_RECEIPT = "<receipt/>";
        private const string T_USE_SLIP = "<slip/>";

        /// <summary>
        /// Salto de página (form feed)
        /// </summary>
        private const string T_FORM_FEED = "<ff/>";

        //buffer donde ir acumulando los comandos generados
        private readonly List<byte> buffer;

        /// <summary>
        /// Maps opening tags of simple styles to their bit in currentFont; keys are lower case
        /// because tags are lowered before lookup.
        /// </summary>
        private readonly Hashtable htMasks; //tabla que asocia estilos simples a sus máscaras
        
        public EscPosDocument(string text, PrinterSettings printerSettings, IImageCommandBuilder imageCommandBuilder)
        {
            this.imageCommandBuilder = imageCommandBuilder;
            this.printerSettings = printerSettings;
            buffer = new List<byte>();

            htMasks =
                new Hashtable
                {
                    {T_10CPP, F_10CPP},
                    {T_12CPP, F_12CPP},
                    {T_PROP, F_PROP},
                    {T_COMP, F_COMP},
                    {T_BOLD, F_BOLD},
                    {T_DBLHEIGHT, F_DBLHEIGHT},
                    {T_DBLWIDTH, F_DBLWIDTH},
                    {T_ITALIC, F_ITALIC},
                    {T_UNDERLINED, F_UNDERLINED}
                };            

            // The reset and code page must come first, before the setup sequence and any text.
            InitializeDocument();
            
            if (text != null)
            {
                // A null text leaves only the initialization; text can still be added later with
                // AppendText.
                AppendText(text);
            }
        }

        private readonly IImageCommandBuilder imageCommandBuilder;

	    private readonly PrinterSettings printerSettings;

        private byte currentFont; //estilo actual

        private void InitializeDocument()
        {
            //reseteamos el estado de la impresora
            buffer.AddRange(new [] { ESC, (byte)'@' });

            //setting de la página de códigos
            buffer.AddRange(new[] {ESC, (byte)'t', printerSettings.CharTranslator.PrinterCodePage });

            // The setup sequence goes through the same tag parser, so it may use any supported
            // tag.
            AppendText(printerSettings.SetupSequence);
        }

        /// <summary>
        /// Serializa el documento generado a un array de bytes para poder ser consumido por la impresora
        /// </summary>
        /// <returns>Documento serializado a byte[]</returns>
        public virtual byte[] ToByteArray()
        {
            return buffer.ToArray();
        }

        /// <summary>
        /// Añade nuevo texto al documento. También incluirá los commandos necesarios para formatear el texto;
        /// se soportan etiquetas simples para activar estilos.
        /// </summary>
        /// <param name="text">
        /// Texto que se va a añadir al documento
        /// </param>
        public void AppendText(string text)
        {
            //La idea es que el texto que no es una etiqueta se va acumulando en sbText.
            //Cuando aparece una etiqueta es cuando se "procesa" el texto que había acumulado hasta ese momento.
            //y luego sc sigue acumulando texto

            var sbText = new StringBuilder() ;
            // Any '<' starts a tag; a literal '<' must be written as &lt; in the text.
            for (var i = 0; i < text.Length; i++)
            {
                if (text[i] != '<')
                {
                    sbText.Append(text[i]);
                }
                else
                {
                    ProcessText(sbText);
                    // ProcessTag returns the index of '>', and the loop increment moves past it.
                    i = ProcessTag(text, i);
                }
            }


            // Flushes the text after the last tag.
            ProcessText(sbText);
        }

        private void ProcessText(StringBuilder sbText)
        {
            // si el buffer de texto está vacío, no hay que hacer nada
            if (sbText.Length == 0) return;

            // Entities are decoded only after the text is split on tags, so &lt; and &gt; print as
            // characters and are never taken as tags.
            var s = Regex.Replace(Regex.Replace(sbText.ToString(), "&[lL][tT];", "<"), "&[gG][tT];", ">");
            for (var j = 0; j < s.Length; j++)
            {
                var ch = s[j];
                // Each character may turn into several bytes depending on the printer's
                // translator.
                buffer.AddRange(printerSettings.CharTranslator.Translate(ch));
            }

            // vaciar el buffer de texto
            sbText.Length = 0;
        }

        private int ProcessTag(string text, int i)
        {
            //si vemos una etiqueta, se acumulan los caracteres hasta encontrar el '>'
            var sbTag = new StringBuilder(512);
            // A '<' with no '>' before the end of the text throws, so any unbalanced '<' rejects
            // the whole text.
            while ((i < text.Length) && (text[i] != '>'))
            {
                sbTag.Append(text[i++]);
            }

            if (i < text.Length && text[i] == '>')
            {
                sbTag.Append(text[i]);
            }
            else
            {
                throw new Exception("Etiqueta no cerrada " + sbTag);
            }

            ApplyTag(sbTag.ToString());

            return i;
        }

        private void ApplyTag(string tag)
        {
            // Fixed tags are compared case-insensitively; attribute tags are matched by regex
            // below, and anything else is treated as a style tag.
            if (tag.ToLower() == T_CUT)
            {
                //cortar todo
                buffer.AddRange(new [] { GS, (byte)'V', (byte) 0});
                return;
            }

            if (tag.ToLower() == T_PCUT)
            {
                //corte parcial
                buffer.AddRange(new [] { GS, (byte)'V', (byte) 1});
                return;
            }

            if(tag.ToLower() == T_RED)
            {
                buffer.AddRange(new [] { ESC,(byte)'r', (byte)'1'});
                return;
            }

            if(tag.ToLower() == T_RED_END)
            {
                buffer.AddRange(new [] { ESC,(byte)'r', (byte)'0'});
                return;
            }
            
            if(tag.ToLower() == T_NEGATIVE)
            {
                buffer.AddRange(new [] { GS,(byte)'B', (byte)'1'});
                return;
            }

            if(tag.ToLower() == T_NEGATIVE_END)
            {
                buffer.AddRange(new[] { GS, (byte)'B', (byte)'0' });
                return;
            }
            
            if (tag.ToLower() == T_USE_RECEIPT)
            {
                buffer.AddRange(new[] { ESC, (byte)'c', (byte)'0', (byte)1 });
                return;
            }

            if (tag.ToLower() == T_USE_SLIP)
            {
                buffer.AddRange(new[] { ESC, (byte)'c', (byte)'0', (byte)4 });
                return;
            }

            if (tag.ToLower() == T_FORM_FEED)
            {
                buffer.AddRange(new[] { (byte) 12 });
                return;
            }

            Match m;

            //miramos si es un cambio de página de códigos
            if ((m = Regex.Match(tag, "<code(?<code_page>\\d+)/>", RegexOptions.IgnoreCase)).Success)
            {
                // The number must fit in a byte, or byte.Parse throws.
                byte codePage = byte.Parse(m.Groups["code_page"].Value);
                buffer.AddRange(new[] { ESC, (byte)'t', codePage });
                return;
            }

            //miramos si es una etiqueta de imagen "<img src="data:*;base64,image-data" />"
            if((m = Regex.Match(tag, "<img\\s+(class\\s*=\\s*\".*?\"\\s+)?src\\s*=\\s*\"data:.*?;base64,(?<image_data>.*?)\"\\s*?(\\s+doubleSize=\"(?<double_size>.*?)\")?\\s*/>", RegexOptions.IgnoreCase)).Success)
            {
                string imageData = m.Groups["image_data"].Value;
                // Anything other than doubleSize="true" (any case) prints at normal size.
                bool doubleSize = m.Groups["double_size"].Success && m.Groups["double_size"].Value.ToLower() == "true";

                ApplyImageTag(imageData, doubleSize);

                return;
            }

            //miramos si es una etiqueta de raw <raw data="n,n,n;n;0*n,0xn,0xn" />
            if ((m = Regex.Match(tag, "<raw\\s+data\\s*=\\s*\"(?<raw_data>.*?)\"\\s*/>", RegexOptions.IgnoreCase)).Success)
            {
                string rawData = m.Groups["raw_data"].Value;

                ApplyRawDataTag(rawData);

                return;
            }

            //miramos si es una etiqueta de código de barras <ean number="0000000000000" />
            if ((m = Regex.Match(tag, "<ean\\s+number\\s*=\\s*\"(?<number>.*?)\"\\s*/>", RegexOptions.IgnoreCase)).Success)
            {
                string number = m.Groups["number"].Value;

                ApplyBarcodeTag(BarcodeType.Ean13, number);

                return;
            }

            if ((m = Regex.Match(tag, "<ean8\\s+number\\s*=\\s*\"(?<number>.*?)\"\\s*/>", RegexOptions.IgnoreCase)).Success)
            {
                string number = m.Groups["number"].Value;

                ApplyBarcodeTag(BarcodeType.Ean8, number);

                return;
            }

            if ((m = Regex.Match(tag, "<code39\\s+value\\s*=\\s*\"(?<value>.*?)\"\\s*/>", RegexOptions.IgnoreCase)).Success)
            {
                string number = m.Groups["value"].Value;

                ApplyBarcodeTag(BarcodeType.Code39, number);

                return;
            }

            if ((m = Regex.Match(tag, "<code128\\s+value\\s*=\\s*\"(?<value>.*?)\"\\s*/>", RegexOptions.IgnoreCase)).Success)
            {
                string number = m.Groups["value"].Value;

                ApplyBarcodeTag(BarcodeType.Code128, number);

                return;
            }

            //miramos si es una etiqueta de QR-Code <qr value="asdfdffda" /> 
            if ((m = Regex.Match(tag, "<qr\\s+value\\s*=\\s*\"(?<value>.*?)\"\\s*/>", RegexOptions.IgnoreCase)).Success)
            {
                string number = m.Groups["value"].Value;

                ApplyQrTag(number);

                return;
            }

            //es una etiqueta de formato
            ApplyFormatTag(tag.ToLower());
        }

        private void ApplyImageTag(string imageData, bool doubleSize)
        {
            // Alignment is centered around the command and reset to left when disposed, even if
            // the builder throws.
            using (Center())
            {
                var printCommand = this.imageCommandBuilder.GetPrintCommand(imageData, doubleSize);
                buffer.AddRange(printCommand);
            }
        }

        private void ApplyQrTag(string number)
        {
            using (Center())
            {
                // Data goes through the same character translator as text, so the stored bytes
                // match the printer code page.
                byte[] bytes = number.SelectMany(c=> printerSettings.CharTranslator.Translate(c)).ToArray();

                    //command GS ( k code data
                    //pL pH cn fn m
                    //00 31 50 30 [content (data)]
                    // fn = 080 -> Store QR symbols in the symbol storage area 
                buffer.AddRange(
                    new byte[]
                        {
                            GS, (byte) '(', (byte) 'k',
                            (byte) (bytes.Length + 3), 0,
                            (byte) '1', (byte) 'P', 48
                        });

                buffer.AddRange(bytes);

                //set size
                buffer.AddRange(
                               new[]
                                   {
                                       GS, (byte) '(', (byte) 'k',
                                       (byte) 3, (byte) 0,
                                       (byte) '1', (byte) 'E', (byte) 2
                                   });

                //set pixel size
                buffer.AddRange(
                               new[]
                                   {
                                       GS, (byte) '(', (byte) 'k',
                                       (byte) 3, (byte) 0,
                                       (byte) '1', (byte) 'C', (byte) 8
                                   });

                //print
                buffer.AddRange(
                               new[]
                                   {
                                       GS, (byte) '(', (byte) 'k',
                                       (byte) 3, (byte) 0,
                                       (byte) '1', (byte) 'Q', (byte) 48    // Q 49 ó 48 = Print the QR symbol data in the symbol storage area.
                                   });
            }
        }

        /// <summary>
        /// The returned object restores left alignment on disposal; use it in a using block to keep
        /// the two commands paired.
        /// </summary>
        private IDisposable Center()
        {
            buffer.AddRange(new[] { ESC, (byte)'a', (byte)0x01 });
            return new DisposableAction(() => buffer.AddRange(new[] { ESC, (byte)'a', (byte)0x00 }));
        } 

        /// <summary>
        /// Tipo de la etiqueta de código de barras
        /// </summary>
        private enum BarcodeType : byte
        {
            /// <summary>
            /// Values are the ESC/POS barcode system bytes sent after GS k.
            /// </summary>
            Ean13 = 0x43,
            Ean8 = 0x44,
            Code39 = 0x45,
            Code128 = 0x49
        }

        private void ApplyBarcodeTag(BarcodeType type, string number)
        {
            using (Center())
            {
                byte[] numbers = number.SelectMany(c => printerSettings.CharTranslator.Translate(c)).ToArray();

                buffer.Add(GS);  //GS
                buffer.Add((byte)'h');  //h
                buffer.Add(80); //80 de altura
                buffer.Add(GS);  //GS
                buffer.Add((byte)'w');  //w
                switch (type)
                {
                    case BarcodeType.Ean13:
                        //para el texto de debajo de la barra el texto debe caber, así que se deja pequeño
                        buffer.Add(0x5); //ancho
                        break;

                    case BarcodeType.Ean8:
                        //para el texto de debajo de la barra el texto debe caber, así que se deja pequeño
                        buffer.Add(0x5); //ancho
                        break;

                    case BarcodeType.Code128:
                        //para el texto de debajo de la barra el texto debe caber, así que se deja pequeño
                        buffer.Add(0x5); //ancho
                        break;

                    // Code39 bars are wider per character, so a smaller module width keeps the
                    // code on the paper.
                    case BarcodeType.Code39:
                        //para el texto de debajo de la barra el texto debe caber, así que se deja pequeño
                        buffer.Add(0x3); //ancho
                        break;

                    default:
                        throw new ArgumentOutOfRangeException("type");

                }

                buffer.Add(GS);
                buffer.Add((byte)'k');
                buffer.Add((byte)type);  //número del código
                // Length is one byte, so data over 255 bytes gets truncated to the low byte.
                buffer.Add((byte)(numbers.Length));  //longitud de los datos
                buffer.AddRange(numbers);  //número de series
            }
        }

        private void ApplyRawDataTag(string rawData)
        {
            // Commas and semicolons both separate bytes; each item is either 0x-prefixed hex or
            // decimal from 0 to 255, and an empty item throws.
            foreach (var strByte in rawData.Split(',', ';'))
            {
                // The prefix check is case-sensitive: "0X1B" goes to the decimal parser and
                // throws.
                if (strByte.StartsWith("0x"))
                {
                    //en hexadecimal
                    buffer.Add(GetHexByte(strByte.Substring(2)));
                    continue;
                }

                //en decimal
                buffer.Add(GetDecByte(strByte));
            }
        }

        private static byte GetHexByte(string strByte)
        {
            //tenemos el valor en hexadecimal en strByte
            byte value;
            if (!byte.TryParse(strByte, global::System.Globalization.NumberStyles.HexNumber, global::System.Globalization.CultureInfo.CurrentCulture, out value))
            {
                throw new ArgumentException(string.Format("Formato de etiqueta raw incorrecto. Si el byte empieza por 0x, su valor debe ser en hexadecimal y se ha encontrado {0}", strByte));
            }
            return value;
        }
        private static byte GetDecByte(string strByte)
        {
            byte value;
            if (!byte.TryParse(strByte, out value))
            {
                throw new ArgumentException(string.Format("Formato de etiqueta raw incorrecto. Se esperaba un valor decimal y se ha encontrado {0}", strByte));
            }
            return value;
        }

        private void ApplyFormatTag(string tag)
        {
            //miramos si es una etiqueta de cierre
            bool isEndTag = IsEndTag(tag);

            // Removes every '/', so "</b>" becomes "<b>" and can be looked up in htMasks.
            if(isEndTag) //quitamos la barra de cierre después de estar seguros de que lo es
                tag = tag.Replace("/", "");

            //aplicamos formato
            if(!htMasks.ContainsKey(tag)) throw new Exception("Etiqueta no reconocida " + tag);
            var newMask = (byte) htMasks[tag];

            if(isEndTag) 
                currentFont = (byte) (currentFont & ~newMask); //quitamos el estilo
            else
                currentFont = (byte) (currentFont | newMask); //añadimos otro estilo 

            // The whole font byte is resent on every change, since ESC ! replaces all styles at
            // once.
            buffer.AddRange( new [] { ESC, (byte)'!', currentFont } );
        }

        private bool IsEndTag(string tag)
        {
            // The index must be above 0 because '<' is at index 0; any '/' after it counts, so
            // "<b/>" is also a closing tag.
            return tag.IndexOf("/") > 0;
        }

    }
}
