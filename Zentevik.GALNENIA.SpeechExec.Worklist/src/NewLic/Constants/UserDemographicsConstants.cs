/*
 * Holds fixed lookup data for a registration form: the key names of its fields, the name and code
 * pairs offered in its country, state or province and industry pick lists, and a table that turns
 * an industry value into a short code. Nothing here runs logic; the arrays and the dictionary are
 * built once, when the class is first touched, and then shared by every reader. Codes repeat
 * across lists, as the notes on each list show, so a code only has a meaning together with the
 * list it was taken from.
 */
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources;
using System.Collections.Generic;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Constants
{
    /// <summary>
    /// Has only static and const members, so an instance carries no data of its own. The fields are
    /// readonly, so the references cannot be replaced, but any code that reaches the entries inside
    /// the arrays and the dictionary can still change them, and every later reader would see that
    /// change.
    /// </summary>
    public class UserDemographicsConstants
    {
        /// <summary>
        /// This is a bare file name with no folder part. Used as a path on its own, it resolves
        /// against the process's current directory, so a folder has to be joined to it before the
        /// file can be opened anywhere else.
        /// </summary>
        public const string ProductInfoXmlFileName = "ProductInfo.seprodinfo";

        /// <summary>
        /// These are the key names for the registration fields. Each value is the plain field name:
        /// for example, RegInfoEmailField is "Email" and RegInfoCountryCodeField is "CountryCode".
        /// Code that writes a field and code that reads it agree as long as both use these
        /// constants rather than typing the text.
        /// </summary>
        public const string RegInfoEmailField = "Email";
        public const string RegInfoPhoneNrField = "PhoneNr";
        public const string RegInfoAddressField = "Address";
        public const string RegInfoFirstNameField = "FirstName";
        public const string RegInfoLastNameField = "LastName";
        public const string RegInfoZipCodeField = "ZipCode";
        public const string RegInfoCityField = "City";
        public const string RegInfoCompanyField = "Company";
        public const string RegInfoCountryCodeField = "CountryCode";
        public const string RegInfoStateProvinceField = "StateProvince";
        public const string RegInfoIndustryCodeField = "IndustryCode";
        public const string RegInfoPlaceOfPurchaseField = "PlaceOfPurchase";
        /// <summary>
        /// These two constant names have no Field suffix, but their values follow the same pattern:
        /// the text equals the name after the RegInfo prefix.
        /// </summary>
        public const string RegInfoAcceptActivationStorage = "AcceptActivationStorage";
        public const string RegInfoAcceptSupportPurposes = "AcceptSupportPurposes";

        /// <summary>
        /// Country pick list with 45 entries, each pairing a literal text of the TextCountry form
        /// with a code. Unlike Industries, the first argument is passed as written here rather than
        /// read from Strings. The entry with code OT comes last, so a list shown in array order
        /// ends with it. Several codes also appear in the state lists: CA is a country here and
        /// California in UsaStates, and AR is a country here and Arkansas there. A country code and
        /// a state code therefore cannot share one field without losing which list they came from.
        /// </summary>
        public static readonly SpExec.Property.Interface.SelectableEnumValuePair[] Countries = new SpExec.Property.Interface.SelectableEnumValuePair[]{
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryAustralia", "AU"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryAustria", "AT"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryArgentina", "AR"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryBelgium", "BE"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryBulgaria", "BG"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryBrazil", "BR"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryCanada", "CA"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryChile", "CL"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryChina", "CN"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryCzechRepublic", "CZ"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryDenmark", "DK"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryFinland", "FI"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryFrance", "FR"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryGermany", "DE"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryGreece", "GR"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryHongKong", "HK"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryHungary", "HU"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryIndia", "IN"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryItaly", "IT"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryIreland", "IR"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryIsrael", "IL"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryJapan", "JP"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryKorea", "KO"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryMexico", "MX"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryNetherlands", "NL"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryNewZealand", "NZ"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryNorway", "NO"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryPakistan", "PK"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryPeru", "PE"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryPoland", "PL"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryPortugal", "PO"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryRomania", "RO"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryRussianFederation", "RU"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountrySlovakia", "SK"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountrySlovenia", "SL"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountrySouthAfrica", "ZA"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountrySpain", "ES"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountrySweden", "SW"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountrySwitzerland", "CH"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryTaiwan", "TW"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryTurkey", "TU"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryUnitedKingdom", "UK"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryUnitedStates", "US"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryVenezuela", "VE"),
            new SpExec.Property.Interface.SelectableEnumValuePair("TextCountryOther", "OT"),
            };

        /// <summary>
        /// A one-element list whose single pair has an empty text and an empty code. A pick list
        /// bound to it offers one blank choice instead of no choices, so selecting its first item
        /// is still valid.
        /// </summary>
        public static readonly SpExec.Property.Interface.SelectableEnumValuePair[] EmptyState = new SpExec.Property.Interface.SelectableEnumValuePair[]{
            new SpExec.Property.Interface.SelectableEnumValuePair("", "")
            };

        /// <summary>
        /// The 50 US states in alphabetical order of name, each with a two-letter code; no entry
        /// exists outside these 50. The codes overlap with Countries: DE is Delaware here and
        /// Germany there, and IN is Indiana here and India there. WA is also shared with
        /// AustraliaStates.
        /// </summary>
        public static readonly SpExec.Property.Interface.SelectableEnumValuePair[] UsaStates = new SpExec.Property.Interface.SelectableEnumValuePair[]{
            new SpExec.Property.Interface.SelectableEnumValuePair("Alabama", "AL"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Alaska", "AK"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Arizona", "AZ"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Arkansas", "AR"),
            new SpExec.Property.Interface.SelectableEnumValuePair("California", "CA"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Colorado", "CO"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Connecticut", "CT"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Delaware", "DE"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Florida", "FL"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Georgia", "GA"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Hawaii", "HI"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Idaho", "ID"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Illinois", "IL"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Indiana", "IN"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Iowa", "IA"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Kansas", "KS"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Kentucky", "KY"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Louisiana", "LA"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Maine", "ME"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Maryland", "MD"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Massachusetts", "MA"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Michigan", "MI"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Minnesota", "MN"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Mississippi", "MS"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Missouri", "MO"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Montana", "MT"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Nebraska", "NE"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Nevada", "NV"),
            new SpExec.Property.Interface.SelectableEnumValuePair("New Hampshire", "NH"),
            new SpExec.Property.Interface.SelectableEnumValuePair("New Jersey", "NJ"),
            new SpExec.Property.Interface.SelectableEnumValuePair("New Mexico", "NM"),
            new SpExec.Property.Interface.SelectableEnumValuePair("New York", "NY"),
            new SpExec.Property.Interface.SelectableEnumValuePair("North Carolina", "NC"),
            new SpExec.Property.Interface.SelectableEnumValuePair("North Dakota", "ND"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Ohio", "OH"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Oklahoma", "OK"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Oregon", "OR"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Pennsylvania", "PA"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Rhode Island", "RI"),
            new SpExec.Property.Interface.SelectableEnumValuePair("South Carolina", "SC"),
            new SpExec.Property.Interface.SelectableEnumValuePair("South Dakota", "SD"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Tennessee", "TN"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Texas", "TX"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Utah", "UT"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Vermont", "VT"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Virginia", "VA"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Washington", "WA"),
            new SpExec.Property.Interface.SelectableEnumValuePair("West Virginia", "WV"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Wisconsin", "WI"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Wyoming", "WY"),
            };

        /// <summary>
        /// The 13 Canadian provinces and territories, not sorted by name, each with a two-letter
        /// code. NT is also the code for Northern Territory in AustraliaStates, and PE, SK and NL
        /// also appear in Countries. A lookup by code alone can therefore return the wrong region
        /// unless the list is first chosen from the selected country.
        /// </summary>
        public static readonly SpExec.Property.Interface.SelectableEnumValuePair[] CanadaStates = new SpExec.Property.Interface.SelectableEnumValuePair[]{
            new SpExec.Property.Interface.SelectableEnumValuePair("Alberta", "AB"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Manitoba", "MB"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Northwest Territories", "NT"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Prince Edward Island", "PE"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Quebec", "QC"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Saskatchewan", "SK"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Yukon", "YT"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Nunavut", "NU"),
            new SpExec.Property.Interface.SelectableEnumValuePair("British Columbia", "BC"),
            new SpExec.Property.Interface.SelectableEnumValuePair("New Brunswick", "NB"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Newfoundland and Labrador", "NL"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Ontario", "ON"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Nova Scotia", "NS")
            };

        /// <summary>
        /// The 8 Australian states and territories. Their codes are two or three letters long, for
        /// example NSW and VIC, so anything that stores or checks a state code cannot assume a
        /// length of two.
        /// </summary>
        public static readonly SpExec.Property.Interface.SelectableEnumValuePair[] AustraliaStates = new SpExec.Property.Interface.SelectableEnumValuePair[]{
            new SpExec.Property.Interface.SelectableEnumValuePair("Australian Capital Territory", "ACT"),
            new SpExec.Property.Interface.SelectableEnumValuePair("New South Wales", "NSW"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Northern Territory", "NT"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Queensland", "QLD"),
            new SpExec.Property.Interface.SelectableEnumValuePair("South Australia", "SA"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Tasmania", "TAS"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Victoria", "VIC"),
            new SpExec.Property.Interface.SelectableEnumValuePair("Western Australia", "WA")
            };


        /// <summary>
        /// Industry pick list with 11 entries. Unlike the other lists, the display text is read
        /// from Strings once, when the class is initialized. Whatever Strings returned at that
        /// moment is kept, and a later change of UI culture does not update it. The second value is
        /// a plain English name that is also the key into IndustryCodes, and each of the 11 names
        /// has a matching key there.
        /// </summary>
        public static readonly SpExec.Property.Interface.SelectableEnumValuePair[] Industries = new SpExec.Property.Interface.SelectableEnumValuePair[]{
            new SpExec.Property.Interface.SelectableEnumValuePair(Strings.TextIndustryConstruction, "Construction"),
            new SpExec.Property.Interface.SelectableEnumValuePair(Strings.TextIndustryEducation, "Education"),
            new SpExec.Property.Interface.SelectableEnumValuePair(Strings.TextIndustryFinance, "Finance"),
            new SpExec.Property.Interface.SelectableEnumValuePair(Strings.TextIndustryGovernment, "Government"),
            new SpExec.Property.Interface.SelectableEnumValuePair(Strings.TextIndustryHealthcare, "Healthcare"),
            new SpExec.Property.Interface.SelectableEnumValuePair(Strings.TextIndustryInsurance, "Insurance"),
            new SpExec.Property.Interface.SelectableEnumValuePair(Strings.TextIndustryLegal, "Legal"),
            new SpExec.Property.Interface.SelectableEnumValuePair(Strings.TextIndustryPublicSafety, "Public Safety"),
            new SpExec.Property.Interface.SelectableEnumValuePair(Strings.TextIndustryRealEstate, "Real Estate"),
            new SpExec.Property.Interface.SelectableEnumValuePair(Strings.TextIndustrySalesPeople, "Sales People"),
            new SpExec.Property.Interface.SelectableEnumValuePair(Strings.TextIndustryOther, "Other")
            };

        /// <summary>
        /// Maps an industry name from Industries to a two-letter code. The mapping is not one to
        /// one: Education, Real Estate and Other all give OT, so the industry cannot be recovered
        /// from the code. Keys use the default case-sensitive comparer, so "Public Safety" matches
        /// but "public safety" does not. A name outside the 11 keys makes the indexer throw
        /// KeyNotFoundException, while TryGetValue returns false. A duplicate key added to this
        /// initializer would throw when the class is first initialized.
        /// </summary>
        public static readonly Dictionary<string, string> IndustryCodes = new Dictionary<string, string>
        {
            { "Construction", "AB" },
            { "Education", "OT" },
            { "Finance", "BA" },
            { "Government", "GO" },
            { "Healthcare", "ME" },
            { "Insurance", "IN" },
            { "Legal", "LE" },
            { "Public Safety", "PU" },
            { "Real Estate", "OT" },
            { "Sales People", "CO" },
            { "Other", "OT" }

        };
    }
}
