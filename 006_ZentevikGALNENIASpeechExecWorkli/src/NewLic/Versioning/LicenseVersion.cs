/*
 * Wraps a license version string that must start with a one- or two-digit major number, a dot and
 * a digit. It gives that string value equality: ==, !=, Equals and GetHashCode all rely on Version
 * alone, so two instances built from the same text are interchangeable, including as dictionary
 * keys.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Versioning
{
    public class LicenseVersion
    {
        private const int VersionStringLength = 3;
        private const char VersionSeparator = '.';

        public LicenseVersion(string version)
        {
            Trace.LogEnter(this.GetType().Name, MethodBase.GetCurrentMethod().Name, "{0}", version);
            // Only the start of the string is checked: 1.0 and 12.3 pass, while 0.5, 1 and 123.4
            // throw. A null version makes Regex.IsMatch throw ArgumentNullException.
            if (!Regex.IsMatch(version, @"^([1-9][0-9]?\.[0-9])", RegexOptions.IgnoreCase))
            {
                throw new IncorrectVersionNumberException("Incorrect license version number format: " + version );
            }

            Version = version;

        }

        public string Version { get; private set; }

        public static bool operator ==(LicenseVersion a, LicenseVersion b)
        {
            // If both are null, return true.
            if (Object.Equals(a, null) && Object.Equals(b, null))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (Object.Equals(a, null) || Object.Equals(b, null))
            {
                return false;
            }

            return a.Version == b.Version;
        }


        public static bool operator !=(LicenseVersion a, LicenseVersion b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            // Any argument that is not a LicenseVersion becomes null here, and == then returns
            // false because this instance is never null.
            var licVer = obj as LicenseVersion;
            return this == licVer;
        }

        public override int GetHashCode()
        {
            return Version != null ? Version.GetHashCode() : 0;
        }

    }
}
