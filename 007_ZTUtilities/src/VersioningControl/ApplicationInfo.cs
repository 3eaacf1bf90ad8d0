/*
 * Holds one web application's entry as read from a pipe-separated HR portal row: its code,
 * relative path, release version and update version. FillFromHRPortalRow fills the fields, and
 * WebAppAbsolutePath resolves the path against the configured HR portal root through ParseUri.
 * NormalizedVersion builds a compact version text, and Equals compares all four fields.
 */
using System;
using System.Linq;
using CommonUtilities;
using BravoNor;
using ZTUtilities.Logging;
using ZTUtilities.Utility;

namespace ZTUtilities.VersioningControl
{
    class ApplicationInfo : IEquatable<ApplicationInfo>
    {
        WebApp _webApp;
        String _versionRelease = String.Empty;
        String _versionUpdate = String.Empty;
        String _webAppPath;

        public WebApp WebApp
        {
            get { return _webApp; }
            set { _webApp = value; }
        }

        public String VersionRelease
        {
            get { return _versionRelease; }
            set { _versionRelease = value; }
        }

        public String VersionUpdate
        {
            get { return _versionUpdate; }
            set { _versionUpdate = value; }
        }

        public String WebAppPath
        {
            get { return _webAppPath; }
            set { _webAppPath = value; }
        }

        /// <summary>
        /// Resolved on every read from the current configured root, so a change in configuration
        /// shows up at once.
        /// </summary>
        public String WebAppAbsolutePath
        {
            get
            {
                return ParseUri.GetHRPortalUri(_webAppPath);
            }
        }

        public String NormalizedVersion
        {
            get
            {
                // The dots are removed and the update is appended after a dash: release "2.1.0"
                // with update "3" gives "210-3"; with an empty update it gives "210".
                String version = _versionRelease.Replace(".", String.Empty);
                if (_versionUpdate != String.Empty)
                    version = version + "-" + _versionUpdate;

                return version;
            }
        }

        public Boolean FillFromHRPortalRow(String row)
        {
            // Field 0 is the application code and field 1 the path. Fields 3 and 4 are read only
            // when the row has at least five fields (else the versions stay empty), and field 2 is
            // never used.
            var fields = row.Split('|');

            // An unknown code is logged as a warning, returns false and leaves every field
            // unchanged.
            if (!EnumHelper.GetNames(typeof(WebApp)).Contains(fields[0]))
            {
                LogWriter.WriteLogEntry("Unknown web application code " + fields[0], LogLevel.Warning);
                return false;
            }

            _webApp = (WebApp)EnumHelper.GetEnumFromString(typeof(WebApp), fields[0]);
            // Once the code is known, the row must have at least a second field.
            _webAppPath = fields[1];
            if (fields.Length >= 5)
            {
                // With fewer than five fields these are not reset, so a reused instance keeps its
                // earlier versions.
                _versionRelease = fields[3];
                _versionUpdate = fields[4];
            }

            return true;
        }

        public bool Equals(ApplicationInfo other)
        {
            // All four fields are compared as strings, so "2.1" and "2.10" are different versions.
            return _webApp == other.WebApp &&
                    _webAppPath == other.WebAppPath &&
                    _versionRelease == other.VersionRelease &&
                    _versionUpdate == other.VersionUpdate;
        }
    }
}
