/*
 * Keeps the property values of a settings model in one dictionary per value type, keyed by
 * property name; each Setter overload writes into the dictionary of its argument's type, replacing
 * any earlier value under that name.
 */
using System;
using System.Collections.Generic;

namespace Melvitia.Configuration.Types
{
    /// <summary>
    /// Base of the settings models: each property value is stored under the property's name, so a
    /// getter reads what its setter wrote.
    /// </summary>
    public abstract class OnConfigurationModelBase
    {
        /// <summary>
        /// Held for subclasses; the base itself never reads it.
        /// </summary>
        protected Configuration parentConfiguration;

        protected Dictionary<string, byte> byteMembers = new Dictionary<string, byte>();
        protected Dictionary<string, bool> boolMembers = new Dictionary<string, bool>();
        protected Dictionary<string, int> intMembers = new Dictionary<string, int>();
        protected Dictionary<string, uint> uintMembers = new Dictionary<string, uint>();
        protected Dictionary<string, string> stringMembers = new Dictionary<string, string>();
        protected Dictionary<string, TimeSpan> timeSpanMembers = new Dictionary<string, TimeSpan>();

        protected OnConfigurationModelBase(Configuration aParentConf)
        {
            parentConfiguration = aParentConf;
        }

        /// <summary>
        /// The compile-time type of the argument picks the overload: Setter(name, 5) lands in
        /// intMembers and Setter(name, (byte)5) in byteMembers, so the same name can then be
        /// present in both.
        /// </summary>
        protected void Setter(string aName, byte aValue) { byteMembers[aName] = aValue; }
        protected void Setter(string aName, bool aValue) { boolMembers[aName] = aValue; }
        protected void Setter(string aName, int aValue) { intMembers[aName] = aValue; }
        protected void Setter(string aName, uint aValue) { uintMembers[aName] = aValue; }
        protected void Setter(string aName, string aValue) { stringMembers[aName] = aValue; }
        protected void Setter(string aName, TimeSpan aValue) { timeSpanMembers[aName] = aValue; }
    }
}
