/*
 * Mail layout styles are numbered from 1, so no member has the value 0.
 */
namespace PrineMex.BL.Mailing
{
  public enum EmailStyle
  {
    Standard = 1,
    Zen = 2,
    Minimal = 3,
    Grafic = 4,
  }
}
