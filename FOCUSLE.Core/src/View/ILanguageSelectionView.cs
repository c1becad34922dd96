/*
 * Language dialog that raises events when it loads and on OK, and takes a language list and a
 * current selection.
 */
using System;
using FOCUSLE.Core.View.MainPages;
using FOCUSLE.Util;

namespace FOCUSLE.View
{
    /// <summary>
    /// そして View 側は Presenter の処理をただ呼び出します。
    /// 同時に状態の更新をリッスンすることで自身を更新します
    /// </summary>
    public interface ILanguageSelectionView : IChildView
    {
        event EventHandler FormLoaded;
        event EventHandler OkButtonClicked;

        string Language { get; set; }
        void SetLanguage(DispLanguageEnum languageCode);

        void SetLanguages(string[] languages);
    }
}
