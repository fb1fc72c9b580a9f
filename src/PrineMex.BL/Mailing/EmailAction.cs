namespace PrineMex.BL.Mailing
{
  /// <summary>The type of actions the email account can perform once a mail is processed.</summary>
  public enum EmailAction
  {
    /// <summary>No action</summary>
    None,
    /// <summary>Archive mail</summary>
    Archive,
    /// <summary>Ignore mail</summary>
    Ignore,
    /// <summary>Delete mail</summary>
    Delete,
  }
}
