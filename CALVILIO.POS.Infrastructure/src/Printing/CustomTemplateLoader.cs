/*
 * Resolves StringTemplate files in a templates folder under the application base directory. When a
 * "custom."-prefixed override exists, it is used instead, and either file name maps back to the
 * plain template name.
 */
using Antlr.StringTemplate;
using System;
using System.Text;

namespace CALVILIO.POS.Infrastructure.Printing
{
    public class CustomTemplateLoader : FileSystemTemplateLoader
    {
        private const string CUSTOM_PREFIX = "custom.";

        public CustomTemplateLoader()
            :base(global::System.IO.Path.Combine(new global::System.IO.DirectoryInfo(global::System.AppDomain.CurrentDomain.BaseDirectory).FullName, "templates"), global::System.Text.Encoding.UTF8)
        {

        }

        public override string GetLocationFromTemplateName(string templateName)
        {
            var customTemplateName = CUSTOM_PREFIX + templateName + ".st";
            var defaultTemplateName = templateName + ".st";

            // The file check runs on every lookup. For "ticket", this returns "custom.ticket.st"
            // if that file exists and "ticket.st" otherwise.
            if (!global::System.IO.File.Exists(global::System.IO.Path.Combine(LocationRoot, customTemplateName)))
                return defaultTemplateName;

            return customTemplateName;
        }

        public override string GetTemplateNameFromLocation(string location)
        {
            var template = global::System.IO.Path.GetFileNameWithoutExtension(location);

            // The prefix is removed case-insensitively, so both the override and the default
            // resolve to the same template name.
            if (template.StartsWith(CUSTOM_PREFIX, StringComparison.OrdinalIgnoreCase))
                template = template.Substring(CUSTOM_PREFIX.Length);

            return template;
        }
    }
}
