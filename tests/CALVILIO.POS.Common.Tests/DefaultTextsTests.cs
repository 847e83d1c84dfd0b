using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Localization.Impl;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using LocalizableString = CALVILIO.POS.Common.Localization.LocalizableString;
using Xunit;

namespace CALVILIO.POS.Common.Tests
{
    /// <summary>
    /// The default texts (Res) against the parts' built sources: each enum member's description
    /// key has a text; a Msg text carries {0}..{n-1} where its calls format it with n values, and
    /// no placeholder where they show it as it is (a label appended, a message). Where calls of one
    /// key give different counts, the fewest count, so that no call throws.
    /// </summary>
    public class DefaultTextsTests
    {
        // Calls that format the text given them with the values after it.
        private static readonly HashSet<string> FORMAT_CALLS = new HashSet<string> { "AppendFormat", "Format", "Report", "Details" };

        private static readonly Lazy<List<SyntaxTree>> TREES = new Lazy<List<SyntaxTree>>(() =>
            BuiltSources().Select(f => CSharpSyntaxTree.ParseText(File.ReadAllText(f), path: f)).ToList());

        [Fact]
        public void Each_enum_description_key_has_a_text()
        {
            var keys = TREES.Value.SelectMany(t => t.GetRoot().DescendantNodes().OfType<AttributeSyntax>())
                .Where(a => a.Name.ToString() == "LocalizableDescription")
                .Select(a => a.ArgumentList.Arguments[0].Expression)
                // "ENUM_…", or nameof(Const.KEY)
                .Select(e => e is LiteralExpressionSyntax literal ? literal.Token.ValueText
                    : ((InvocationExpressionSyntax)e).ArgumentList.Arguments[0].ToString().Split('.').Last())
                .Distinct().ToList();

            var missing = keys.Where(k => Localize.TextByResName(k) == Localizer.RESOURCE_NOT_FOUND).ToList();

            Assert.True(keys.Count > 1000, $"only {keys.Count} keys found");
            Assert.True(missing.Count == 0, $"{missing.Count} enum keys without a text: " + string.Join(" ", missing));
        }

        [Fact]
        public void Each_Msg_text_has_the_placeholders_its_calls_fill()
        {
            var texts = typeof(Res.Msg).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.FieldType == typeof(LocalizableString))
                .ToDictionary(f => f.Name, f => ((LocalizableString)f.GetValue(null)).DefaultValue);
            var trees = TREES.Value;

            // Methods that take a LocalizableString and then the values to format it with.
            var localizingCalls = new HashSet<string>(trees.SelectMany(t => t.GetRoot().DescendantNodes().OfType<MethodDeclarationSyntax>())
                .Where(m => m.ParameterList.Parameters.Zip(m.ParameterList.Parameters.Skip(1), (a, b) =>
                    a.Type?.ToString() == "LocalizableString" && b.Modifiers.Any(SyntaxKind.ParamsKeyword)).Any(x => x))
                .Select(m => m.Identifier.Text));

            var counts = new Dictionary<string, List<(int Values, string Where)>>();
            foreach (var tree in trees)
            {
                var root = tree.GetRoot();
                var staticMsg = root.DescendantNodes().OfType<UsingDirectiveSyntax>()
                    .Any(u => u.StaticKeyword.IsKind(SyntaxKind.StaticKeyword) && u.Name.ToString().EndsWith("Res.Msg"));
                var aliases = root.DescendantNodes().OfType<UsingDirectiveSyntax>()
                    .Where(u => u.Alias != null && u.Name.ToString().EndsWith("Res.Msg")).Select(u => u.Alias.Name.ToString()).ToList();
                foreach (var name in root.DescendantNodes().OfType<IdentifierNameSyntax>())
                {
                    if (!texts.ContainsKey(name.Identifier.Text) || !IsMsgKey(name, staticMsg, aliases))
                    {
                        continue;
                    }
                    var values = ValuesGiven(name.Parent is MemberAccessExpressionSyntax ma && ma.Name == name ? ma : name, localizingCalls);
                    if (values >= 0)
                    {
                        var where = $"{tree.FilePath}:{name.GetLocation().GetLineSpan().StartLinePosition.Line + 1}";
                        (counts.TryGetValue(name.Identifier.Text, out var l) ? l : counts[name.Identifier.Text] = new List<(int, string)>()).Add((values, where));
                    }
                }
            }

            var wrong = counts
                .Select(c => (Key: c.Key, Values: c.Value.Min(u => u.Values), Calls: c.Value))
                .Where(c => !Placeholders(texts[c.Key]).SequenceEqual(Enumerable.Range(0, c.Values)))
                .Select(c => $"{c.Key} {c.Values} \"{texts[c.Key]}\" {string.Join(" ", c.Calls.Select(u => u.Values + "@" + u.Where))}")
                .ToList();
            Assert.True(counts.Count > 2000, $"only {counts.Count} keys found in calls");
            Assert.True(wrong.Count == 0, $"{wrong.Count} Msg texts whose placeholders differ from the values their calls give:\n" + string.Join("\n", wrong));
        }

