using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model.XmlModel
{
    /// <summary>
    /// A registration as the registration service takes it: product key, product, advertising
    /// consent and the user demographics fields.
    /// </summary>
    [XmlRoot("Registration")]
    public class RegistrationRecord
    {
        /// <summary>The product key of the activated product.</summary>
        public string ProductKey { get; set; }

        /// <summary>The product id (D, T, PD or PT).</summary>
        public string Product { get; set; }

        /// <summary>The user agreed to receive news.</summary>
        public bool AcceptAdvertisements { get; set; }

        /// <summary>The demographics fields.</summary>
        [XmlArray("Fields"), XmlArrayItem("Field")]
        public List<RegistrationField> Fields { get; set; } = new List<RegistrationField>();

        /// <summary>The record as XML.</summary>
        public string ToXml()
        {
            var serializer = new XmlSerializer(typeof(RegistrationRecord));
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, this);
                return writer.ToString();
            }
        }
    }

    /// <summary>
    /// One demographics field of a registration.
    /// </summary>
    public class RegistrationField
    {
        /// <summary>The field name (e.g. Email).</summary>
        [XmlAttribute("K")]
        public string Key { get; set; }

        /// <summary>The value.</summary>
        [XmlAttribute("V")]
        public string Value { get; set; }
    }
}
