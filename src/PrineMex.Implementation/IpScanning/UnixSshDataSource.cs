/*
 * Implements IHostInfo by running uname over an already-open SSH session, with a different flag
 * for each property. Every output passes through filter, which drops home-directory notices and
 * flattens the text to one trimmed line. checkIfValid runs bare uname and returns, rather than
 * throws, an Exception describing the failure; null means the command looked usable.
 */
namespace PrineMex.IpScanning {
  using global::PrineMex.BaseClasses;
  using Rebex.Net;
  using System;
  using System.Diagnostics;
  using System.Linq;
  
  public class UnixSshDataSource : IHostInfo
  {
    #region Variables

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly Ssh ssh;

    #endregion

    #region Constructors

    public UnixSshDataSource(Ssh ssh)
    {
      this.ssh = ssh;
    }

    #endregion
    #region Public Methods

    public string getHostName()
    {
      return this.runUname("-n");
    }

    public string getKernelName()
    {
      return this.runUname("-s");
    }

    public string getKernelRelease()
    {
      return this.runUname("-r");
    }

    public string getKernelVersion()
    {
      return this.runUname("-v");
    }

    public string getDescription()
    {
      return this.runUname("-a");    
    }

    public Exception checkIfValid()
    {
      try
      { 
        // The output is lower-cased before the checks below, so prefixes such as "Uname:" match as
        // well.
        string output = filter(this.ssh.RunCommand("uname").Trim().ToLowerInvariant());

        if (string.IsNullOrWhiteSpace(output))
        {
          return new Exception("No output from uname");
        }

        // Catches error text that begins with a command or shell name followed by a colon, plus
        // known phrases from devices that reject the command.
        if (
          output.StartsWith("uname:") ||
          output.StartsWith("sh:") ||
          output.StartsWith("bash:") ||
          output.StartsWith("ash:") ||
          output.StartsWith("csh:") ||
          output.StartsWith("ksh:") ||
          output.StartsWith("kernel:") ||
          output.StartsWith("status") ||
          output.Contains("tty name check failed") ||
          output.Contains("command processing failed") ||
          output.Contains("command not recognized") ||
          output.Contains("command syntax error"))
        {
          return new Exception("Could not execute uname: " + output);
        }
      }
      catch (Exception e)
      {
        // something went wrong
        return e;
      }

      // Null signals that uname ran and gave plausible output.
      return null;
    }

    #endregion
    #region Private Methods

    private string runUname(string arg)
    {
      string result = filter(this.ssh.RunCommand("uname " + arg.Trim()).Trim());

      // An error printed by uname becomes an empty string instead of being returned as a value;
      // the check ignores case, but the result keeps its original case.
      if (result.ToLowerInvariant().StartsWith("uname:"))
      {
        result = "";
      }

      return result;
    }

    private static string filter(string s)
    {
      if (string.IsNullOrEmpty(s))
      {
        return "";
      }

      s = stripOutput(s);
      // Multi-line output becomes one line: "Linux\r\nhost" turns into "Linux\r host" here and
      // then into "Linux host" once the carriage return is removed.
      s = s.Replace('\n', ' ');
      s = s.Replace("\r", "");
      s = s.Replace("\0", "");

      return s.Trim();
    }
    private static string stripOutput(string input)
    {
      string[] lst = input.Split('\n');

      // Lines starting with this login notice are dropped, compared trimmed and in lower case, so
      // it cannot pollute the uname text or trip the error checks.
      return string.Join("\n", lst.Where(a => !a.Trim().ToLowerInvariant().StartsWith("could not chdir to home directory")));
    }

    #endregion
  }
}