        private static bool IsMsgKey(IdentifierNameSyntax name, bool staticMsg, List<string> aliases)
        {
            if (name.Parent is MemberAccessExpressionSyntax ma && ma.Name == name)
            {
                var owner = ma.Expression.ToString();
                return owner == "Msg" || owner.EndsWith(".Msg") || aliases.Contains(owner);
            }
            return staticMsg && !(name.Parent is NameColonSyntax)
                && !(name.Parent?.Parent?.Parent is InvocationExpressionSyntax inv && inv.Expression.ToString() == "nameof");
        }

        /// <summary>
        /// The number of values the key's text is formatted with, or -1 where the text goes to a
        /// call this check cannot follow.
        /// </summary>
        private static int ValuesGiven(ExpressionSyntax key, HashSet<string> localizingCalls)
        {
            while (key.Parent is ParenthesizedExpressionSyntax || key.Parent is ConditionalExpressionSyntax c && c.Condition != key)
            {
                key = (ExpressionSyntax)key.Parent;
            }
            ExpressionSyntax text;
            // key.Text(values) / key.Localize(values)
            if (key.Parent is MemberAccessExpressionSyntax ma && ma.Expression == key && ma.Parent is InvocationExpressionSyntax own
                && (ma.Name.Identifier.Text == "Text" || ma.Name.Identifier.Text == "Localize"))
            {
                var n = CountValues(own.ArgumentList.Arguments);
                if (n > 0) return n;
                text = own;
            }
            // Localize.Text([language,] key, values), builder.Details(key, values), ...
            else if (key.Parent is ArgumentSyntax arg && arg.Parent is ArgumentListSyntax list && list.Parent is InvocationExpressionSyntax call
                && localizingCalls.Contains(MethodName(call)))
            {
                var n = CountValues(list.Arguments.Skip(list.Arguments.IndexOf(arg) + 1).ToList());
                if (n > 0 || MethodName(call) != "Text") return n;
                text = call;
            }
            else
            {
                return -1;
            }

            // The localized text itself: formatted where it is the format of a formatting call.
            while (text.Parent is ParenthesizedExpressionSyntax)
            {
                text = (ExpressionSyntax)text.Parent;
            }
            if (text.Parent is MemberAccessExpressionSyntax f && f.Expression == text && f.Name.Identifier.Text == "F" && f.Parent is InvocationExpressionSyntax fcall)
            {
                return CountValues(fcall.ArgumentList.Arguments);
            }
            if (text.Parent is ArgumentSyntax textArg && textArg.Parent is ArgumentListSyntax outer && outer.Parent is InvocationExpressionSyntax format
                && FORMAT_CALLS.Contains(MethodName(format)))
            {
                var index = outer.Arguments.IndexOf(textArg);
                var isFormat = index == 0 || index == 1 && Regex.IsMatch(outer.Arguments[0].ToString(), "Culture|Provider", RegexOptions.IgnoreCase);
                return isFormat ? outer.Arguments.Count - index - 1 : 0;
            }
            return 0;
        }

        private static int CountValues(IReadOnlyList<ArgumentSyntax> values)
        {
            // An array handed to the params parameter gives its elements.
            if (values.Count == 1 && values[0].Expression is ArrayCreationExpressionSyntax array && array.Initializer != null)
            {
                return array.Initializer.Expressions.Count;
            }
            if (values.Count == 1 && values[0].Expression is ImplicitArrayCreationExpressionSyntax implicitArray)
            {
                return implicitArray.Initializer.Expressions.Count;
            }
            return values.Count;
        }

        private static string MethodName(InvocationExpressionSyntax call) => call.Expression switch
        {
            MemberAccessExpressionSyntax m => m.Name.Identifier.Text,
            IdentifierNameSyntax i => i.Identifier.Text,
            GenericNameSyntax g => g.Identifier.Text,
            _ => ""
        };

        private static IEnumerable<int> Placeholders(string text) =>
            Regex.Matches(text.Replace("{{", "").Replace("}}", ""), @"\{(\d+)[^}]*\}").Cast<Match>()
                .Select(m => int.Parse(m.Groups[1].Value)).Distinct().OrderBy(i => i);

        /// <summary>
        /// The .cs files that the parts' projects compile: each part's src, less its Compile Remove items.
        /// </summary>
        private static IEnumerable<string> BuiltSources()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "CALVILIO.POS.slnx")))
            {
                dir = dir.Parent ?? throw new DirectoryNotFoundException("no CALVILIO.POS.slnx above the test");
            }
            foreach (var project in Directory.GetDirectories(dir.FullName).Where(d => Directory.Exists(Path.Combine(d, "src"))).SelectMany(d => Directory.GetFiles(d, "*.csproj")))
            {
                var partDir = Path.GetDirectoryName(project);
                var removed = XDocument.Load(project).Descendants("Compile").Select(c => (string)c.Attribute("Remove")).Where(r => r != null)
                    .Select(r => new Regex("^" + Regex.Escape(r.Replace('\\', '/')).Replace(@"\*\*", ".*").Replace(@"\*", "[^/]*") + "$"))
                    .ToList();
                foreach (var file in Directory.GetFiles(Path.Combine(partDir, "src"), "*.cs", SearchOption.AllDirectories))
                {
                    var relative = file.Substring(partDir.Length + 1).Replace('\\', '/');
                    if (!removed.Any(r => r.IsMatch(relative)))
                    {
                        yield return file;
                    }
                }
            }
        }
    }
}
