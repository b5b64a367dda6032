using System.Collections.Generic;
using System.Linq;
using SpExec.Property.DataTypes;

namespace SpExec.Property.UI.UserProperty
{
    /// <summary>
    /// Choice lists of the user registration form: countries, states and provinces, industries.
    /// </summary>
    public static class UserDemographicsConstants
    {
        /// <summary>Prefix of the resource key that names a country: CountryNameKeyPrefix + "DE".</summary>
        public const string CountryNameKeyPrefix = "Country_";

        /// <summary>
        /// ISO 3166 two-letter codes of the countries offered, in code order.
        /// </summary>
        private const string CountryCodes =
            "AD AE AF AG AI AL AM AO AQ AR AS AT AU AW AX AZ BA BB BD BE BF BG BH BI BJ BL BM BN BO"
            + " BQ BR BS BT BV BW BY BZ CA CC CD CF CG CH CI CK CL CM CN CO CR CU CV CW CX CY CZ DE"
            + " DJ DK DM DO DZ EC EE EG EH ER ES ET FI FJ FK FM FO FR GA GB GD GE GF GG GH GI GL GM"
            + " GN GP GQ GR GS GT GU GW GY HK HM HN HR HT HU ID IE IL IM IN IO IQ IR IS IT JE JM JO"
            + " JP KE KG KH KI KM KN KP KR KW KY KZ LA LB LC LI LK LR LS LT LU LV LY MA MC MD ME MF"
            + " MG MH MK ML MM MN MO MP MQ MR MS MT MU MV MW MX MY MZ NA NC NE NF NG NI NL NO NP NR"
            + " NU NZ OM PA PE PF PG PH PK PL PM PN PR PS PT PW PY QA RE RO RS RU RW SA SB SC SD SE"
            + " SG SH SI SJ SK SL SM SN SO SR SS ST SV SX SY SZ TC TD TF TG TH TJ TK TL TM TN TO TR"
            + " TT TV TW TZ UA UG UM US UY UZ VA VC VE VG VI VN VU WF WS YE YT ZA ZM ZW";

        /// <summary>
        /// The countries: the value is the two-letter code, the display value the resource key of
        /// the country's name (CountryNameKeyPrefix + code), resolved by the caller in the UI
        /// language.
        /// </summary>
        public static readonly SelectableEnumValuePair[] Countries = CountryCodes.Split(' ')
            .Select(code => new SelectableEnumValuePair(CountryNameKeyPrefix + code, code))
            .ToArray();

        /// <summary>The only choice where a country has no state list: empty text and value.</summary>
        public static readonly SelectableEnumValuePair[] EmptyState = new[]
        {
            new SelectableEnumValuePair(string.Empty, string.Empty)
        };

        /// <summary>States of the United States (and the District of Columbia) by postal code.</summary>
        public static readonly SelectableEnumValuePair[] UsaStates = new[]
        {
            new SelectableEnumValuePair("Alabama", "AL"),
            new SelectableEnumValuePair("Alaska", "AK"),
            new SelectableEnumValuePair("Arizona", "AZ"),
            new SelectableEnumValuePair("Arkansas", "AR"),
            new SelectableEnumValuePair("California", "CA"),
            new SelectableEnumValuePair("Colorado", "CO"),
            new SelectableEnumValuePair("Connecticut", "CT"),
            new SelectableEnumValuePair("Delaware", "DE"),
            new SelectableEnumValuePair("District of Columbia", "DC"),
            new SelectableEnumValuePair("Florida", "FL"),
            new SelectableEnumValuePair("Georgia", "GA"),
            new SelectableEnumValuePair("Hawaii", "HI"),
            new SelectableEnumValuePair("Idaho", "ID"),
            new SelectableEnumValuePair("Illinois", "IL"),
            new SelectableEnumValuePair("Indiana", "IN"),
            new SelectableEnumValuePair("Iowa", "IA"),
            new SelectableEnumValuePair("Kansas", "KS"),
            new SelectableEnumValuePair("Kentucky", "KY"),
            new SelectableEnumValuePair("Louisiana", "LA"),
            new SelectableEnumValuePair("Maine", "ME"),
            new SelectableEnumValuePair("Maryland", "MD"),
            new SelectableEnumValuePair("Massachusetts", "MA"),
            new SelectableEnumValuePair("Michigan", "MI"),
            new SelectableEnumValuePair("Minnesota", "MN"),
            new SelectableEnumValuePair("Mississippi", "MS"),
            new SelectableEnumValuePair("Missouri", "MO"),
            new SelectableEnumValuePair("Montana", "MT"),
            new SelectableEnumValuePair("Nebraska", "NE"),
            new SelectableEnumValuePair("Nevada", "NV"),
            new SelectableEnumValuePair("New Hampshire", "NH"),
            new SelectableEnumValuePair("New Jersey", "NJ"),
            new SelectableEnumValuePair("New Mexico", "NM"),
            new SelectableEnumValuePair("New York", "NY"),
            new SelectableEnumValuePair("North Carolina", "NC"),
            new SelectableEnumValuePair("North Dakota", "ND"),
            new SelectableEnumValuePair("Ohio", "OH"),
            new SelectableEnumValuePair("Oklahoma", "OK"),
            new SelectableEnumValuePair("Oregon", "OR"),
            new SelectableEnumValuePair("Pennsylvania", "PA"),
            new SelectableEnumValuePair("Rhode Island", "RI"),
            new SelectableEnumValuePair("South Carolina", "SC"),
            new SelectableEnumValuePair("South Dakota", "SD"),
            new SelectableEnumValuePair("Tennessee", "TN"),
            new SelectableEnumValuePair("Texas", "TX"),
            new SelectableEnumValuePair("Utah", "UT"),
            new SelectableEnumValuePair("Vermont", "VT"),
            new SelectableEnumValuePair("Virginia", "VA"),
            new SelectableEnumValuePair("Washington", "WA"),
            new SelectableEnumValuePair("West Virginia", "WV"),
            new SelectableEnumValuePair("Wisconsin", "WI"),
            new SelectableEnumValuePair("Wyoming", "WY")
        };

