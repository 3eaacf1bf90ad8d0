using System;
using BravoNor;

namespace ZTUtilities.Utility
{
    internal class ParseUri
    {
        private const String PATH_DELIMITER = "/";
        private const String LINK_UP = "../";

        static String RemoveFirstPathDelimiterFromRelativePath(String relativeUri)
        {
            if (relativeUri.StartsWith(PATH_DELIMITER))
                relativeUri = relativeUri.Remove(0, PATH_DELIMITER.Length);
            return relativeUri;
        }

        static String IncludePathDelimiter(String uri)
        {
            if (!uri.EndsWith(PATH_DELIMITER))
                uri += PATH_DELIMITER;

            return uri;
        }

        /// <summary>
        /// Each component loses one leading "/" and gains a trailing "/", so "a", "/b" gives
        /// "a/b/"; the result always ends with "/", and an empty list gives an empty string.
        /// </summary>
        public static String CombinePath(params String[] components)
        {
            String combinedPath = String.Empty;

            foreach (String p in components)
            {
                combinedPath += IncludePathDelimiter(RemoveFirstPathDelimiterFromRelativePath(p));
            }

            return combinedPath;
        }

        /// <summary>
        /// Both root getters read the configuration on every call, so a changed setting is picked
        /// up without a restart.
        /// </summary>
        public static String GetHRPortalRootUri()
        {
            return Configuration.GetValue(SectionDef.HRPortal, ParamDef.MasterUrl);
        }

        public static String GetGalnoVoRootUri()
        {
            return Configuration.GetValue(SectionDef.GalnoVo, ParamDef.MasterUrl);
        }

        public static String GetHRPortalUri(String relativePath)
        {
            return GetUri(GetHRPortalRootUri(), relativePath);
        }

        public static String GetGalnoVoUri(String relativePath)
        {
            return GetUri(GetGalnoVoRootUri(), relativePath);
        }

        /// <summary>
        /// Gets the URI from a full or relative path.
        /// </summary>
        /// <param name="servicesRoot">The services root.</param>
        /// <param name="relativePath">The relative path.</param>
        /// <returns></returns>
        public static String GetUri(String servicesRoot, String relativePath)
        {
            //already uri
            if (Uri.IsWellFormedUriString(relativePath, UriKind.Absolute) && !relativePath.StartsWith(PATH_DELIMITER))
                return relativePath;

            //is uri without uri scheme http: only when the first segment names a host by a dotted
            //name or a port, so "images/logo.png" stays a path under the root
            if (!relativePath.StartsWith(Uri.UriSchemeHttp) && relativePath.Split('/', '?')[0].IndexOfAny(new[] { '.', ':' }) > 0 && Uri.IsWellFormedUriString(Uri.UriSchemeHttp + Uri.SchemeDelimiter + relativePath, UriKind.Absolute))
                return (Uri.UriSchemeHttp + Uri.SchemeDelimiter + relativePath);

            // completes relative uri with '../'-if-necessary-and-service-hierarchy
            if (relativePath.StartsWith(PATH_DELIMITER))
            {
                // A path starting with "/" is taken as relative to the parent of the services
                // root, not the host root, so the slash becomes "../".
                relativePath = RemoveFirstPathDelimiterFromRelativePath(relativePath);
                //add '../' for complete the service path
                relativePath = relativePath.Insert(0, LINK_UP);
            }
            // The root gets a dummy last segment so that relative resolution replaces it instead
            // of the root's own last folder; "a/b" + "x" resolves to "a/b/x", and a leading "../"
            // climbs one level above the root.
            servicesRoot = CombinePath(servicesRoot, "fakeRelativePath").TrimEnd('/');
            return new Uri(new Uri(servicesRoot), relativePath).AbsoluteUri;
        }

    }
}
