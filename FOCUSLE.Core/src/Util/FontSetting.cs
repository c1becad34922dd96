/*
 * Chooses the font family for each display language and holds two shared text colors.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FOCUSLE.Util
{
    /// <summary>
    /// 言語ごとのフォントと文字色
    /// </summary>
    public static class FontSetting
    {
        public static readonly Color BlackTextColor = Color.FromArgb(0x33, 0x33, 0x33);
        public static readonly Color WhiteTextColor = Color.White;

        public static void SetFontStyle(Control control, DispLanguageEnum language)
        {
            string family = language == DispLanguageEnum.JAPANESE ? "Meiryo UI" : "Segoe UI";
            // Only the family changes: Japanese gets Meiryo UI and every other language gets Segoe
            // UI, while the control's size and style are kept.
            control.Font = new Font(family, control.Font.Size, control.Font.Style);
        }
    }
}
