using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using Ralvorix.PowerShell;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.PowerShell;

namespace PrineMex.SA
{
    /// <summary>
    ///     A client with various functions to use power shell scripts.
    /// </summary>
    public abstract class PowershellClient
    {
        /// <summary>
        /// The property info cache.
        /// </summary>
        private static readonly ConcurrentDictionary<int, PropertyInfo[]> PropertiesForTypeCache = new ConcurrentDictionary<int, PropertyInfo[]>();

        /// <summary>
        ///     Initializes a new instance of the <see cref="PowershellClient" /> class.
        /// </summary>
        protected PowershellClient()
        {
        }

        /// <summary>
        /// Executes the powershell <paramref name="script"/> on the <paramref name="powerShellInstance"/>
        /// </summary>
        /// <param name="powerShellInstance">The instance </param>
        /// <param name="script">The PowerShell script.</param>
        protected static void RunScript(IPowerShell powerShellInstance, string script)
        {
            // AddScript clears any earlier commands, so each call runs only this script.
            powerShellInstance = AddScript(powerShellInstance, script);
            powerShellInstance.Invoke();
        }

        /// <summary>
        /// Executes the powershell <paramref name="script"/> on the <paramref name="powerShellInstance"/>.
        /// </summary>
        /// <param name="powerShellInstance">An instance of <see cref="IPowerShell"/>.</param>
        /// <param name="script">The powershell script to run.</param>
        /// <returns>A {<see cref="PSObject"/>}.</returns>
        protected static List<PSObject> RunScriptAndReturnList(IPowerShell powerShellInstance, string script)
        {
            powerShellInstance = AddScript(powerShellInstance, script);
            return powerShellInstance.Invoke().ToList();
        }

        /// <summary>
        /// Adds a <paramref name="script"/> to a <paramref name="powerShellInstance"/>, clearing any existing <see cref="IPowerShell.Commands"/> first.
        /// </summary>
        /// <param name="powerShellInstance">An instance of <see cref="IPowerShell"/>.</param>
        /// <param name="script">The script to add.</param>
        /// <returns>The <paramref name="powerShellInstance"/>.</returns>
        public static IPowerShell AddScript(IPowerShell powerShellInstance, string script)
        {
            powerShellInstance.Commands.Clear();
            powerShellInstance.AddScript(script);
            return powerShellInstance;
        }

        /// <summary>
        ///     Executes the powershell <paramref name="script"/> on the <paramref name="powerShellInstance"/>
        /// </summary>
        /// <param name="powerShellInstance">The instance </param>
        /// <param name="script">The PowerShell script.</param>
        /// <param name="command">The name of the command.</param>
        /// <returns>The results of the command.</returns>
        protected static List<PSObject> RunScriptAndCommand(IPowerShell powerShellInstance, string script, string command)
        {
            // The script is run first so that whatever it defines exists in the session before the
            // named command is invoked.
            powerShellInstance = AddScript(powerShellInstance, script);
            powerShellInstance.Invoke();
            // The commands are cleared first so that only the named command runs in this call.
            powerShellInstance.Commands.Clear();
            powerShellInstance.Commands.AddCommand(command);
            return powerShellInstance.Invoke().ToList();
        }

        /// <summary>
        /// Gets properties from cache for <paramref name="type"/>, populates cache if type is not yet added.
        /// </summary>
        /// <param name="type">The type to get properties for.</param>
        /// <returns>An Array of <see cref="PropertyInfo"/>.</returns>
        protected static PropertyInfo[] GetPropertiesForType(Type type)
        {
            // The cache key is the type's hash code, not the type. Two types with the same hash
            // code would share one entry.
            return PropertiesForTypeCache.GetOrAdd(type.GetHashCode(), _ => type.GetProperties());
        }

