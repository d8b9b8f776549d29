/*
 * Gives access to three localized status strings. GetResourceManager builds one ResourceManager on
 * first use and keeps it in a static field. It is built from a base name that
 * ResourceStore.ResolveString yields and from this class's assembly. Each StatusMessage method
 * resolves its own resource name and fetches it in the culture held by SetCulture. When that
 * culture is null, GetString uses the current UI culture.
 */
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Diagnostics;

    [System.Diagnostics.DebuggerNonUserCode()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class StatusMessages
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// Has an empty body, since every lookup member is static.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal StatusMessages()
        {
        }

        public static global::System.Resources.ResourceManager GetResourceManager()
        {
            if (object.ReferenceEquals(resourceMan, null))
            {
                // The base name comes from key -415587300, and the manager is created only while
                // the field is still null.
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(ResourceStore.ResolveString(-415587300), typeof(StatusMessages).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
        
        public static global::System.Globalization.CultureInfo GetCulture()
        {
            return resourceCulture;
        }

        public static void SetCulture(global::System.Globalization.CultureInfo value)
        {
            resourceCulture = value;
        }

        /// <summary>
        /// Returns null when no resource has the resolved name.
        /// </summary>
        public static string StatusMessage001()
        {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415587124), resourceCulture);
        }

        public static string StatusMessage002()
        {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415587116), resourceCulture);
        }

        public static string StatusMessage003()
        {
            return GetResourceManager().GetString(ResourceStore.ResolveString(-415587077), resourceCulture);
        }
    }