        /// <summary>Provinces and territories of Canada by postal code.</summary>
        public static readonly SelectableEnumValuePair[] CanadaStates = new[]
        {
            new SelectableEnumValuePair("Alberta", "AB"),
            new SelectableEnumValuePair("British Columbia", "BC"),
            new SelectableEnumValuePair("Manitoba", "MB"),
            new SelectableEnumValuePair("New Brunswick", "NB"),
            new SelectableEnumValuePair("Newfoundland and Labrador", "NL"),
            new SelectableEnumValuePair("Nova Scotia", "NS"),
            new SelectableEnumValuePair("Northwest Territories", "NT"),
            new SelectableEnumValuePair("Nunavut", "NU"),
            new SelectableEnumValuePair("Ontario", "ON"),
            new SelectableEnumValuePair("Prince Edward Island", "PE"),
            new SelectableEnumValuePair("Quebec", "QC"),
            new SelectableEnumValuePair("Saskatchewan", "SK"),
            new SelectableEnumValuePair("Yukon", "YT")
        };

        /// <summary>States and territories of Australia by abbreviation.</summary>
        public static readonly SelectableEnumValuePair[] AustraliaStates = new[]
        {
            new SelectableEnumValuePair("Australian Capital Territory", "ACT"),
            new SelectableEnumValuePair("New South Wales", "NSW"),
            new SelectableEnumValuePair("Northern Territory", "NT"),
            new SelectableEnumValuePair("Queensland", "QLD"),
            new SelectableEnumValuePair("South Australia", "SA"),
            new SelectableEnumValuePair("Tasmania", "TAS"),
            new SelectableEnumValuePair("Victoria", "VIC"),
            new SelectableEnumValuePair("Western Australia", "WA")
        };

        /// <summary>Industries (fields of profession) by their stored value.</summary>
        public static readonly SelectableEnumValuePair[] Industries = new[]
        {
            new SelectableEnumValuePair("Healthcare", "HEALTHCARE"),
            new SelectableEnumValuePair("Legal", "LEGAL"),
            new SelectableEnumValuePair("Insurance", "INSURANCE"),
            new SelectableEnumValuePair("Government and public administration", "GOVERNMENT"),
            new SelectableEnumValuePair("Police and law enforcement", "LAW_ENFORCEMENT"),
            new SelectableEnumValuePair("Banking and finance", "FINANCE"),
            new SelectableEnumValuePair("Education", "EDUCATION"),
            new SelectableEnumValuePair("Transcription services", "TRANSCRIPTION"),
            new SelectableEnumValuePair("Real estate", "REAL_ESTATE"),
            new SelectableEnumValuePair("Business and consulting", "BUSINESS"),
            new SelectableEnumValuePair("Other", "OTHER")
        };

        /// <summary>
        /// Field-of-profession code of each industry value, numbered in the order of
        /// <see cref="Industries"/> ("01", "02", ...).
        /// </summary>
        public static readonly Dictionary<string, string> IndustryCodes = Industries
            .Select((industry, index) => new { Value = (string)industry.Value, Code = (index + 1).ToString("00") })
            .ToDictionary(x => x.Value, x => x.Code);
    }
}
