/*
 * Returns the current version as a System.Version.
 */
using System;

namespace PrineMex.IBL {
    public interface IVersionManager {
        Version GetCurrent();
    }
}
