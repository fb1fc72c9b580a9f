/*
 * Declares private string fields for a Unix host's name, description and kernel name, release and
 * version, each hidden from debugger variable windows; instances are constructed from an
 * XmlDocument.
 */
namespace PrineMex.IpScanning {
  using global::PrineMex.BaseClasses;
  using System.Diagnostics;
  using System.Xml;
  
  public class UnixLspushDataSource
  {
    #region Variables

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string hostname;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string description;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string kernelname;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string kernelrelease;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string kernelversion;

    #endregion

    #region Constructors

    public UnixLspushDataSource(XmlDocument xmldoc)
    {
    }

    #endregion
  }
}
