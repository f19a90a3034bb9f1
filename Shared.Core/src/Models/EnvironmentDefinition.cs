/*
 * Describes one server environment: name, host, app path, HTTPS flag, overlay display and color,
 * and an optional SolviNiaConfig. Every setter is private, so values are fixed by the constructor.
 */
using Xamarin.Forms;

namespace Shared.Core.Models
{
    public class EnvironmentDefinition
    {
        public string Name
        {
            get;
            private set;
        }

        public string HostName
        {
            get;
            private set;
        }

        public string AppPath
        {
            get;
            private set;
        }

        public bool IsSecure
        {
            get;
            private set;
        }

        public bool DisplayOverlay
        {
            get;
            private set;
        }

        public Color OverlayColor
        {
            get;
            private set;
        }

        public SolviNiaConfig SolviNiaConfig
        {
            get;
            private set;
        }

        /// <summary>
        /// SolviNiaConfig may be left null.
        /// </summary>
        public EnvironmentDefinition(string name, string host, string appPath, Color overlayColor, bool isSecure, bool displayOverlay, SolviNiaConfig solviNiaConfig = null)
        {
            Name = name;
            HostName = host;
            AppPath = appPath;
            OverlayColor = overlayColor;
            IsSecure = isSecure;
            DisplayOverlay = displayOverlay;
            SolviNiaConfig = solviNiaConfig;
        }

        public string BaseUrl(bool includeAppPath)
        {
            return (IsSecure ? "https" : "http") + "://" + HostName + (includeAppPath ? AppPath : "");
        }
    }
}
