/*
 * Keeps per-product EULA acceptance, advertising consent and registration fields in one encrypted
 * XML file, where each product has its own ProductInfos/ProductInfo element keyed by a Name
 * attribute. Reading first converts any plain-text file into the encrypted one and deletes the
 * plain file. It then decrypts the file, finds the node for the current product ID and copies its
 * values into an EULAProductInfo. Writing loads the encrypted file, updates the matching node in
 * place or appends a new one, then re-encrypts the whole document and overwrites the file.
 * File-system steps go through a retry helper that reruns failing actions after a pause.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.XPath;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Worklist;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing
{
    /// <summary>
    /// Reads and writes the current product's entry in the product info file, and runs the
    /// registration dialog.
    /// </summary>
    public class UserDemographicsHelper
    {
        /// <summary>
        /// Value matched against the Name attribute of ProductInfo elements; from
        /// DetermineProductID it is "D", "T", "PD", "PT" or an empty string.
        /// </summary>
        private string _productID;

        /// <summary>
        /// Plain-text file that is only read so it can be migrated to the encrypted file and
        /// removed.
        /// </summary>
        private string _productInfoXmlFilePath;

        /// <summary>
        /// Encrypted file used by every read, write and load in this class.
        /// </summary>
        private string _encryptedProductInfoXmlFilePath;

        /// <summary>
        /// Stays false until ShowUserDemographicsWindow copies the dialog view model's answer into
        /// it.
        /// </summary>
        private bool _needToRegister;

        public UserDemographicsHelper()
        {
            Trace.LogEnter("UserDemographicsHelper", "UserDemographicsHelper");
            // The product ID comes from the application's level and role, and both file names sit
            // in the shared product info folder.
            _productID = DetermineProductID();
            _productInfoXmlFilePath = Path.Combine(DirectoryHelper.PRODUCT_INFO_FOLDER, "ProductInfo.seprodinfo");
            _encryptedProductInfoXmlFilePath = Path.Combine(DirectoryHelper.PRODUCT_INFO_FOLDER, "ProductInfo.seprodinfo.enc");
        }

        /// <summary>
        /// Takes the product ID and the plain file path from the caller instead of deriving them
        /// from the running application.
        /// </summary>
        public UserDemographicsHelper(string productID, string productInfoXmlFilePath)
        {
            Trace.LogEnter("UserDemographicsHelper", "UserDemographicsHelper");
            _productID = productID;
            _productInfoXmlFilePath = productInfoXmlFilePath;
        }

        /// <summary>
        /// Starts the SalesForce XML download before the modal registration dialog opens, and
        /// returns whatever the dialog displayer reports for the dialog.
        /// </summary>
        public virtual bool? ShowUserDemographicsWindow(bool isLicenseExpired, bool updateRegistrationInfo = false)
        {
            Trace.LogEnter("UserDemographicsHelper", "ShowUserDemographicsWindow");

            NewLicController.I.StartDownloadingSalesForceXml();

            IDialogDisplayer dialogDisplayer = ObjectFactory.GetInstance<IDialogDisplayer>();
            RegisterLicenseVM registerLicenseVM = new RegisterLicenseVM(isLicenseExpired, updateRegistrationInfo);
            bool? result = dialogDisplayer.ShowDialog<WndRegisterLicense>(registerLicenseVM);
            // Copied after the dialog closes whatever the dialog result, so NeedToRegister
            // reflects the latest dialog run.
            _needToRegister = registerLicenseVM.NeedToRegister;
            return result;
        }

        public bool NeedToRegister
        {
            get { return _needToRegister; }
        }

        /// <summary>
        /// The product whose information this helper reads and writes (D, T, PD or PT).
        /// </summary>
        public string ProductID
        {
            get { return _productID; }
        }

        /// <summary>
        /// Never throws: any failure is logged and the object is returned as built so far. With no
        /// files at all the result is the defaults: no EULA versions, advertisements false and an
        /// empty RegInfo.
        /// </summary>
        public EULAProductInfo ReadUserDemographicsFile()
        {
            Trace.LogEnter("UserDemographicsHelper", "ReadUserDemographicsFile");
            EULAProductInfo productInfo = new EULAProductInfo();
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                XPathNavigator navigator = null;

                //Convert an existing non encrypted ProductInfo into the encrypted ProductInfo and delete it.
                if (DirectoryHelper.CommonFastFileExists(_productInfoXmlFilePath))
                {
                    xmlDocument.Load(_productInfoXmlFilePath);
                    // The encrypted copy is written before the plain file is deleted, so if
                    // writing still fails after its retries the exception skips the delete and the
                    // plain file remains for the next read.
                    WriteXmlWithRetry(_encryptedProductInfoXmlFilePath, xmlDocument, true);
                    DirectoryHelper.deleteFileSafe(_productInfoXmlFilePath);
                }

                //If the encrypted productinfo doesn't exist then return new productinfo
                if (!DirectoryHelper.CommonFastFileExists(_encryptedProductInfoXmlFilePath))
                    return productInfo;

                // Loading replaces the migrated content already held in the same document with
                // what was decrypted from disk.
                LoadEncryptedProductInfoFile(xmlDocument);

                navigator = GetProductInfoContent(xmlDocument);

                //If navigator is not null, then we load the Product Info you request otherwise we create a new productinfo.
                if (navigator != null)
                {
                    XPathNodeIterator iterator = navigator.Select("EULA");
                    if (iterator.MoveNext())
                    {
                        // An attribute such as "1.0,2.0" yields two versions; a missing or empty
                        // attribute yields one empty string, which the property setter turns into
                        // an empty array.
                        string[] listVersions = iterator.Current.GetAttribute("Accepted", "").Split(',');
                        productInfo.AcceptedEULAVersions = listVersions;
                    }

                    iterator = navigator.Select("AcceptAdvertisements");
                    if (iterator.MoveNext())
                    {
                        string valString = iterator.Current.GetAttribute("V", "");
                        bool val = true;
                        // bool.TryParse sets val to false when it fails, so a missing or
                        // unreadable V attribute gives false, not the initial true.
                        bool.TryParse(valString, out val);
                        productInfo.AcceptAdvertisements = val;
                    }
                    // A repeated K attribute makes Add throw; the catch logs it, and the object
                    // comes back with only the entries read before the repeat.
                    productInfo.RegInfo = new Dictionary<string, string>();
                    iterator = navigator.Select("RegInfo/I");
                    while (iterator.MoveNext())
                    {
                        string key = iterator.Current.GetAttribute("K", "");
                        string val = iterator.Current.GetAttribute("V", "");
                        productInfo.RegInfo.Add(key, val);
                    }
                }
            }
            catch (Exception e)
            {
                Trace.LogError(e);
            }
            return productInfo;
        }

        /// <summary>
        /// Merges the given values into the current product's node while keeping other products'
        /// nodes, then rewrites the encrypted file; errors are logged and never thrown.
        /// </summary>
        public void WriteUserDemographicsFile(EULAProductInfo productInfo)
        {
            Trace.LogEnter("UserDemographicsHelper", "WriteUserDemographicsFile");
            bool hasProductInfoNode = false;
            bool productInfoFileExists = false;
            try
            {
                XmlDocument xmlDocument = new XmlDocument();

                FileInfo productInfoXmlFileInfo = new FileInfo(_encryptedProductInfoXmlFilePath);

                //Get existing productinfo node.
                if (productInfoXmlFileInfo.Exists && productInfoXmlFileInfo.Length > 0)
                {
                    productInfoFileExists = true;

                    #region Get the PropductInfo Document
                    //Remove readonly attribute from productinfo file if it was set as readonly.
                    DoActionWithRetry(() =>
                    {
                        if (productInfoXmlFileInfo.IsReadOnly)
                        {
                            productInfoXmlFileInfo.IsReadOnly = false;
                        }
                    });

                    // A decrypt or parse failure is only logged, so the write goes on;
                    // CreateNewProductInfo adds a root element if the document has none.
                    try
                    {
                        LoadEncryptedProductInfoFile(xmlDocument);
                    }
                    catch (Exception e)
                    {
                        Trace.LogError(e);
                    }
                    #endregion

                    XPathNavigator navigator = GetProductInfoContent(xmlDocument);

                    if (navigator != null)
                    {
                        hasProductInfoNode = true;

                        UpdateExistingProductInfo(xmlDocument, navigator, productInfo);
                    }
                }

                // Reached when the file is missing or empty, or holds no node for this product; a
                // complete new ProductInfo element is then added.
                if (!hasProductInfoNode)
                {
                    CreateNewProductInfo(xmlDocument, productInfo, _productID, productInfoFileExists);
                }

                // The whole document is re-encrypted and replaces the file, not just the changed
                // node.
                WriteXmlWithRetry(_encryptedProductInfoXmlFilePath, xmlDocument, true);
            }
            catch (Exception e)
            {
                Trace.LogError(e);
            }
        }

        #region "Helper Methods"

        /// <summary>
        /// Workstation gives "D" for the dictation role and "T" otherwise, and Professional gives
        /// "PD" or "PT" the same way; any other level leaves the ID empty, which matches no node
        /// that has a non-empty Name.
        /// </summary>
        private string DetermineProductID()
        {
            Trace.LogEnter("UserDemographicsHelper", "DetermineProductID");
            string productID = "";
            if (SpExec.Common.Environment.ApplicationInfo.I.Level == SpExec.Common.Environment.ApplicationLevel.Workstation)
                productID = SpExec.Common.Environment.ApplicationInfo.I.Role == SpExec.Common.Environment.Role.Dictation ? "D" : "T";
            else if (SpExec.Common.Environment.ApplicationInfo.I.Level == SpExec.Common.Environment.ApplicationLevel.Professional)
                productID = SpExec.Common.Environment.ApplicationInfo.I.Role == SpExec.Common.Environment.Role.Dictation ? "PD" : "PT";
            return productID;
        }

        /// <summary>
        /// Reads the whole file as UTF-8 text, decrypts it as a single string and parses the result
        /// into the given document. FileMode.Open throws if the file does not exist, so callers
        /// check for the file first.
        /// </summary>
        private void LoadEncryptedProductInfoFile(XmlDocument xmlDocument)
        {
            Trace.LogEnter("UserDemographicsHelper", "LoadEncryptedProductInfoFile");
            // Read the Product Info File
            using (TextReader reader = new StreamReader(new FileStream(_encryptedProductInfoXmlFilePath, FileMode.Open), Encoding.UTF8))
            {
                string productInfoContent = reader.ReadToEnd();
                using (TextReader decryptedProductInfo = new StringReader(Encryption.I.DecryptString(productInfoContent)))
                {
                    xmlDocument.Load(decryptedProductInfo);
                }
            }
        }

        /// <summary>
        /// Returns a navigator on the first ProductInfo under the ProductInfos root whose Name
        /// equals the product ID, or null when there is no match or the document is empty.
        /// </summary>
        private XPathNavigator GetProductInfoContent(XmlDocument xmlDocument)
        {
            Trace.LogEnter("UserDemographicsHelper", "GetProductInfoContent");
            #region Scan Productinfo ndoes
            XPathNodeIterator iterator = xmlDocument.CreateNavigator().Select("ProductInfos/ProductInfo");
            while (iterator.MoveNext())
            {
                if (iterator.Current.GetAttribute("Name", "") == _productID)
                {
                    return iterator.Current;
                }
            }
            #endregion
            return null;
        }

        /// <summary>
        /// For EULA and AcceptAdvertisements, an existing child gets its attribute overwritten and
        /// a missing child is appended with the attribute. MoveToParent then returns the navigator
        /// to ProductInfo so the next relative Select still works.
        /// </summary>
        private void UpdateExistingProductInfo(XmlDocument xmlDocument, XPathNavigator navigator, EULAProductInfo productInfo)
        {
            Trace.LogEnter("UserDemographicsHelper", "UpdateExistingProductInfo");
            //EULA Accept Node
            XPathNodeIterator iterator = navigator.Select("EULA");
            if (iterator.MoveNext())
            {
                // Places the navigator on the Accepted attribute so that SetValue replaces that
                // attribute's value.
                iterator.Current.MoveToAttribute("Accepted", "");
                iterator.Current.SetValue(productInfo.AcceptedEULAVersionsCommaSeparated);
            }
            else
            {
                navigator.AppendChildElement("", "EULA", "", null);
                navigator.MoveToChild("EULA", "");
                navigator.CreateAttribute("", "Accepted", "", productInfo.AcceptedEULAVersionsCommaSeparated);
                navigator.MoveToParent();
            }

            iterator = navigator.Select("AcceptAdvertisements");
            if (iterator.MoveNext())
            {
                iterator.Current.MoveToAttribute("V", "");
                // bool.ToString writes "True" or "False", which bool.TryParse in
                // ReadUserDemographicsFile reads back without regard to case.
                iterator.Current.SetValue(productInfo.AcceptAdvertisements.ToString());
            }
            else
            {
                navigator.AppendChildElement("", "AcceptAdvertisements", "", null);
                navigator.MoveToChild("AcceptAdvertisements", "");
                navigator.CreateAttribute("", "V", "", productInfo.AcceptAdvertisements.ToString());
                navigator.MoveToParent();
            }

            //RegInfo Node
            iterator = navigator.Select("RegInfo");
            if (iterator.MoveNext())
            {
                foreach (var regInfo in productInfo.RegInfo)
                {
                    XPathNodeIterator infoIterator = iterator.Current.Select("I[@K='" + regInfo.Key + "']");
                    if (infoIterator.MoveNext())
                    {
                        infoIterator.Current.MoveToAttribute("V", "");
                        infoIterator.Current.SetValue(regInfo.Value);
                    }
                    else
                    {
                        iterator.Current.AppendChildElement("", "I", "", null);
                        iterator.Current.MoveToChild(XPathNodeType.Element);
                        while (iterator.Current.MoveToNext(XPathNodeType.Element))
                        {
                        }
                        iterator.Current.CreateAttribute("", "K", "", regInfo.Key);
                        iterator.Current.CreateAttribute("", "V", "", regInfo.Value);
                        // Returns to RegInfo so that the next key's Select and append start from
                        // the right node.
                        iterator.Current.MoveToParent();
                    }
                }
            }
            else
            {
                // With no RegInfo yet, the whole list is built as a detached element and added to
                // ProductInfo through its OuterXml text.
                XmlElement regInfoElement = xmlDocument.CreateElement("", "RegInfo", "");
                foreach (var regInfo in productInfo.RegInfo)
                {
                    XmlElement itemElement = xmlDocument.CreateElement("", "I", "");
                    itemElement.SetAttribute("K", regInfo.Key);
                    itemElement.SetAttribute("V", regInfo.Value);
                    regInfoElement.AppendChild(itemElement);
                }
                navigator.AppendChild(regInfoElement.OuterXml);
            }
        }

        /// <summary>
        /// Builds a ProductInfo with EULA, AcceptAdvertisements and RegInfo children in that order.
        /// </summary>
        private void CreateNewProductInfo(XmlDocument xmlDocument, EULAProductInfo productInfo, string currentProductID, bool productInfoFileExists)
        {
            Trace.LogEnter("UserDemographicsHelper", "CreateNewProductInfo");
            XmlElement productInfoElem = xmlDocument.CreateElement("", "ProductInfo", "");
            productInfoElem.SetAttribute("Name", currentProductID);

            //EULA accept node
            XmlElement eulaElement = xmlDocument.CreateElement("", "EULA", "");
            eulaElement.SetAttribute("Accepted", productInfo.AcceptedEULAVersionsCommaSeparated);

            //AcceptAdvertisements node
            XmlElement acceptAdvertisementsElement = xmlDocument.CreateElement("", "AcceptAdvertisements", "");
            acceptAdvertisementsElement.SetAttribute("V", productInfo.AcceptAdvertisements.ToString());

            //RegInfo node
            XmlElement regInfoElement = xmlDocument.CreateElement("", "RegInfo", "");
            foreach (var regInfo in productInfo.RegInfo)
            {
                XmlElement itemElement = xmlDocument.CreateElement("", "I", "");
                itemElement.SetAttribute("K", regInfo.Key);
                itemElement.SetAttribute("V", regInfo.Value);
                regInfoElement.AppendChild(itemElement);
            }

            productInfoElem.AppendChild(eulaElement);
            productInfoElem.AppendChild(acceptAdvertisementsElement);
            productInfoElem.AppendChild(regInfoElement);

            //Root node
            if (!productInfoFileExists || xmlDocument.DocumentElement == null)
            {
                XmlElement soltionElem = xmlDocument.CreateElement("", "ProductInfos", "");
                soltionElem.AppendChild(productInfoElem);
                xmlDocument.AppendChild(soltionElem);
            }
            else
            {
                xmlDocument.DocumentElement.AppendChild(productInfoElem);
            }
        }

        /// <summary>
        /// Makes sure the product info folder exists, then writes the document, encrypted or as
        /// plain XML; both calls in this class pass true.
        /// </summary>
        private void WriteXmlWithRetry(string productInfoXmlFilePath, XmlDocument xmlDocument, bool writeEncrypted)
        {
            Trace.LogEnter("UserDemographicsHelper", "WriteXmlWithRetry");
            DoActionWithRetry(() =>
            {
                if (!Directory.Exists(DirectoryHelper.PRODUCT_INFO_FOLDER))
                {
                    Directory.CreateDirectory(DirectoryHelper.PRODUCT_INFO_FOLDER);
                }
            });

            DoActionWithRetry(() =>
            {
                // FileMode.Create truncates an existing file, so each retry rewrites the content
                // from the start.
                using (Stream fileStream = File.Open(productInfoXmlFilePath, FileMode.Create))
                {
                    using (TextWriter writer = GetStreamWriterWithUTF8Encoding(fileStream))
                    {
                        if (writeEncrypted)
                        {
                            string encryptedProductInfo = Encryption.I.EncryptString(xmlDocument.OuterXml);
                            writer.Write(encryptedProductInfo);
                        }
                        else
                        {
                            xmlDocument.Save(writer);
                        }
                    }
                }
            });
        }

        private StreamWriter GetStreamWriterWithUTF8Encoding(Stream fileStream)
        {
            return new StreamWriter(fileStream, Encoding.UTF8);
        }      

        // Has the code execute an action. If there is an error executing
        // the action, the function will retry the operation up to 10 times
        // with a 500ms delay between tries.
        private void DoActionWithRetry(Action action)
        {
            Trace.LogEnter("UserDemographicsHelper", "DoActionWithRetry");
            // Counts retries, not attempts: an action that keeps failing runs 11 times with ten
            // 500 ms pauses, about 5 seconds of waiting. After the last failure the exception is
            // passed on to the caller.
            const int MAX_TRIES = 10;
            int tries = 0;

            while (true)
            {
                try
                {
                    action.Invoke();
                    break;
                }
                catch (Exception ex)
                {
                    if (tries < MAX_TRIES)
                    {
                        tries++;
                        Thread.Sleep(500);
                        continue;
                    }

                    // Let caller handle the exception
                    throw ex;
                }
            }
        }
        #endregion "Helper Methods"
    }

    /// <summary>
    /// Holds one product's accepted EULA versions, advertising consent and registration key/value
    /// pairs. A new instance has an empty array, false and an empty dictionary.
    /// </summary>
    public class EULAProductInfo
    {
        private string[] _acceptedEULAVersions;

        public EULAProductInfo()
        {
            AcceptedEULAVersions = new string[] { };
            AcceptAdvertisements = false;
            RegInfo = new Dictionary<string, string>();
        }
        public string[] AcceptedEULAVersions
        {
            get
            {
                return _acceptedEULAVersions;
            }
            set
            {
                // Turns the single empty string that Split gives for an empty attribute into an
                // empty array. A null value throws here because Length is read first.
                if (value.Length == 1 && value[0] == "")
                {
                    _acceptedEULAVersions = new string[] { };
                }
                else
                {
                    _acceptedEULAVersions = value;
                }
            }
        }

        public bool AcceptAdvertisements { get; set; }

        public Dictionary<string, string> RegInfo { get; set; }

        public string AcceptedEULAVersionsCommaSeparated
        {
            get
            {
                // An empty array joins to an empty string, which reads back as an empty array
                // through the setter above.
                return string.Join(",", AcceptedEULAVersions);
            }
        }
    }
}
