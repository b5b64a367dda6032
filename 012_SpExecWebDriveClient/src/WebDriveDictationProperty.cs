/*
 * Carries the names belonging to one dictation: its audio name, its XML file path and its main
 * document file name. CreateFromXml builds an instance by reading the main document name from the
 * dictation's XML properties file and deriving the audio name from the XML path, while the
 * constructor takes all three directly. The values are fixed at construction, and only
 * DictationFileName, XMLFileName and the MainDocumentFileName getter return data.
 */
using System;
using System.IO;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Trace = Zentevik.GALNENIA.SpeechExec.Trace;
using System.Xml;
using System.Xml.XPath;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;

namespace SpExec.WebDrive.Client
{
    public class WebDriveDictationProperty : IDictationProperty, IDictationPropertyCustomGetSet
    {
        #region Private fields

        /// <summary>
        /// Returned by DictationFileName; from CreateFromXml it is what
        /// DirectoryHelper.getFullFileNameWithoutExtension gives for the XML path.
        /// </summary>
        string _audioFileName;
        /// <summary>
        /// Returned by XMLFileName; from CreateFromXml it is the XML path exactly as passed in.
        /// </summary>
        string _xmlFileName;
        /// <summary>
        /// Returned by MainDocumentFileName; string.Empty when CreateFromXml finds no matching
        /// property.
        /// </summary>
        string _mainDocumentFileName;

        #endregion Private fields

        /// <summary>
        /// Stores the three names as given, without checks, so null or empty values pass straight
        /// through to the getters.
        /// </summary>
        public WebDriveDictationProperty(string audioFileName, string xmlFileName, string mainDocumentFileName)
        {
            _audioFileName = audioFileName;
            _xmlFileName = xmlFileName;
            _mainDocumentFileName = mainDocumentFileName;
        }

        /// <summary>
        /// Builds an instance from a dictation XML file. The file is read completely into an
        /// XPathDocument, and the first PropertyValue of a DictationProperties row whose
        /// PropertyIdentifier is MainDocumentFileName becomes the main document name. A missing
        /// file or malformed XML surfaces as the exception thrown by XmlReader or XPathDocument,
        /// since nothing is caught here.
        /// </summary>
        public static WebDriveDictationProperty CreateFromXml(string xmlFilePath)
        {
            Trace.LogEnter("WebDriveDictationProperty", "CreateFromXml", "{0}", xmlFilePath);
            // Stays empty when the XPath below matches nothing, so callers get string.Empty rather
            // than null.
            string mainDocumentFileName = string.Empty;

            XmlReaderSettings readerSettings = new XmlReaderSettings();
            // A DOCTYPE in the file is skipped rather than processed or rejected, and with no
            // XmlResolver no external resource the file refers to is fetched.
            readerSettings.DtdProcessing = DtdProcessing.Ignore;
            readerSettings.XmlResolver = null;
            XPathDocument xPathDocument;
            using (XmlReader xmlReader = XmlReader.Create(xmlFilePath, readerSettings))
            {
                // XPathDocument loads the whole document in its constructor, so the reader can be
                // disposed before the navigator is used.
                xPathDocument = new XPathDocument(xmlReader);
            }
            XPathNavigator xPathNavigator = xPathDocument.CreateNavigator();

            // Example: a DictationProperties row with PropertyIdentifier MainDocumentFileName and
            // PropertyValue letter.docx yields "letter.docx"; rows with other identifiers are
            // ignored, and the identifier match on element text is case-sensitive.
            XPathNodeIterator xPathNodeIterator = xPathNavigator.Select("/NewDataSet/DictationProperties[PropertyIdentifier='MainDocumentFileName']/PropertyValue");

            // Only the first match is read; further rows with the same identifier are ignored.
            if (xPathNodeIterator.MoveNext())
            {
                // Value is the text content of the PropertyValue element, so an empty element
                // gives an empty string.
                mainDocumentFileName = xPathNodeIterator.Current.Value;
            }

            // The audio name comes from the XML path itself, not from anything inside the XML.
            string audioFileName = DirectoryHelper.getFullFileNameWithoutExtension(xmlFilePath);

            WebDriveDictationProperty webDriveDictationProperty = new WebDriveDictationProperty(audioFileName, xmlFilePath, mainDocumentFileName);

            return webDriveDictationProperty;
        }

