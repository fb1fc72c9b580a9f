/*
 * Contract for reading an alpha start date from the registry and checking the alpha date.
 */
using System;

namespace PrineMex.BL.Licenses
{
  public interface IAlphaTrialChecker
  {
    DateTime? GetAlphaStartDateFromRegistry(string registryKey);

    bool IsValidAlphaDate();
  }
}
