/*
 * Wraps a sequence of installed apps so that enumeration always yields them sorted by display
 * name. The display string of their names is built once, in the constructor. Enumeration is
 * deferred, so each pass sorts the source as it is at that moment.
 */
using System.Collections.Generic;
using System.Linq;
using GALNENIA.SpeechAir.Lib;


namespace GALNENIA.SpeechAir.Editor.Configuration
{
    internal class InstalledAppList : IEnumerable<InstalledApp>
    {
        #region メンバー変数

        private static NLog.ILogger logger = SpeechAir.Common.SDKLog.Factory.GetCurrentClassLogger();

        private IEnumerable<InstalledApp> _Source;

        #endregion

        #region プロパティ

        public string DisplayText { get; private set; }

        #endregion

        #region コンストラクタ

        public InstalledAppList(IEnumerable<InstalledApp> source)
        {
            SpeechAir.Common.SDKLog.Enter(logger, "InstalledAppList", null, new object[] { });

            _Source = source;
            // The names are joined through this class's own sorted enumerator. For example, a
            // source of Mail then Camera gives Camera before Mail. The text is not rebuilt if the
            // source changes later.
            DisplayText = Helpers.JoinStringListForDisplay(from app in this select app.DisplayName);
        }
        #endregion

        #region インターフェース[IEnumerable<InstalledApp>]の実装

        public IEnumerator<InstalledApp> GetEnumerator()
        {
            // OrderBy is stable, so apps with equal display names keep their source order.
            foreach (var s in _Source.OrderBy(app => app.DisplayName))
                yield return s;
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