        /// <summary>
        ///     Sets the properties from the <see cref="PSObject" /> as represented by <paramref name="item"/>
        ///     on the <paramref name="newObject"/>
        /// </summary>
        /// <param name="newObject">The object being changed.</param>
        /// <param name="item">PSObject which contains the data.</param>
        /// <param name="excludedProperties">Which properties should be excluded.</param>
        /// <param name="objectType">Specify the object type, otherwise the object type is derived from the <paramref name="newObject"/> instance parameter.</param>
        protected static void SetPropertiesFromPsObject(
            object newObject,
            PSObject item,
            string[] excludedProperties,
            Type objectType = null)
        {
            // When no objectType is passed, the runtime type of newObject is used. Passing a base
            // type limits the properties that are set to the ones that type declares.
            var pis = GetPropertiesForType(objectType ?? newObject.GetType());
            foreach (var pi in pis)
            {
                var prop = pi.Name;
                // Exclusions are compared by name without regard to case. Member lookup below is
                // case-sensitive.
                if (excludedProperties.Contains(pi.Name, StringComparer.InvariantCultureIgnoreCase))
                {
                    continue;
                }

                var data = item.Members.FirstOrDefault(x => x.Name == prop)?.Value;

                // When a member is missing or null, the property keeps its existing value.
                if (data == null)
                {
                    continue;
                }

                try
                {
                    // A failure to set one property is logged and skipped, so the other properties
                    // are still copied.
                    SetPropertyData(pi, newObject, data);
                }
                catch (Exception ex)
                {
                    Logging.LogSection(
                        LogSection.ComputerProbe,
                        LogLevel.Debug,
                        "Unable to set property '" + pi.Name + "' on instance of type '" + newObject.GetType().Name
                        + "'. Data->" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Sets the property value of <paramref name="obj"/>.
        /// </summary>
        /// <param name="pi">The property info object of the property you wish to set.</param>
        /// <param name="obj">The object to set the property for.</param>
        /// <param name="data">The value of the property.</param>
        protected static void SetPropertyData(PropertyInfo pi, object obj, object data)
        {
            if (data == null)
            {
                return;
            }

            if (pi.PropertyType == typeof(Guid))
            {
                pi.SetValue(obj, Guid.Parse(data.ToString()));
            }
            else if (pi.PropertyType == typeof(Guid?))
            {
                // Empty or whitespace text leaves a nullable Guid unset.
                if (!string.IsNullOrEmpty(data.ToString().Trim()))
                {
                    pi.SetValue(obj, Guid.Parse(data.ToString()));
                }
            }
            else if (pi.PropertyType == typeof(bool?))
            {
                pi.SetValue(obj, bool.Parse(data.ToString()));
            }
            else if (pi.PropertyType == typeof(bool))
            {
                pi.SetValue(obj, bool.Parse(data.ToString()));
            }
            else if (pi.PropertyType == typeof(int))
            {
                // Blank text leaves the int unchanged. Text that cannot be parsed throws, and the
                // caller logs it.
                if (!string.IsNullOrEmpty(data.ToString().Trim()))
                {
                    pi.SetValue(obj, int.Parse(data.ToString()));
                }
            }
            else if (pi.PropertyType == typeof(int?))
            {
                if (!string.IsNullOrEmpty(data.ToString().Trim()))
                {
                    pi.SetValue(obj, int.Parse(data.ToString()));
                }
            }
            else if (pi.PropertyType == typeof(long?))
            {
                if (!string.IsNullOrEmpty(data.ToString().Trim()))
                {
                    pi.SetValue(obj, long.Parse(data.ToString()));
                }
            }
            else if (pi.PropertyType == typeof(DateTime))
            {
                pi.SetValue(obj, DateTime.Parse(data.ToString()));
            }
            else if (pi.PropertyType == typeof(DateTime?))
            {
                // A blank value still goes through DateTime.Parse, which throws on it, so a
                // nullable date is not cleared by blank input.
                var time = new DateTime?(DateTime.Parse(data.ToString()));

                // sql server doesn't allow dates before 1800, so we must set them to NULL for now
                if (time?.Year < 1800)
                {
                    time = null;
                }

                pi.SetValue(obj, time);
            }
            else
            {
                // Any other property type receives the value as a string. A property that cannot
                // hold a string throws here.
                pi.SetValue(obj, data.ToString());
            }
        }
    }
}
