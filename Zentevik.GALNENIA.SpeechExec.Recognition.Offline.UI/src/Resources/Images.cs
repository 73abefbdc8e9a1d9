/*
 * Gives the offline recognition UI typed access to seven small bitmaps stored in the assembly's
 * Images resource. One ResourceManager, created on first use, serves every property. Each getter
 * asks that manager for an object under a fixed key and casts the result to Bitmap. The static
 * Culture value is passed to every lookup, so setting it before reading an image selects a
 * culture-specific variant when one exists.
 */
using Microsoft.Win32;
using Zentevik.GALNENIA.SpeechExec;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Resources
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Images
    {
        /// <summary>
        /// Stays null until the ResourceManager getter first runs; after that, every image lookup
        /// reuses this instance.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Null by default, in which case ResourceManager lookups fall back to the current UI
        /// culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Images()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    // The base name must match the embedded resource's full name, which is the
                    // namespace plus Images, or the lookups cannot locate the resource set.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Resources.Images", typeof(Images).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                // Because the field is static, this changes the culture for all later image reads
                // in the assembly; images already fetched keep the variant they had.
                resourceCulture = value;
            }
        }

        internal static global::System.Drawing.Bitmap SRInternalCategoryActiveSmall
        {
            get
            {
                // GetObject yields null for a key that is absent from the resource set, and the
                // cast then passes null through; a non-bitmap entry under this key would make the
                // cast throw InvalidCastException.
                object obj = ResourceManager.GetObject("SRInternalCategoryActiveSmall", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap SRInternalCategoryFinishedSmall
        {
            get
            {
                object obj = ResourceManager.GetObject("SRInternalCategoryFinishedSmall", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap SRInternalCategoryRejectedSmall
        {
            get
            {
                object obj = ResourceManager.GetObject("SRInternalCategoryRejectedSmall", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap SRInternalTaskDeleteSmall
        {
            get
            {
                object obj = ResourceManager.GetObject("SRInternalTaskDeleteSmall", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap SRInternalTaskRefreshSmall
        {
            get
            {
                object obj = ResourceManager.GetObject("SRInternalTaskRefreshSmall", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap SRInternalTaskRequeueAllSmall
        {
            get
            {
                object obj = ResourceManager.GetObject("SRInternalTaskRequeueAllSmall", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap SRInternalTaskRequeueSmall
        {
            get
            {
                object obj = ResourceManager.GetObject("SRInternalTaskRequeueSmall", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
