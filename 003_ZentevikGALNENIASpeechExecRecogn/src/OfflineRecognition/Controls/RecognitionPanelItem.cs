/*
 * Immutable entry of the recognition panel, holding a key, localized text and an image. The text
 * is looked up once at construction, so later culture changes are not reflected.
 */
using System.Drawing;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.OfflineRecognition.Controls
{
   public sealed class RecognitionPanelItem
   {
      public RecognitionPanelItem(string key, Image image)
      {
         Trace.LogEnter(key);

         m_key = key;
         // The key gets the prefix: key ITEM_TAB_ACTIVE reads resource
         // RECOGNITION_PANEL_ITEM_TAB_ACTIVE. If that resource is missing, Text is null.
         m_text = Strings.ResourceManager.GetString(RESOURCE_PREFIX + m_key);
         m_image = image;
      }

      internal string Text
      {
         get { return m_text; }
      }

      public string Key
      {
         get { return m_key; }
      }

      internal Image Image
      {
         get { return m_image; }
      }

      #region Member Variables

      private const string RESOURCE_PREFIX = "RECOGNITION_PANEL_";

      #endregion Member Variables

      #region Locals

      private readonly string m_key;
      private readonly string m_text;
      private readonly Image m_image;

      #endregion Locals
   }
}
