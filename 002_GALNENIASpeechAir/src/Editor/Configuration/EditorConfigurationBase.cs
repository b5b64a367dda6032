/*
 * Holds one editor's configuration: an LFH value, an editor type and a settings list, and hands
 * saving, loading, validation and change checks straight to that list. Settings starts as an empty
 * list. Each public member logs its entry through a logger shared by all instances before
 * delegating.
 */
using GALNENIA.SpeechAir.Common;
using GALNENIA.SpeechAir.Editor.Configuration.Rows;
using GALNENIA.SpeechAir.Lib;


namespace GALNENIA.SpeechAir.Editor.Configuration
{
    internal abstract class EditorConfigurationBase : NotifyPropertyChangedObjectBase
    {
        #region メンバー変数

        private static NLog.ILogger logger = SpeechAir.Common.SDKLog.Factory.GetCurrentClassLogger();

        #endregion

        #region プロパティ

        public int LFH { get; private set; }
        public SettingList Settings { get; private set; }

        #endregion

        #region コンストラクタ

        public EditorConfigurationBase(int LFH, EditorType editorType)
        {
            SDKLog.Enter(logger, "EditorConfigurationBase", null, new object[] { LFH, editorType });

            // メンバー変数初期化
            this.LFH = LFH;
            // An empty array means Settings is never null after construction, so the members below
            // never meet a null list.
            this.Settings = new SettingList(new ISetting[0]);
            this.EditorType = editorType;
        }
        #endregion

        #region メソッド
		
		/// <summary>
        /// 保存
        /// </summary>
        /// <param name="repository">リポジトリ</param>
        public void SaveTo(IConfigurationRepository repository)
        {
            // GetType is called on repository for the log, so a null repository throws
            // NullReferenceException here before anything is saved.
            SDKLog.Enter(logger, "SaveTo", null, new object[] { repository.GetType() });

            Settings.SaveTo(repository);
        }

        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="repository">リポジトリ</param>
        public void LoadFrom(IConfigurationRepository repository)
        {
            SDKLog.Enter(logger, "LoadFrom", null, new object[] { repository.GetType() });

            // 編集中フラグ判定
            var isEditingChanged = (this.EditorType != EditorType.None);

            Settings.LoadFrom(repository, isEditingChanged);
        }

        /// <summary>
        /// 検証
        /// </summary>
        public bool IsValid
        {
            get
            {
                SDKLog.Enter(logger, "IsValid", null, new object[] { });

                // This re-reads the list on every access and does not cache the result.
                return Settings.IsValid;
            }
        }

        /// <summary>
        /// 変更有無
        /// </summary>
        public bool HasChanges
        {
            get
            {
                SDKLog.Enter(logger, "HasChanges", null, new object[] { });

                return this.Settings.HasChanges;
            }
        }

        /// <summary>
        /// 編集対象による種別
        /// </summary>
        public EditorType EditorType { get; private set; }

        #endregion
    }
}
