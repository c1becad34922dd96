/*
 * Loads the normal, hover and pressed pictures for a button style from PNG files, and sets up a
 * button so only its image shows. Callers pass an array with one slot per TYPE value, and a
 * BtnImageID name picks a slot in such an array.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace FOCUSLE.Util
{
    /// <summary>
    /// ボタン画像(Resources/Button)
    /// </summary>
    public static class BtnImage
    {
        public enum TYPE { Normal, Hover, Pressed }

        // TYPEの長さの配列のインデックス
        public enum BtnImageID
        {
            OK = TYPE.Normal, OK_I = TYPE.Hover, OK_P = TYPE.Pressed,
            /// <summary>
            /// OK and ROTATE share the values 0 to 2; each names a slot in its own button's array
            /// rather than in one shared table.
            /// </summary>
            ROTATE = TYPE.Normal, ROTATE_I = TYPE.Hover, ROTATE_P = TYPE.Pressed
        }

        public static void SetLongButtonImage(Image[] images)
        {
            LoadImages("Long", images);
        }

        public static void SetStdButtonImage(Image[] images)
        {
            LoadImages("Std", images);
        }

        public static void BtnInitialSetting(Button button, Image image)
        {
            button.Image = image;
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 0;
            // With a zero border and a transparent background, only the image is visible, and the
            // text is drawn over it.
            button.BackColor = Color.Transparent;
            button.TextImageRelation = TextImageRelation.Overlay;
            button.ForeColor = FontSetting.WhiteTextColor;
        }

        private static void LoadImages(string name, Image[] images)
        {
            foreach (TYPE type in Enum.GetValues(typeof(TYPE)))
            {
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "Button", name + "_" + type + ".png");
                // For Std this reads Std_Normal.png, Std_Hover.png and Std_Pressed.png under
                // Resources/Button into slots 0 to 2. The array needs at least three slots, and a
                // missing file throws out of the call.
                images[(int)type] = Image.FromFile(path);
            }
        }
    }
}
