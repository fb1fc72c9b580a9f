/*
 * Kinds of ticket note, numbered from 1, so no member is 0.
 */
namespace PrineMex.BL.Mailing
{
  public enum NoteType
  {
    ClientNote = 1,
    InternalNote = 2,
    TicketCreation = 3,
  }
}
