/*
 * Kinds of check the HTML sanitizer makes: URL checks and attribute permission checks.
 */
namespace PrineMex.BL.Mailing.Sanitizer
{
  public enum HtmlSanitizerCheckType
  {
    Url,
    AllowAttribute,
  }
}
