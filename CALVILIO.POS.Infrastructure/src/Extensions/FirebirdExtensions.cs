/*
 * Double-quotes an identifier and doubles inner quotes, so a"b becomes "a""b".
 */
namespace CALVILIO.POS.Infrastructure.Extensions;

public static class FirebirdExtensions
{
  public static string ToFirebirdName(this string @string)
  {
    return string.Format("\"{0}\"", @string?.Replace("\"", "\"\""));
  }
}
