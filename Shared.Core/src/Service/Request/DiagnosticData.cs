/*
 * Models a diagnostic report: fixed platform, app, OS and device fields plus an open list of
 * name/value entries.
 */
using Shared.Core.Interfaces;
using System.Collections.Generic;

namespace Shared.Core.Service.Request
{
    public class DiagnosticEntry : IDiagnosticEntry
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public DiagnosticEntry(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }

    public class DiagnosticData : IDiagnosticData
    {
        public string Platform { get; set; }

        public string AppVersion { get; set; }

        public string OsVersion { get; set; }

        public string DeviceType { get; set; }

        /// <summary>
        /// Get-only and created in the constructor, so the list object is never null or replaced;
        /// entries are added through AddProperty or through the list itself.
        /// </summary>
        public IList<IDiagnosticEntry> AdditionalProperties
        {
            get;
        }

        /// <summary>
        /// Appends without checking names, so the same name may appear more than once.
        /// </summary>
        public void AddProperty(string name, string value)
        {
            AdditionalProperties.Add(new DiagnosticEntry(name, value));
        }

        public DiagnosticData()
        {
            AdditionalProperties = new List<IDiagnosticEntry>();
        }
    }
}
