/*
 * Checks XML text against an XSD schema that has no target namespace. Every problem is collected
 * as "(line, position): message" text, split into errors and warnings, and returned instead of
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;

namespace CALVILIO.POS.Infrastructure.System.Impl
{
    public class XsdValidator : IXsdValidator
    {
		public XsdValidationResult Validate(string xmlData, string xsdData, XmlResolver resolver)
		{
	        var settings = new XmlReaderSettings {ValidationType = ValidationType.Schema};
			// This is set before the schema is added, so the resolver is used when loading the
			// schema's includes and imports.
			settings.Schemas.XmlResolver = resolver;
            // This runs outside the try block, so a schema that cannot be loaded throws out of
            // Validate.
            settings.Schemas.Add("", XmlReader.Create(new StringReader(xsdData)));
			settings.Schemas.CompilationSettings.EnableUpaCheck = false; //check http://msdn.microsoft.com/en-us/library/2bs2he9x.aspx for extra info

			List<string> errors = new List<string>();
			List<string> warnings = new List<string>();

			// With a handler attached, validation problems are reported here and reading
			// continues.
			settings.ValidationEventHandler += (x, y)
				=>
					{
						var message = string.Format("({0}, {1}): {2}", y.Exception.LineNumber,
						                            y.Exception.LinePosition, y.Message);

						switch (y.Severity)
						{
							case XmlSeverityType.Error:
								errors.Add(message);
								break;
							case XmlSeverityType.Warning:
								warnings.Add(message);
								break;
							default:
								throw new ArgumentOutOfRangeException();
						}
					};

	        try
	        {
				using (var stringReader = new StringReader(xmlData))
					using (var reader = XmlReader.Create(stringReader, settings))
						while (reader.Read()) { }
	        }
	        catch (Exception ex)
	        {
				// Malformed XML data and other reader exceptions end up as one more error.
				errors.Add(ex.Message);
	        }
			
	        return new XsdValidationResult(errors, warnings);
		}
    }

	public class XsdValidationResult
	{
		public XsdValidationResult(IEnumerable<string> errors, IEnumerable<string> warnings)
		{
			Errors = errors;
			Warnings = warnings;
		}

		public IEnumerable<string> Errors { get; private set; }
		public IEnumerable<string> Warnings { get; private set; }
		/// <summary>
		/// These check the lists they were given each time they are read.
		/// </summary>
		public bool HasErrors { get { return Errors.Any(); } }
		public bool HasWarnings { get { return Warnings.Any(); } }
	}
}
