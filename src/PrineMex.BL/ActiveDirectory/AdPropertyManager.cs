/*
 * Turns a raw LDAP attribute dictionary into AdProperty rows, and stores, deletes or reads those
 * rows through the property repository. The write methods open a DatabaseContext over the caller's
 * connection and dispose it before returning. The read method opens its own context.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EntityFramework.Toolkit;
using PrineMex.DL;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.Domain.Enums;
using PrineMex.IBL.ActiveDirectory;
using PrineMex.IDL.ActiveDirectory;
using PrineMex.Utilities;

namespace PrineMex.BL.ActiveDirectory
{
    public class AdPropertyManager : IAdPropertyManager
    {
        #region Fields
        private readonly IAdPropertyRepository _adPropertyRepository;
        #endregion

        #region Initialization
        public AdPropertyManager(IAdPropertyRepository adPropertyRepository)
        {
            _adPropertyRepository = adPropertyRepository ?? throw new ArgumentNullException(nameof(adPropertyRepository));
        }
        #endregion

        #region Methods

        public List<AdProperty> GetProperties(Dictionary<string, object> collection)
        {
            var properties = new List<AdProperty>();
            // Every AdPropertyType is checked, and its dictionary key is the enum's description
            // text, so attributes without a matching type are ignored.
            foreach (var value in Enum.GetValues(typeof(AdPropertyType)))
            {
                var type = (AdPropertyType)value;
                if (collection.ContainsKey(EnumHelper.GetDescription(type)))
                {
                    // Only a value whose runtime type is exactly object[] is expanded into several
                    // properties. Any other value, including other array types, becomes one
                    // property.
                    var dictionaryValues = collection[EnumHelper.GetDescription(type)].GetType() == typeof(object[])
                        ? (object[])collection[EnumHelper.GetDescription(type)]
                        : new object[] { collection[EnumHelper.GetDescription(type)] };
                    foreach (var dictionaryValue in dictionaryValues)
                    {
                        // Empty strings are skipped entirely. With a maximum size of 5, the value
                        // abcdefgh is stored as abcde.
                        if (!string.IsNullOrEmpty(dictionaryValue.ToString()))
                        {
                            //ensure that all property values cannot be longer than the available column size
                            var adPropValue = dictionaryValue.ToString().Length > type.GetMaxSize() ? dictionaryValue.ToString().Substring(0, type.GetMaxSize()) : dictionaryValue;
                            properties.Add(new AdProperty() { TypeId = (int)type, Value = adPropValue.ToString() });
                        }
                    }
                }
            }
            return properties;
        }

        public void RemoveAllFromAdObjectAndSave(int adObjectId, IDbConnection sqlConnection)
        {
            using (var context = new DatabaseContext(sqlConnection))
            {
                _adPropertyRepository.RemoveAllFromAdObjectAndSave(adObjectId, context);
            }
        }
        public void AddAndSave(List<AdProperty> properties, IDbConnection sqlConnection)
        {
            using (var context = new DatabaseContext(sqlConnection))
            {
                // Each property goes through its own AddAndSave call, so an empty list opens and
                // closes a context without writing anything.
                foreach (var property in properties)
                {
                    _adPropertyRepository.AddAndSave(property, context);
                }
            }
        }
        public List<AdProperty> GetAllByAdObjectId(int adObjectId)
        {
            var retval = new List<AdProperty>();
            using (var context = new DatabaseContext(71,
                        "AdPropertyManager::GetAllByAdObjectId()",
                        "GetAllByAdObjectId"))
            {
                // AddRange enumerates the repository result while the context is still open, so
                // the returned list stays usable after the context is disposed.
                retval.AddRange(_adPropertyRepository.GetAllByAdObjectId(adObjectId, context));
            }
            return retval;
        }
        #endregion
    }
}
