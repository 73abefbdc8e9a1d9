/*
 * Supplies the localized texts of the licensing and registration windows. Each property looks up
 * the resource entry of the same name in the embedded Strings resources, through one
 * ResourceManager created on first use, in the culture held by Culture. The Error texts report
 * rejected registration field values, and the TextIndustry texts are industry names.
 */
using System.Globalization;
using System.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources
{
    /// <summary>
    /// The texts of the licensing and registration windows (Strings.resx).
    /// </summary>
    internal class Strings
    {
        private static ResourceManager resourceMan;

        /// <summary>
        /// The manager is created on the first lookup and then reused. Its base name must equal the
        /// embedded resource's full name, or every lookup throws MissingManifestResourceException.
        /// </summary>
        internal static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources.Strings", typeof(Strings).Assembly));

        /// <summary>
        /// Culture is null by default, so lookups use the thread's current UI culture. Setting it
        /// fixes the language of every text in this class.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// GetString returns null for a name that no culture's resources hold, so renaming an entry
        /// in Strings.resx alone makes its property return null rather than fail.
        /// </summary>
        internal static string ErrorValueTooShort => ResourceManager.GetString("ErrorValueTooShort", Culture);
        internal static string ErrorValueTooLong => ResourceManager.GetString("ErrorValueTooLong", Culture);
        internal static string ErrorInvalidEmailSyntax => ResourceManager.GetString("ErrorInvalidEmailSyntax", Culture);
        internal static string ErrorEmailsNotMatching => ResourceManager.GetString("ErrorEmailsNotMatching", Culture);
        internal static string ErrorInvalidLastNameSyntax => ResourceManager.GetString("ErrorInvalidLastNameSyntax", Culture);
        internal static string ErrorInvalidFirstNameSyntax => ResourceManager.GetString("ErrorInvalidFirstNameSyntax", Culture);
        internal static string ErrorInvalidFieldSyntax => ResourceManager.GetString("ErrorInvalidFieldSyntax", Culture);
        internal static string TextIndustryConstruction => ResourceManager.GetString("TextIndustryConstruction", Culture);
        internal static string TextIndustryEducation => ResourceManager.GetString("TextIndustryEducation", Culture);
        internal static string TextIndustryFinance => ResourceManager.GetString("TextIndustryFinance", Culture);
        internal static string TextIndustryGovernment => ResourceManager.GetString("TextIndustryGovernment", Culture);
        internal static string TextIndustryHealthcare => ResourceManager.GetString("TextIndustryHealthcare", Culture);
        internal static string TextIndustryInsurance => ResourceManager.GetString("TextIndustryInsurance", Culture);
        internal static string TextIndustryLegal => ResourceManager.GetString("TextIndustryLegal", Culture);
        internal static string TextIndustryPublicSafety => ResourceManager.GetString("TextIndustryPublicSafety", Culture);
        internal static string TextIndustryRealEstate => ResourceManager.GetString("TextIndustryRealEstate", Culture);
        internal static string TextIndustrySalesPeople => ResourceManager.GetString("TextIndustrySalesPeople", Culture);
        internal static string TextIndustryOther => ResourceManager.GetString("TextIndustryOther", Culture);
    }
}
