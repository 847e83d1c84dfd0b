/*
 * Renders printable documents from StringTemplate templates, either from `.st` files in the
 * application's `templates` directory or from inline content passed at call time. All three public
 * entry points produce a `Template` and hand it to `BuildFromTemplate`. That method attaches the
 * data sources and, when the template declares a `Res` argument, a language localizer, then
 * renders under a lock on the file-based group. Template groups here produce `CustomTemplate`
 * instances, which render through `CustomInterpreter` so the renderers registered on the group are
 * applied. Every StringTemplate error is turned into an `InvalidOperationException` by
 * `ThrowingErrorListener`.
 */
using Antlr.Runtime;
using Antlr4.StringTemplate;
using Antlr4.StringTemplate.Compiler;
using Antlr4.StringTemplate.Misc;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Infrastructure;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Infrastructure.Localization;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace CALVILIO.POS.Infrastructure.Printing.Impl
{
    /// <summary>
    /// Provides custom logic to correctly handle localization based on the language provided.
    /// </summary>
    public class StringTemplateDocumentBuilder : IDocumentBuilder
    {
        /// <summary>
        /// Matches content that starts with an identifier followed by `(`, such as `receipt(Order)
        /// ::= &lt;&lt;...&gt;&gt;`, whose name group captures `receipt`; such content is treated
        /// as a complete template definition.
        /// </summary>
        private static readonly Regex TEMPLATE_NAME_REGEX = new Regex(@"^\s*(?<name>\w+)\s*\(");

        private readonly TemplateGroup stringTemplateGroup;
        private readonly TemplateGroup stringTemplateGroupWithoutRenderers;
        private readonly ILocalizerFactory localizerFactory;
        /// <summary>
        /// Keyed by template name, so inline content whose name is already cached reuses the cached
        /// group instead of being compiled again.
        /// </summary>
        private readonly FixedSizeCache<string, TemplateGroup> inlineCache;

        public StringTemplateDocumentBuilder(ILocalizerFactory localizerFactory)
        {
            string templatesPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "templates");

            // Both directory groups read the same folder; only this one gets renderers registered,
            // while the other keeps just the throwing listener.
            this.stringTemplateGroup = new CustomTemplateGroupDirectory(templatesPath);
            this.RegisterRendersAndErrorListener(this.stringTemplateGroup);
            this.stringTemplateGroupWithoutRenderers = new CustomTemplateGroupDirectory(templatesPath);
            this.stringTemplateGroupWithoutRenderers.Listener = new ThrowingErrorListener();
            // Holds inline template groups compiled by `BuildFromContent`; created with a size of
            // 25.
            this.inlineCache = new FixedSizeCache<string, TemplateGroup>(25);
            this.localizerFactory = localizerFactory;
        }

        private void RegisterRendersAndErrorListener(TemplateGroup group)
        {
            group.Listener = new ThrowingErrorListener();
            // `int` values share the decimal renderer, so integers and decimals follow the same
            // formatting rules.
            group.RegisterRenderer(typeof(decimal), new DecimalRenderer());
            group.RegisterRenderer(typeof(string), new TextRenderer());
            group.RegisterRenderer(typeof(DateTime), new DateRenderer());
            group.RegisterRenderer(typeof(int), new DecimalRenderer());
        }

        /// <summary>
        /// A group is compiled and registered only on the first use of a template name; later calls
        /// get a fresh instance of the cached template.
        /// </summary>
        public string BuildFromContent(string content, string language, params DocumentDataSource[] dataSources)
        {
            (string templateName, string templateContent) = BuildInlineTemplateContent(content, dataSources);
            if (!this.inlineCache.ContainsKey(templateName))
            {
                var templateGroup = new CustomTemplateGroupString(templateName, templateContent, '$', '$');
                this.RegisterRendersAndErrorListener(templateGroup);
                this.inlineCache[templateName] = templateGroup;
            }

            var template = this.inlineCache[templateName].GetInstanceOf(templateName);

            return this.BuildFromTemplate(language, template, dataSources);
        }

        private static string GetInlineTemplateName(string content)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(content);
            string hash = Convert.ToHexStringLower(SHA256.HashData(bytes));
            return $"__inline_{hash}__";
        }

        private static (string templateName, string templateContent) BuildInlineTemplateContent(string content, params DocumentDataSource[] dataSources)
        {
            Match nameMatch = TEMPLATE_NAME_REGEX.Match(content);
            bool isNamedTemplate = nameMatch.Success;
            // Unnamed content is named from the SHA-256 of its UTF-8 bytes, so identical content
            // always maps to the same cache entry.
            string templateName = isNamedTemplate ? nameMatch.Groups["name"].Value : GetInlineTemplateName(content);
            string templateContent = isNamedTemplate ? content : BuildInlineTemplateContentDefinition(templateName, content, dataSources);
            return (templateName, templateContent);
        }

        private static string BuildInlineTemplateContentDefinition(string templateName, string content, params DocumentDataSource[] dataSources)
        {
            var argNames = dataSources.Select(s => s.Name).Distinct().ToList(); // Process arg names as disctinct as there can be data sources with same arg name                        

            // `Res` is always declared so the localizer can be attached in `BuildFromTemplate`,
            // even when no data source has that name.
            if (!argNames.Contains("Res"))
                argNames.Add("Res");

            string argsText = string.Join(",", argNames);

            // For example, sources named Order, Order and Customer give
            // `__inline_<hash>__(Order,Customer,Res) ::= <<` followed by a newline, the content,
            // and a closing `>>` on its own line.
            return $"{templateName}({argsText}) ::= <<\n{content}\n>>";
        }

        public string BuildFromFile(string templateName, string language, params DocumentDataSource[] dataSources)
        {
            // Any directory part and extension are dropped, so "receipt.st" and "sub/receipt.st"
            // both resolve to the template named "receipt".
            templateName = Path.GetFileNameWithoutExtension(templateName);

            var template = this.stringTemplateGroup.GetInstanceOf(templateName);

            return this.BuildFromTemplate(language, template, dataSources);
        }

        public string BuildFromFileWithoutRenderers(string templateName, string language, params DocumentDataSource[] dataSources)
        {
            templateName = Path.GetFileNameWithoutExtension(templateName);

            var template = this.stringTemplateGroupWithoutRenderers.GetInstanceOf(templateName);

            return this.BuildFromTemplate(language, template, dataSources);
        }

        private string BuildFromTemplate(string language, Template stringTemplate, params DocumentDataSource[] sources)
        {
            // Every render, whichever group the template came from, is serialized on this one lock
            // object.
            lock (stringTemplateGroup)
            {
                // The localizer is disposed once rendering finishes, so it is valid only for this
                // render.
                using (var localizer = this.localizerFactory.GetLocalizer(language))
                {
                    AddResLocalizerIfDefined(stringTemplate, localizer);

                    foreach (var source in sources)
                        stringTemplate.Add(source.Name, source.Value);

                    return stringTemplate.Render();
                }
            }
        }

        private static void AddResLocalizerIfDefined(Template st, ILocalizer localizer)
        {
            try
            {
                // `Template.Add` raises `ArgumentException` when the template declares no `Res`
                // argument; that case is swallowed so such templates still render.
                st.Add("Res", localizer);
            }
            catch (ArgumentException)
            {
                // Do not throw exception if localizer not defined                
            }
        }

        private class CustomTemplateGroupDirectory : TemplateGroupDirectory
        {
            private const string CUSTOM_PREFIX = "custom.";

            public CustomTemplateGroupDirectory(string root)
                : base(root, Encoding.UTF8, '$', '$')
            {
            }

            public override Template CreateStringTemplate(CompiledTemplate impl)
            {
                return new CustomTemplate(base.CreateStringTemplate(impl));
            }

            /// <summary>
            /// Load template named [groupDirName]/[prefix]/[unqualifiedFileName].st
            /// </summary> 
            public override CompiledTemplate LoadTemplateFile(string prefix, string unqualifiedFileName)
            {
                // Rooted names are rejected, and only the top-level prefix "/" is accepted below,
                // so templates load only from directly inside the group directory.
                if (Path.IsPathRooted(unqualifiedFileName))
                {
                    throw new ArgumentException("Template name must be relative", nameof(unqualifiedFileName));
                }

                string logicalName = Path.ChangeExtension(unqualifiedFileName, null);
                if (prefix != "/")
                {
                    throw new ArgumentException("Cannot load template from nested directories");
                }

                string fileName = Path.Combine(this.groupDirName, logicalName + ".st");
                string customFileName = Path.Combine(this.groupDirName, CUSTOM_PREFIX + logicalName + ".st");
                // A file named `custom.<name>.st` takes precedence over `<name>.st` in the same
                // directory.
                string fullFileName = File.Exists(customFileName) ? customFileName : fileName;
                ICharStream template = this.OpenTemplateStream(fullFileName, fileName, logicalName);

                return this.LoadTemplateFile(prefix, logicalName, template);
            }

            /// <summary>
            /// Given the overridden files I prefer to plain change it over the original base files.
            /// <para>If the content to render has no <c>"templateName(params) ::=" << ... >></c> syntax we add it based on the first and last lines of the original file.</para>
            /// </summary>            
            private ICharStream OpenTemplateStream(string fullFileName, string originalFullFileName, string logicalName)
            {
                string fileContent = File.ReadAllText(fullFileName, Encoding);
                // Content without a `::=` definition is treated as a bare body and wrapped with
                // the first and last lines of the base file, which therefore must exist even when
                // an override is used.
                if (!fileContent.Contains("::="))
                {
                    var lines = File.ReadAllLines(originalFullFileName, Encoding);
                    string firstLine = lines.First();
                    string lastLine = lines.Last();
                    fileContent = string.Join("\r\n", firstLine, fileContent, lastLine);
                }

                var stream = new ANTLRReaderStream(new StringReader(fileContent));
                // The stream is named after the logical template name, which appears in compile
                // error messages.
                stream.name = logicalName;

                return stream;
            }
        }

        private class ThrowingErrorListener : ITemplateErrorListener
        {
            public void CompiletimeError(TemplateMessage msg)
            {
                // Compile, runtime, IO and internal errors all throw, so a faulty template or a
                // missing attribute stops rendering instead of producing partial output.
                throw new InvalidOperationException(msg.ToString());
            }

            public void RuntimeError(TemplateMessage msg)
            {
                throw new InvalidOperationException(msg.ToString());
            }

            public void IOError(TemplateMessage msg)
            {
                throw new InvalidOperationException(msg.ToString());
            }

            public void InternalError(TemplateMessage msg)
            {
                throw new InvalidOperationException(msg.ToString());
            }
        }

        private class CustomInterpreter : Interpreter
        {
            private readonly CultureInfo currentCulture;

            public CustomInterpreter(TemplateGroup group, CultureInfo culture, ErrorManager errorManager, bool debug)
                : base(group, culture, errorManager, debug)
            {
                this.currentCulture = culture;
            }

            protected override int WritePlainObject(ITemplateWriter @out, TemplateFrame frame, object o, string[] options)
            {
                // Index 1 of the options array is read as the format string passed to the
                // renderer, and index 4 is passed to the writer's wrap overload.
                string formatString = null;
                if (options != null)
                    formatString = options[1];

                var instructionPointer = frame.InstructionPointer;
                var bytes = frame.Template.impl.instrs[instructionPointer];
                // When the current instruction equals 46, no renderer is looked up, and the value
                // is written as lowercase "true"/"false" for booleans or through `ToString`
                // otherwise.
                bool useDefaultRenderer = bytes == 46;
                var renderer = useDefaultRenderer
                    ? null
                    : frame.Template.impl.NativeGroup.GetAttributeRenderer(o.GetType());

                string stringValue;
                int charsWritten;

                // The renderer formats with the culture given to the interpreter when it was
                // constructed.
                if (renderer != null)
                    stringValue = renderer.ToString(o, formatString, currentCulture);
                else if (o is bool b)
                    stringValue = b ? "true" : "false";
                else
                    stringValue = o.ToString();

                if (options != null && options[4] != null)
                    charsWritten = @out.Write(stringValue, options[4]);
                else
                    charsWritten = @out.Write(stringValue);

                return charsWritten;
            }
        }

        private class CustomTemplate : Template
        {
            /// <summary>
            /// Both reflected fields are resolved once per type; if either is absent, loading
            /// `CustomTemplate` throws `MissingFieldException`.
            /// </summary>
            private static readonly global::System.Reflection.FieldInfo LocalsField =
                typeof(Template).GetField("locals", BindingFlags.Instance | BindingFlags.NonPublic)
                ?? throw new MissingFieldException(typeof(Template).FullName, "locals");

            private static readonly FieldInfo GroupField =
                typeof(Template).GetField("groupThatCreatedThisInstance", BindingFlags.NonPublic | BindingFlags.Instance)
                ?? throw new MissingFieldException(typeof(Template).FullName, "groupThatCreatedThisInstance");

            public CustomTemplate(Template prototype)
                : base(prototype)
            {
                // ugly hack to make sure that the interpreter/ASTWalker gets created using
                // the proper renderers
                GroupField.SetValue(this, prototype.Group);
                this.impl = prototype.impl;
                if (this.impl?.FormalArguments != null)
                {
                    // Initialize the attributes
                    var attributes = new object[this.impl.FormalArguments.Count];
                    // Each formal argument starts as `EmptyAttribute`, so attributes that are
                    // never added are treated as unset rather than as null.
                    for (int i = 0; i < attributes.Length; i++)
                    {
                        attributes[i] = EmptyAttribute;
                    }
                    LocalsField.SetValue(this, attributes);
                }
            }

            public override int Write(ITemplateWriter @out, CultureInfo culture)
            {
                // A new interpreter is built per write, carrying the culture used by the group's
                // renderers.
                var interp = new CustomInterpreter(this.Group, culture, this.impl.NativeGroup.ErrorManager, false);
                return interp.Execute(@out, new TemplateFrame(this, null));
            }
        }

        private class CustomTemplateGroupString : TemplateGroupString
        {
            public CustomTemplateGroupString(string sourceName, string text, char delimiterStartChar, char delimiterStopChar)
                : base(sourceName, text, delimiterStartChar, delimiterStopChar)
            {
            }

            public override Template CreateStringTemplate(CompiledTemplate impl)
            {
                // Inline templates use the same `CustomTemplate` wrapping as file templates, so
                // the renderers registered on inline groups take effect.
                return new CustomTemplate(base.CreateStringTemplate(impl));
            }
        }
    }
}
