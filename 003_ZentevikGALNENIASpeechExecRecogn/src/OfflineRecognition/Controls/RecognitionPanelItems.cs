/*
 * Fixed catalog of recognition panel entries, created by static initializers when the class is
 * first used. Each field name equals its key, so every entry takes its text from the resource of
 * that name with the RECOGNITION_PANEL_ prefix. The entries fall into tabs, states, commands and
 * actions, and several of them share an image.
 */
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Resources;
using Zentevik.GALNENIA.SpeechExec.UICommon;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.OfflineRecognition.Controls
{
   public sealed class RecognitionPanelItems
   {
      /// <summary>
      /// Tab entries for active, finished, rejected and adaptation. The adaptation tab reuses the
      /// rejected category image.
      /// </summary>
      public static readonly RecognitionPanelItem ITEM_TAB_ACTIVE = new RecognitionPanelItem("ITEM_TAB_ACTIVE", Images.SRInternalCategoryActiveSmall);
      public static readonly RecognitionPanelItem ITEM_TAB_FINISHED = new RecognitionPanelItem("ITEM_TAB_FINISHED", Images.SRInternalCategoryFinishedSmall);
      public static readonly RecognitionPanelItem ITEM_TAB_REJECTED = new RecognitionPanelItem("ITEM_TAB_REJECTED", Images.SRInternalCategoryRejectedSmall);
      public static readonly RecognitionPanelItem ITEM_TAB_ADAPTATION = new RecognitionPanelItem("ITEM_TAB_ADAPTATION", Images.SRInternalCategoryRejectedSmall);

      /// <summary>
      /// State entries mirror the four tabs, with the same image pairing.
      /// </summary>
      public static readonly RecognitionPanelItem ITEM_STATE_ACTIVE = new RecognitionPanelItem("ITEM_STATE_ACTIVE", Images.SRInternalCategoryActiveSmall);
      public static readonly RecognitionPanelItem ITEM_STATE_FINISHED = new RecognitionPanelItem("ITEM_STATE_FINISHED", Images.SRInternalCategoryFinishedSmall);
      public static readonly RecognitionPanelItem ITEM_STATE_REJECTED = new RecognitionPanelItem("ITEM_STATE_REJECTED", Images.SRInternalCategoryRejectedSmall);
      public static readonly RecognitionPanelItem ITEM_STATE_ADAPTATION = new RecognitionPanelItem("ITEM_STATE_ADAPTATION", Images.SRInternalCategoryRejectedSmall);

      /// <summary>
      /// The remove and clear commands share the delete image.
      /// </summary>
      public static readonly RecognitionPanelItem ITEM_COMMAND_ACTIVE_REMOVE = new RecognitionPanelItem("ITEM_COMMAND_ACTIVE_REMOVE", Images.SRInternalTaskDeleteSmall);
      public static readonly RecognitionPanelItem ITEM_COMMAND_FINISHED_CLEAR = new RecognitionPanelItem("ITEM_COMMAND_FINISHED_CLEAR", Images.SRInternalTaskDeleteSmall);
      public static readonly RecognitionPanelItem ITEM_COMMAND_REJECTED_REMOVE = new RecognitionPanelItem("ITEM_COMMAND_REJECTED_REMOVE", Images.SRInternalTaskDeleteSmall);
      /// <summary>
      /// Requeue for one rejected item and requeue for all use separate images.
      /// </summary>
      public static readonly RecognitionPanelItem ITEM_COMMAND_REJECTED_REQUEUE = new RecognitionPanelItem("ITEM_COMMAND_REJECTED_REQUEUE", Images.SRInternalTaskRequeueSmall);
      public static readonly RecognitionPanelItem ITEM_COMMAND_REJECTED_REQUEUE_ALL = new RecognitionPanelItem("ITEM_COMMAND_REJECTED_REQUEUE_ALL", Images.SRInternalTaskRequeueAllSmall);

      /// <summary>
      /// All three actions reuse the requeue-all image.
      /// </summary>
      public static readonly RecognitionPanelItem ITEM_ACTION_START_STOP_OFFLINE_RECOGNITION = new RecognitionPanelItem("ITEM_ACTION_START_STOP_OFFLINE_RECOGNITION", Images.SRInternalTaskRequeueAllSmall);
      public static readonly RecognitionPanelItem ITEM_ACTION_START_ADAPTATION = new RecognitionPanelItem("ITEM_ACTION_START_ADAPTATION", Images.SRInternalTaskRequeueAllSmall);
      public static readonly RecognitionPanelItem ITEM_ACTION_SR_SETTINGS = new RecognitionPanelItem("ITEM_ACTION_SR_SETTINGS", Images.SRInternalTaskRequeueAllSmall);

      /// <summary>
      /// Refresh command of the adaptation group, with its own refresh image.
      /// </summary>
      public static readonly RecognitionPanelItem ITEM_COMMAND_ADAPTATION_REFRESH = new RecognitionPanelItem("ITEM_COMMAND_ADAPTATION_REFRESH", Images.SRInternalTaskRefreshSmall);
   }
}
