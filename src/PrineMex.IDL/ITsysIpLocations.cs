/*
 * Contract mapping an IP address string to an integer location id.
 */
using JetBrains.Annotations;

namespace PrineMex.IDL
{
  public interface ITsysIpLocations
  {
    int GetLocationIdForIp([NotNull] string ip);
  }
}
