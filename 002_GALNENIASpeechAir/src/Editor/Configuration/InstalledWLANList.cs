/*
 * A record holds one registered wireless network's SSID, and a list wraps such records. The list
 * enumerates them sorted by SSID and builds a display string of the SSIDs once, in its
 * constructor.
 */
using System.Collections.Generic;
using System.Linq;
using GALNENIA.SpeechAir.Lib;

namespace GALNENIA.SpeechAir.Editor.Configuration
{
    /// <summary>
    /// 登録済み無線LAN情報
    /// </summary>
    class InstalledWLAN
    {
        public string SSID { get; set; }
    }

    /// <summary>
    /// 登録済み無線LAN情報リスト
    /// </summary>
    class InstalledWLANList : IEnumerable<InstalledWLAN>
    {
        #region メンバー変数

        private static NLog.ILogger logger = SpeechAir.Common.SDKLog.Factory.GetCurrentClassLogger();

        private IEnumerable<InstalledWLAN> _Source;
        #endregion

        #region プロパティ

        public string DisplayText { get; private set; }

        #endregion

        #region コンストラクタ

        public InstalledWLANList(IEnumerable<InstalledWLAN> source)
        {
            SpeechAir.Common.SDKLog.Enter(logger, "InstalledWLANList", null, new object[] { });

            _Source = source;
            // The SSIDs are joined through the sorted enumerator, so the text follows SSID order.
            // It is fixed here and not rebuilt if the source changes.
            DisplayText = Helpers.JoinStringListForDisplay(from net in this select net.SSID);
        }
        #endregion

        #region インターフェース[IEnumerable<InstalledWLAN>]の実装

        public IEnumerator<InstalledWLAN> GetEnumerator()
        {
            // Sorting reruns on every enumeration. Networks with equal SSIDs keep their source
            // order, since OrderBy is stable.
            foreach (var s in _Source.OrderBy(net => net.SSID))
                yield return s;
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
