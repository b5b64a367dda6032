/*
 * Wraps an upper-cased product key string and derives from it the license version, demo markers
 * and validity for a product. The key has a fixed 31-character layout: a four-letter prefix, a
 * three-character version at positions 5 to 7, dash-separated blocks, and a final two-character
 * checksum. IsValidForProduct checks, in order, that the version is supported, that the prefix
 * names a known product, the block layout, that the prefix fits the requested product, and last
 * the checksum through the nested HashCalculator.
 */
using System.Text.RegularExpressions;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Constants;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Versioning;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model
{
    public class ProductKey
    {
        public ProductKey(string key)
        {
            Trace.LogEnter();
            // Upper-casing makes later prefix checks and checksum comparisons case-independent. A
            // null key becomes empty, so Key is never null.
            Key     = key?.ToUpper() ?? "";
            Version = GetLicenseVersion();
        }

        #region Private Methods

        /// <summary>
        /// Returns null for a key of the wrong length or unparsable version text. A parsed version
        /// is replaced by the equal instance from the known current or old version lists, so
        /// callers get the shared objects when one exists.
        /// </summary>
        private LicenseVersion GetLicenseVersion()
        {
            Trace.LogEnter();
            if (Key.Length != KEY_LENGTH)
            {
                return null;
            }
            // Digits "052" give "05" with the zero trimmed, so the version text is "5.2".
            string versionString = Key.Substring(VERSION_START_POS, VERSION_LENGTH);
            try
            {
                LicenseVersion licVersion = new LicenseVersion(
                    versionString.Substring(0, 2).TrimStart('0') + "." +
                    versionString[2]);

                foreach (var existingVersionNumber in ExistingVersionsOfProducts.I.ExistingVersionNumbers)
                {
                    if (licVersion == existingVersionNumber)
                        return existingVersionNumber;
                }

                foreach (var versionNumber in ExistingVersionsOfProducts.I.OldVersionNumbers)
                {
                    if (licVersion == versionNumber)
                        return versionNumber;
                }

                return licVersion;
            }
            catch
            {
                return null;
            }
        }

        #endregion

        #region Public Methods & Properties
        /// <summary>
        /// A 4-char prefix, dash, 3-char version, four dash-led 4-char blocks and a dash-led 2-char
        /// checksum add up to 8 + 20 + 3 = 31.
        /// </summary>
        public const int KEY_LENGTH = 31;

        private const int VERSION_START_POS = 5;
        private const int VERSION_LENGTH = 3;
        private const int HASH_CODE_LENGTH = 2;

        public virtual ProductKeyValidationResult IsValidForProduct(ProductName productName)
        {
            Trace.LogEnter();
            return IsValidForProduct(productName, false);
        }

        /// <summary>
        /// isDemoProductKey lets a demo key with a BI prefix be accepted for the matching CO
        /// product.
        /// </summary>
        public virtual ProductKeyValidationResult IsValidForProduct(ProductName productName, bool isDemoProductKey)
        {
            Trace.LogEnter();

            if (!ExistingVersionsOfProducts.I.IsLicenseVersionSupported(Version))
            {
                return ProductKeyValidationResult.InvalidKey;
            }

            bool validPrefix = false;
            foreach (ProductName en in (ProductName[])typeof(ProductName).GetEnumValues())
            {
                if (Key.StartsWith(en.ToString()))
                {
                    validPrefix = true;
                    break;
                }
            }

            if (validPrefix == false)
            {
                return ProductKeyValidationResult.InvalidKey;
            }
            // From index 8 on, the key must show four dash-led blocks of four letters or digits
            // and a final dash-led block of two.
            if (System.Text.RegularExpressions.Regex.IsMatch(Key.Substring(8), "(-[0-9A-Z]{4}-[0-9A-Z]{4}-[0-9A-Z]{4}-[0-9A-Z]{4}-[0-9A-Z]{2})", RegexOptions.IgnoreCase) == false)
            {
                return ProductKeyValidationResult.InvalidKey;
            }

            // The prefix is accepted in three cases: the key starts with the product name; it
            // starts with the name that UpdateProductRelations maps the product to; or, for a demo
            // key of a product ending in CO, the first two letters match and the next two are BI.
            // For example, a PDBI demo key is accepted for PDCO.
            if (!Key.StartsWith(productName.ToString()) &&
                !(ExistingVersionsOfProducts.I.UpdateProductRelations.ContainsKey(productName) &&
                  Key.StartsWith(ExistingVersionsOfProducts.I.UpdateProductRelations[productName].ToString())) &&
                !(productName.ToString().EndsWith(CO_PK_INDICATOR) &&
                  isDemoProductKey &&
                  productName.ToString().Substring(0, 2) == Key.Substring(0, 2) &&
                  Key.Substring(2, 2) == BI_PK_INDICATOR))
            {
                return ProductKeyValidationResult.InvalidPrefix;
            }

            // The checksum runs last, so it is reached only by keys whose layout is already
            // correct.
            HashCalculator hashCalculator = ObjectFactory.GetInstance<HashCalculator>();
            return hashCalculator.IsHashCodeValidInProductKey(Key) ? ProductKeyValidationResult.Valid : ProductKeyValidationResult.InvalidKey;
        }

        #endregion

        #region Private Constants

        private const char DEMO_PK_INDICATOR_CHAR = 'D';
        private const string BI_PK_INDICATOR = "BI";
        private const string CO_PK_INDICATOR = "CO";

        #endregion

        /// <summary>
        /// Compares the key, ignoring case, with the fixed common demo keys for the given type. PD
        /// and PT each have two such keys, SD and ST one each, and any other type gives false.
        /// </summary>
        public virtual bool IsCommonDemoKeyForProductType(ProductType productType)
        {
            Trace.LogEnter("productType = {0}", productType);
            switch (productType)
            {
                case ProductType.PD:
                    return string.Compare(ProDictateCommonDemoKey, Key, true) == 0 ||
                           string.Compare(ProDictateWithDragonCommonDemoKey, Key, true) == 0;
                case ProductType.PT:
                    return string.Compare(ProTranscribeCommonDemoKey, Key, true) == 0 ||
                           string.Compare(ProTranscribeWithDragonCommonDemoKey, Key, true) == 0;
                case ProductType.SD:
                    return string.Compare(DictateCommonDemoKey, Key, true) == 0;
                case ProductType.ST:
                    return string.Compare(TranscribeCommonDemoKey, Key, true) == 0;
            }

            return false;
        }

        private const string  DictateCommonDemoKey           = "SDBI-100-DFGY-22AV-HN31-XW3J-53";
        private const string  ProDictateCommonDemoKey        = "PDCO-100-D4FG-26V5-8NWQ-2DFG-6B";
        private const string  ProDictateWithDragonCommonDemoKey = "PDDR-100-D9UW-Q2J7-RL98-GANY-PQ";
        private const string  TranscribeCommonDemoKey        = "STBI-100-DGFA-64BS-513N-48AN-85";
        private const string  ProTranscribeCommonDemoKey     = "PTCO-100-D7HB-55FA-9LKM-32BS-DP";
        private const string ProTranscribeWithDragonCommonDemoKey = "PTDR-100-D98A-62N3-479A-3BD2-5P";

        public virtual bool IsDemoProductKey
        {
            get 
            { 
                // The demo marker is the first character of the first block after the version, at
                // index 9.
                return this.Key.Length == KEY_LENGTH && this.Key[9] == DEMO_PK_INDICATOR_CHAR;
            }
        }

        public virtual LicenseVersion Version { get; private set; }

        public string Key { get; internal set; }

        internal class HashCalculator
        {
            #region Internal Methods

            internal virtual bool IsHashCodeValidInProductKey(string productKey)
            {
                Trace.LogEnter();
                // The last three characters are removed, the dash and the two checksum characters,
                // so a 31-character key hashes its first 28 characters.
                string pkWithoutHash = productKey.Substring(0, productKey.Length - HASH_CODE_LENGTH - 1);
                string hash = productKey.Substring(productKey.Length - HASH_CODE_LENGTH);
                string shouldBeHash = CalculateTwoCharHash(pkWithoutHash);
                return hash == shouldBeHash;
            }

            #endregion
            #region Misc. Private Functions Needed for the 2-char Hash Code Calculation

            private string CalculateTwoCharHash(string productKeyWithoutHash)
            {
                Trace.LogEnter();
                uint result32 = CalculateHash(productKeyWithoutHash);

                uint result16 = result32;
                // Folds the 32-bit hash to 16 bits by XOR-ing its upper half into its lower half.
                // Bits 5 to 9 and bits 0 to 4 then become the two characters, and bits 10 to 15
                // are not used.
                result16 = (result16 ^ (result16 >> 16)) & 0xFFFF;

                string result = "";
                uint nextChar = ((result16 >> 5) & 0x1F);
                result += ConvertNumberToAlphanum(nextChar);
                nextChar = (result16 & 0x1F);
                result += ConvertNumberToAlphanum(nextChar);
                return result;
            }

            private uint CalculateHash(string HashString)
            {
                Trace.LogEnter();
                uint hash;
                int i;
                int hashStringLen;

                hashStringLen = HashString.Length;
                // The offset basis and the XOR-then-multiply step match the 32-bit FNV-1a hash.
                // Each char contributes its UTF-16 value, and the multiplication wraps around at
                // 32 bits.
                hash = 0x811C9DC5;

                for (i = 0; i < hashStringLen; i++)
                {
                    hash = hash ^ (HashString[i]);  //implicit widening conversion! char->uint
                    hash = hash * 0x1000193;
                }

                return (hash);
            }

            /// <summary>
            /// Maps 0 to 9 to the digits and 10 to 31 to the letters 'A' to 'V'. For example, 10
            /// gives "A" and 31 gives "V".
            /// </summary>
            private string ConvertNumberToAlphanum(uint InputNumber)
            {
                Trace.LogEnter("{0}", InputNumber);
                if (InputNumber < 10)
                {
                    return InputNumber.ToString();
                }
                else
                {
                    return (char)('A' + (InputNumber - 10)) + "";
                }
            }

            #endregion
        }
    }
}
