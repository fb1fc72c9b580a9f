namespace PrineMex.BL.Mailing.Sanitizer
{
  /// <summary>
  /// Implicit values start at zero, so DoNothing is the default operation.
  /// </summary>
  public enum SanitizerOperation
  {
    /// <summary>
    /// Do nothing specific for this element. (usual for flat elements, for example a li element with no attributes)
    /// </summary>
    DoNothing,
    /// <summary>
    /// Flatten (replace with his content - and leave empty if removed or unallowed)
    /// </summary>
    FlattenTag,
    /// <summary>
    /// Remove element (and content)
    /// </summary>
    RemoveTag,
    /// <summary>
    /// Remove invalid / not allowed attributes
    /// </summary>
    RemoveAttribute,
  }
}
