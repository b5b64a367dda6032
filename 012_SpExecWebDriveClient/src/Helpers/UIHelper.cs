/*
 * Tells whether a dictation at a given path is marked as newly arrived in the local cache.
 */
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Shared;
using SpExec.WebDrive.Client.Properties;
using SpExec.WebDrive.LocalCache.Interfaces;
using SpExec.WebDrive.LocalCache.Repositories;
using SpExec.WebDrive.LocalCache.Model;
using SpExec.WebDrive.Client.Interfaces;


namespace SpExec.WebDrive.Client.Helpers
{
  /// <summary>
  /// Class that encapsulates all UI dependent methods
  /// </summary>
  public class UIHelper
  {
    public bool IsNewlyArrived(string dictationPath, IWebDriveViewBase webDriveViewBase, enDictationState dictationState, enWorklistUserRoleEnum userRole)
    {
      Trace.LogEnter("UIHelper", "IsNewlyArrived", "{0}", new object[] { dictationPath });
      // Only Transcribed or Dictated dictations viewed in the Author role are looked up: a cache
      // item is built from the path and the view, and its stored newly-arrived value is returned.
      // Any other state or role gives false without touching the cache.
      if (dictationState == enDictationState.Transcribed || dictationState == enDictationState.Dictated)
      {
        if (userRole == enWorklistUserRoleEnum.Author)
        {
          var webDriveRepository = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>();
          var cacheItemInfo = ObjectFactory.GetInstance<WebDriveUtility>(true).ConstructDictationCacheItem(dictationPath, webDriveViewBase);
          return webDriveRepository.GetCacheItemNewlyArrivedValue(cacheItemInfo);
        }
      }
      return false;
    }
  }
}
