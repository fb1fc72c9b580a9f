/*
 * Turns a key/value collection into AdProperty objects, and clears or adds and saves properties
 * over a raw IDbConnection that the caller supplies instead of an EF context.
 */
using PrineMex.Domain.ActiveDirectory;
using System.Collections.Generic;
using System.Data;

namespace PrineMex.IBL.ActiveDirectory {
    public interface IAdPropertyManager {
        List<AdProperty> GetProperties(Dictionary<string, object> collection);
        /// <summary>
        /// Works by AD object id alone, so a caller can clear an object's properties without
        /// loading them first.
        /// </summary>
        void RemoveAllFromAdObjectAndSave(int adObjectId, IDbConnection sqlConn);
        void AddAndSave(List<AdProperty> properties, IDbConnection sqlConn);
    }
}
