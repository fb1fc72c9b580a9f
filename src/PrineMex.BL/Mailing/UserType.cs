namespace PrineMex.BL.Mailing
{
  /// <summary>The possible types of an user</summary>
  public enum UserType
  {
    /// <summary>The user is a client, with less global rights</summary>
    Client = 1,
    /// <summary>The user is a client which is explicitly allowed to view internal notes</summary>
    ClientInternalNotesEnabled = 2,
    /// <summary>The user is a client which is explicitly an agent and has more rights</summary>
    ClientIsAgent = 3,
    /// <summary>The user is an agent, with more global rights</summary>
    Agent = 4,
  }
}