        #region Implemented Interface Methods

        public void GetDictationPropertyIdentifiers(ref string[] alProperties)
        {
            throw new NotImplementedException();
        }

        public void SaveDictationProperties()
        {
            throw new NotImplementedException();
        }

        public void SaveDictationProperties(enPropertySaveMode saveMode)
        {
            throw new NotImplementedException();
        }

        public void GetCustomProperty(string sIdentifier, bool bNullEnabled, ref object roValue)
        {
            throw new NotImplementedException();
        }

        public void GetCustomProperty(string sIdentifier, ref object roValue)
        {
            throw new NotImplementedException();
        }

        public void SetCustomProperty(string sIdentifier, object oValue)
        {
            throw new NotImplementedException();
        }

        #endregion Implemented Interface Methods

        #region Implemented Interface Properties

        /// <summary>
        /// Returns the audio name stored at construction.
        /// </summary>
        public string DictationFileName
        {
            get { return _audioFileName; }
        }

        public string SpecialInstructionFileName
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Returns the XML path stored at construction.
        /// </summary>
        public string XMLFileName
        {
            get { return _xmlFileName; }
        }

        public int SpecialInstructionLength
        {
            get { throw new NotImplementedException(); }
        }

        public int DictationLength
        {
            get { throw new NotImplementedException(); }
        }

        public DateTime CreationDateTime
        {
            get { throw new NotImplementedException(); }
        }

        public DateTime LastModificationDateTime
        {
            get { throw new NotImplementedException(); }
        }

        public enDictationState State
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public bool Locked
        {
            get { throw new NotImplementedException(); }
        }

        public string LastUserName
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public bool Encrypted
        {
            get { throw new NotImplementedException(); }
        }

        public string Delivery
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public int[] SendNotifications
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public bool AskForNotificationAttachments
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string[] NotificationReplyToAddresses
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string Author
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string RevisionAuthor
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string Title
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string Keyword
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string Comment
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public int Priority
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public bool EOL
        {
            get { throw new NotImplementedException(); }
        }

        public string Keyword1
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string Keyword2
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string Keyword3
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string Keyword4
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string Keyword5
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string Label1
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string Label2
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string Barcode
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public DateTime DownloadDate
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public int DictationPosition
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public int TranscriptionPosition
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string Worktype
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string Transcriptionist
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string DictationId
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string Department
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string Custom1
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string Custom2
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string Custom3
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string Custom4
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string Custom5
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string DictationHistory
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The getter returns the name read by CreateFromXml or given to the constructor; the value
        /// cannot be changed through this property.
        /// </summary>
        public string MainDocumentFileName
        {
            get
            {
                return _mainDocumentFileName;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string[] AttachedDocuments
        {
            get { throw new NotImplementedException(); }
        }

        public string[] DocumentTypePropertyIDs
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsSrDictation
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public bool IsQueuedForRecognition
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string QueuedForRecognitionBy
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public int RecognitionPosition
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public int CorrectionPosition
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string SRInformation
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public RecordingSource RecordedWith
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public bool WordAnalyzingDone
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string Category
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public DictationType DictationType
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public NumberOfSpeakers NumberOfSpeakers
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string SELiveLastDictationErrorText
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public int SELiveLastDictationErrorCode
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string SELiveSpeechRecLanguageCode6Char
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string ListColumn1Content
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string ListColumn2Content
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string ListColumn3Content
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string ListColumn4Content
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string ListColumn5Content
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string ListColumn6Content
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string ListColumn7Content
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string ListColumn8Content
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string ListColumn9Content
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string ListColumn10Content
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        #endregion Implemented Interface Properties
    }
}
