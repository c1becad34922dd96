/*
 * A WinForms user control for one page of an external device calibration wizard: an explanation
 * picture with caption text, a four-way pad of image buttons and a ball detection status label.
 * The constructor loads three state images for each pad button and shows the Normal one; the mouse
 * handlers swap among those images and pass presses and releases on to public events for whoever
 * drives the page. ShowExplain picks a Right or Left image folder by stance, loads three
 * explanation images for one corner and disposes the previous set. GetImageListCount and
 * SetExplainImageIndex read the set ShowExplain loaded, so it must run before them. ShowError and
 * BallDetectStatus move onto the UI thread when called from another thread.
 */
using FOCUSLE.Model;
using FOCUSLE.Util;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CalibrationLE.Views.Pages
{
    /// <summary>
    /// The explain device calibration page.
    /// </summary>
    public class ExtDeviceCalibrationPage : UserControl, IExtDeviceCalibrationView, IWizardPageView
    {
        /// <summary>
        /// Each value is used as an index into a button image list, so the order Normal (0),
        /// MouseOver (1), Click (2) must match the order of the file names in the LoadBtn methods.
        /// </summary>
        private enum BtnImgType
        {
            // Mouse外にあり
            Normal,
            // Mouse上にあるとき
            MouseOver,
            // Mouseクリックしてるとき
            Click
        }

        /// <summary>
        /// The image list of the explanation of the device calibration instruction.<br />
        /// 装置較正の説明の説明の画像リスト
        /// </summary>
        private List<Image> _explainDeviceCalibImages;

        /// <summary>
        /// Each list holds exactly three images indexed by BtnImgType; it is filled once in the
        /// constructor and its images are disposed in Dispose.
        /// </summary>
        private readonly List<Image> _btnUpImages;
        private readonly List<Image> _btnLeftImages;
        private readonly List<Image> _btnDownImages;
        private readonly List<Image> _btnRightImages;

        /// <summary>
        /// Assigned in the constructor before any LoadBtn method reads it.
        /// </summary>
        private string img_folder_path_btn;
        /// <summary>
        /// Reassigned on every ShowExplain call, before the corner loaders combine it with their
        /// file names.
        /// </summary>
        private string img_folder_path_explain;

        /// <summary>
        /// Nothing here assigns it, so Dispose checks it for null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label lblProjectorX;
        private Label lblProjectorY;
        private Button btnUp;
        private Button btnLeft;
        private Button btnDown;
        private Button btnRight;
        private Label lblExtDeviceX;
        private Label lblExtDeviceY;
        private PictureBox pbExplainDeviceCalib;
        private Label lblExplainDeviceCalib;
        private Label lblBtnLongPushExplain;
        private Label lblBallDetect;


        /// <summary>
        /// Componentsをセット
        /// </summary>
        public ExtDeviceCalibrationPage()
        {
            //初期化とセットアップ
            InitializeComponent();

            // ボタンデザイン設定
            img_folder_path_btn = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "D-pad");
            // Image.FromFile throws if a file is missing or unreadable, so a missing D-pad image
            // makes the constructor fail.
            _btnUpImages = LoadBtnUpImages();
            BtnImage.BtnInitialSetting(btnUp, _btnUpImages[(int)BtnImgType.Normal]);
            _btnLeftImages = LoadBtnLeftImages();
            BtnImage.BtnInitialSetting(btnLeft, _btnLeftImages[(int)BtnImgType.Normal]);
            _btnDownImages = LoadBtnDownImages();
            BtnImage.BtnInitialSetting(btnDown, _btnDownImages[(int)BtnImgType.Normal]);
            _btnRightImages = LoadBtnRightImages();
            BtnImage.BtnInitialSetting(btnRight, _btnRightImages[(int)BtnImgType.Normal]);

            // The coordinate labels are left at location 0,0 by InitializeComponent and stay
            // hidden.
            lblExtDeviceX.Visible = false;
            lblExtDeviceY.Visible = false;

            lblProjectorX.Visible = false;
            lblProjectorY.Visible = false;
        }

        /// <summary>
        /// 投影機のX位置を取得と設定を行います。<br />
        /// Get and set the X position of the projector.
        /// </summary>
        public float ProjectorX { get; set; }

        /// <summary>
        /// 投影機のY位置を取得と設定を行います。<br />
        /// Get and set the Y position of the projector.
        /// </summary>
        public float ProjectorY { get; set; }

        /// <summary>
        /// ディスプレイのX位置を取得と設定を行います。<br />
        /// Get and set the X position of the display.
        /// </summary>
        public float ExtDeviceX { get; set; }

        /// <summary>
        /// ディスプレイのY位置を取得と設定を行います。<br />
        /// Get and set the Y position of the display.
        /// </summary>
        public float ExtDeviceY { get; set; }
        

        /// <summary>
        /// 左ボタンが押されたイベントハンドラ<br />
        /// The event handler when the left button is pressed.
        /// </summary>
        public event EventHandler MoveLeftButtonMouseDown;

        /// <summary>
        /// 左ボタンマウスが離れたイベントハンドラ<br />
        /// The event handler when the left button is released.
        /// </summary>
        public event EventHandler MoveLeftButtonMouseUp;

        /// <summary>
        /// 右ボタンが押されたイベントハンドラ<br />
        /// The event handler when the right button is pressed.
        /// </summary>
        public event EventHandler MoveRightButtonMouseDown;

        /// <summary>
        /// 右ボタンマウスが離れたイベントハンドラ<br />
        /// The event handler when the right button is released.
        /// </summary>
        public event EventHandler MoveRightButtonMouseUp;

        /// <summary>
        /// 前進ボタンが押されたイベントハンドラ<br />
        /// The event handler when the up button is pressed.
        /// </summary>
        public event EventHandler MoveUpButtonMouseDown;

        /// <summary>
        /// 前進ボタンマウスが離れたイベントハンドラ<br />
        /// The event handler when the up button is released.
        /// </summary>
        public event EventHandler MoveUpButtonMouseUp;

        /// <summary>
        /// 後退ボタンが押されたイベントハンドラ<br />
        /// The event handler when the backup button is pulled.
        /// </summary>
        public event EventHandler MoveDownButtonMouseDown;

        /// <summary>
        /// 後退ボタンマウスが離れたイベントハンドラ<br />
        /// The event handler when the backup button is released
        /// </summary>
        public event EventHandler MoveDownButtonMouseUp;

        public event EventHandler TestButtonClicked;

        /// <summary>
        /// Display the error message to users.<br />
        /// エラーメッセージをユーザーに表示します。
        /// </summary>
        /// <param name="message">情報のメッセージを表示 <br />The string to explain error occurred</param>
        public void ShowError(string message)
        {
            // Invoke is synchronous, so a worker thread calling this waits until the user closes
            // the message box.
            if (InvokeRequired)
            {
                // The message box is owned by this control, which keeps it in front of the page.
                Invoke(new Action(() => { MessageBox.Show(this, message, AppCommon.AppName, MessageBoxButtons.OK, MessageBoxIcon.Hand); }));
            }
            else
            {
                MessageBox.Show(this, message, AppCommon.AppName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// 現在の説明を表示します。<br />
        /// Display the current explanation.
        /// </summary>
        /// <param name="page">説明ページの番号</param>
        /// <param name="rightStance">右側の構えかどうか</param>
        public void ShowExplain(int page, bool rightStance)
        {
            // Example: a right stance gives BaseDirectory\Resources\DeviceCalibration\Right.
            string img_folder_path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "DeviceCalibration");
            string folder_name = "Right";
            // Any false stance selects the Left folder; true keeps Right.
            if (rightStance == false)
            {
                folder_name = "Left";
            }
            // Set before the switch because every corner loader reads this field.
            img_folder_path_explain = Path.Combine(img_folder_path, folder_name);
            // The old set is held until the picture box shows a new image, so the box never points
            // at a disposed image.
            List<Image> oldImages = _explainDeviceCalibImages;

            // 開始メッセージ
            switch (page)
            {
                // Page 0 is top-left, 1 top-right, 2 bottom-right; any other number, including 3
                // or a negative value, falls to bottom-left.
                case 0: // 左上
                    _explainDeviceCalibImages = LoadLeftTopExplainImages();
                    lblExplainDeviceCalib.Text = LanguageManager.Instance.GetString("CALIB_DEVICECALIB_EXPLAIN_LEFTTOP");
                    break;

                case 1: // 右上
                    _explainDeviceCalibImages = LoadRightTopExplainImages();
                    lblExplainDeviceCalib.Text = LanguageManager.Instance.GetString("CALIB_DEVICECALIB_EXPLAIN_RIGHTTOP");
                    break;

                case 2: // 右下
                    _explainDeviceCalibImages = LoadRightBottomExplainImages();
                    lblExplainDeviceCalib.Text = LanguageManager.Instance.GetString("CALIB_DEVICECALIB_EXPLAIN_RIGHTBUTTOM");
                    break;

                default: // 左下
                    _explainDeviceCalibImages = LoadLeftBottomExplainImages();
                    lblExplainDeviceCalib.Text = LanguageManager.Instance.GetString("CALIB_DEVICECALIB_EXPLAIN_LEFTBUTTOM");
                    break;
            }
            // The first step image is shown on every corner change.
            pbExplainDeviceCalib.Image = _explainDeviceCalibImages[0];
            // The box is two pixels larger than the image in each direction: a 200×150 image gives
            // a 202×152 box. Later index changes keep this size.
            pbExplainDeviceCalib.Size = new Size(_explainDeviceCalibImages[0].Width+2, _explainDeviceCalibImages[0].Height+2);
            // On the first call there is no old set, so the null check skips disposal.
            oldImages?.ForEach(image => image.Dispose());
        }
        //-------------------マウスイベント-------------

        // 前進ボタン関連
        private void BtnUp_MouseDown(object sender, MouseEventArgs e)
        {
            // The Click image is shown before the event is raised; the sender passed on is the
            // button itself.
            btnUp.Image = _btnUpImages[(int)BtnImgType.Click];
            MoveUpButtonMouseDown?.Invoke(sender, e);
        }

        private void BtnUp_MouseUp(object sender, MouseEventArgs e)
        {
            // Release goes back to Normal, not MouseOver, even if the pointer is still over the
            // button.
            btnUp.Image = _btnUpImages[(int)BtnImgType.Normal];
            MoveUpButtonMouseUp?.Invoke(sender, e);
        }

        /// <summary>
        /// Only the image is reset; no event is raised when the pointer leaves.
        /// </summary>
        private void BtnUp_MouseLeave(object sender, EventArgs e)
        {
            btnUp.Image = _btnUpImages[(int)BtnImgType.Normal];
        }

        /// <summary>
        /// Wired to MouseEnter in InitializeComponent.
        /// </summary>
        private void BtnUp_MouseOver(object sender, EventArgs e)
        {
            btnUp.Image = _btnUpImages[(int)BtnImgType.MouseOver];
        }


        // 左ボタン関連
        private void BtnLeft_MouseDown(object sender, MouseEventArgs e)
        {
            // Same pattern as the up button: show the Click image, then raise the matching event.
            btnLeft.Image = _btnLeftImages[(int)BtnImgType.Click];
            MoveLeftButtonMouseDown?.Invoke(sender, e);
        }

        private void BtnLeft_MouseUp(object sender, MouseEventArgs e)
        {
            // Returns to the Normal image and tells subscribers the left button was released.
            btnLeft.Image = _btnLeftImages[(int)BtnImgType.Normal];
            MoveLeftButtonMouseUp?.Invoke(sender, e);
        }

        private void BtnLeft_MouseLeave(object sender, EventArgs e)
        {
            btnLeft.Image = _btnLeftImages[(int)BtnImgType.Normal];
        }

        private void BtnLeft_MouseOver(object sender, EventArgs e)
        {
            btnLeft.Image = _btnLeftImages[(int)BtnImgType.MouseOver];
        }


        // 後退ボタン関連
        private void BtnDown_MouseDown(object sender, MouseEventArgs e)
        {
            // Same pattern as the up button, with the down images and events.
            btnDown.Image = _btnDownImages[(int)BtnImgType.Click];
            MoveDownButtonMouseDown?.Invoke(sender, e);
        }

        private void BtnDown_MouseUp(object sender, MouseEventArgs e)
        {
            btnDown.Image = _btnDownImages[(int)BtnImgType.Normal];
            MoveDownButtonMouseUp?.Invoke(sender, e);
        }

        private void BtnDown_MouseLeave(object sender, EventArgs e)
        {
            btnDown.Image = _btnDownImages[(int)BtnImgType.Normal];
        }

        private void BtnDown_MouseOver(object sender, EventArgs e)
        {
            btnDown.Image = _btnDownImages[(int)BtnImgType.MouseOver];
        }


        // 右ボタン関連
        private void BtnRight_MouseDown(object sender, MouseEventArgs e)
        {
            // Same pattern as the up button, with the right images and events.
            btnRight.Image = _btnRightImages[(int)BtnImgType.Click];
            MoveRightButtonMouseDown?.Invoke(sender, e);
        }

        private void BtnRight_MouseUp(object sender, MouseEventArgs e)
        {
            btnRight.Image = _btnRightImages[(int)BtnImgType.Normal];
            MoveRightButtonMouseUp?.Invoke(sender, e);
        }

        private void BtnRight_MouseLeave(object sender, EventArgs e)
        {
            btnRight.Image = _btnRightImages[(int)BtnImgType.Normal];
        }

        private void BtnRight_MouseOver(object sender, EventArgs e)
        {
            btnRight.Image = _btnRightImages[(int)BtnImgType.MouseOver];
        }


        //--------------------
        private void Button1_Click(object sender, EventArgs e)
        {
            // Passes the sender and arguments on to TestButtonClicked subscribers.
            TestButtonClicked?.Invoke(sender, e);
        }

        //-----------------------

        /// <summary>
        /// 画面の言語を更新します。<br />
        /// Update the language of the screen. 
        /// </summary>
        public void SetTextToDisplay()
        {
            // フォント設定
            foreach (Control ctrl in Controls)
            {
                // Applies the current language's font to each direct child control.
                FontSetting.SetFontStyle(ctrl, LanguageManager.Instance.CurrentLanguage);
            }

            // Runs after the loop so the new 14-point font keeps the family set for the current
            // language; the replaced font is disposed after assignment.
            Font oldFont = lblExplainDeviceCalib.Font;
            lblExplainDeviceCalib.Font = new Font(lblExplainDeviceCalib.Font.FontFamily, 14);
            oldFont.Dispose();
            lblExplainDeviceCalib.ForeColor = FontSetting.BlackTextColor;

            // The long-press hint is the only label text set here; the caption text is set by
            // ShowExplain.
            lblBtnLongPushExplain.Text = LanguageManager.Instance.GetString("CALIB_DEVICECALIB_LONGPUSH");
            // Same replace-then-dispose step as above, at 12 points.
            oldFont = lblBtnLongPushExplain.Font;
            lblBtnLongPushExplain.Font = new Font(lblBtnLongPushExplain.Font.FontFamily, 12);
            oldFont.Dispose();

        }

        /// <summary>
        /// After any ShowExplain call this is 3; before the first call the list is null and this
        /// throws.
        /// </summary>
        public int GetImageListCount()
        {
            return _explainDeviceCalibImages.Count;
        }

        /// <summary>
        /// 説明画像のインデックスをセットする
        /// </summary>
        /// <param name="index"></param>
        public void SetExplainImageIndex(int index)
        {
            // The index is not checked; for the three-image sets only 0 to 2 are valid, and
            // anything else throws ArgumentOutOfRangeException.
            pbExplainDeviceCalib.Image = _explainDeviceCalibImages[index];
        }
        public void SetExplainPutBallImage(int page)
        {
            // Shows the first image of the current set, whatever page is passed.
            pbExplainDeviceCalib.Image = _explainDeviceCalibImages[0];
        }

        public void BallDetectStatus(string msg)
        {
            // Lets detection code running off the UI thread update the label; Invoke waits until
            // the text is set.
            if (InvokeRequired)
            {
                Invoke(new Action(() => { lblBallDetect.Text = msg; }));
            }
            else
            {
                lblBallDetect.Text = msg;
            }
        }

        /// <summary>
        /// 前進ボタン関連
        /// </summary>
        private List<Image> LoadBtnUpImages()
        {
            // Listed in BtnImgType order so that index 0, 1 and 2 give Normal, MouseOver and
            // Click.
            var ImgNames = new List<string>
            {
                "Up_Normal.png",
                "Up_MouseOver.png",
                "Up_Click.png"
            };
            var ImgList = new List<Image>();
            foreach (var imgName in ImgNames)
            {
                // Image.FromFile keeps the file open until the image is disposed, which Dispose
                // does for these lists.
                ImgList.Add(Image.FromFile(Path.Combine(img_folder_path_btn, imgName)));
            }
            return ImgList;
        }

        /// <summary>
        /// 左ボタン関連
        /// </summary>
        private List<Image> LoadBtnLeftImages()
        {
            // Same order rule as the up button: Normal, MouseOver, Click.
            var ImgNames = new List<string>
            {
                "Left_Normal.png",
                "Left_MouseOver.png",
                "Left_Click.png"
            };
            var ImgList = new List<Image>();
            foreach (var imgName in ImgNames)
            {
                ImgList.Add(Image.FromFile(Path.Combine(img_folder_path_btn, imgName)));
            }
            return ImgList;
        }

        /// <summary>
        /// 後退ボタン関連
        /// </summary>
        private List<Image> LoadBtnDownImages()
        {
            // Same order rule as the up button: Normal, MouseOver, Click.
            var ImgNames = new List<string>
            {
                "Down_Normal.png",
                "Down_MouseOver.png",
                "Down_Click.png"
            };
            var ImgList = new List<Image>();
            foreach (var imgName in ImgNames)
            {
                ImgList.Add(Image.FromFile(Path.Combine(img_folder_path_btn, imgName)));
            }
            return ImgList;
        }

        /// <summary>
        /// 右ボタン関連
        /// </summary>
        private List<Image> LoadBtnRightImages()
        {
            // Same order rule as the up button: Normal, MouseOver, Click.
            var ImgNames = new List<string>
            {
                "Right_Normal.png",
                "Right_MouseOver.png",
                "Right_Click.png"
            };
            var ImgList = new List<Image>();
            foreach (var imgName in ImgNames)
            {
                ImgList.Add(Image.FromFile(Path.Combine(img_folder_path_btn, imgName)));
            }
            return ImgList;
        }

        // 位置関連
        //-------------------------------------------
        /// <summary>
        /// 装置較正員パネルの説明の画像を返す。
        /// </summary>
        private List<Image> LoadLeftTopExplainImages()
        {
            // The three step images, in order, become indexes 0 to 2 for SetExplainImageIndex; for
            // example a right stance reads Resources\DeviceCalibration\Right\LeftTop_1st.png.
            var imgNames = new List<string>()
            {
                "LeftTop_1st.png",
                "LeftTop_2nd.png",
                "LeftTop_3rd.png"
            };

            var images = new List<Image>();
            foreach (var imgName in imgNames)
            {
                // img_folder_path_explain must have been set by ShowExplain before this runs.
                images.Add(Image.FromFile(Path.Combine(img_folder_path_explain, imgName)));
            }
            return images;
        }
        /// <summary>
        /// Same pattern as the top-left loader, for the top-right corner (page 1).
        /// </summary>
        private List<Image> LoadRightTopExplainImages()
        {
            var imgNames = new List<string>()
            {
                "RightTop_1st.png",
                "RightTop_2nd.png",
                "RightTop_3rd.png"
            };

            var images = new List<Image>();
            foreach (var imgName in imgNames)
            {
                images.Add(Image.FromFile(Path.Combine(img_folder_path_explain, imgName)));
            }
            return images;
        }
        /// <summary>
        /// Same pattern, for the bottom-right corner (page 2).
        /// </summary>
        private List<Image> LoadRightBottomExplainImages()
        {
            var imgNames = new List<string>()
            {
                "RightBottom_1st.png",
                "RightBottom_2nd.png",
                "RightBottom_3rd.png"
            };

            var images = new List<Image>();
            foreach (var imgName in imgNames)
            {
                images.Add(Image.FromFile(Path.Combine(img_folder_path_explain, imgName)));
            }
            return images;
        }
        /// <summary>
        /// Same pattern, for the bottom-left corner, used for page 3 and any other unmatched page
        /// number.
        /// </summary>
        private List<Image> LoadLeftBottomExplainImages()
        {
            var imgNames = new List<string>()
            {
                "LeftBottom_1st.png",
                "LeftBottom_2nd.png",
                "LeftBottom_3rd.png"
            };

            var images = new List<Image>();
            foreach (var imgName in imgNames)
            {
                images.Add(Image.FromFile(Path.Combine(img_folder_path_explain, imgName)));
            }
            return images;
        }

        /// <summary>
        /// Releases the designer container and every image this control loaded from file.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // All four button lists are set by the constructor, so they need no null check.
            if (disposing)
            {
                // ファイルから読んだボタンと説明の画像
                _btnUpImages.ForEach(image => image.Dispose());
                _btnLeftImages.ForEach(image => image.Dispose());
                _btnDownImages.ForEach(image => image.Dispose());
                _btnRightImages.ForEach(image => image.Dispose());
                // Null when ShowExplain never ran, hence the null-conditional.
                _explainDeviceCalibImages?.ForEach(image => image.Dispose());
            }
            // The base class disposes child controls after the images are released.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the pad buttons form a cross, with up at 540,60, left at 470,130,
        /// right at 590,130 and down at 540,180. Each button's MouseEnter, MouseLeave, MouseDown
        /// and MouseUp are wired to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblProjectorX = new System.Windows.Forms.Label();
            this.lblProjectorY = new System.Windows.Forms.Label();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnLeft = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnRight = new System.Windows.Forms.Button();
            this.lblExtDeviceX = new System.Windows.Forms.Label();
            this.lblExtDeviceY = new System.Windows.Forms.Label();
            this.pbExplainDeviceCalib = new System.Windows.Forms.PictureBox();
            this.lblExplainDeviceCalib = new System.Windows.Forms.Label();
            this.lblBtnLongPushExplain = new System.Windows.Forms.Label();
            this.lblBallDetect = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbExplainDeviceCalib)).BeginInit();
            this.SuspendLayout();
            // 
            // lblProjectorX
            // 
            this.lblProjectorX.Location = new System.Drawing.Point(0, 0);
            this.lblProjectorX.Name = "lblProjectorX";
            this.lblProjectorX.Size = new System.Drawing.Size(100, 23);
            this.lblProjectorX.TabIndex = 11;
            // 
            // lblProjectorY
            // 
            this.lblProjectorY.Location = new System.Drawing.Point(0, 0);
            this.lblProjectorY.Name = "lblProjectorY";
            this.lblProjectorY.Size = new System.Drawing.Size(100, 23);
            this.lblProjectorY.TabIndex = 12;
            // 
            // btnUp
            // 
            this.btnUp.BackColor = System.Drawing.Color.Transparent;
            this.btnUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnUp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnUp.FlatAppearance.BorderSize = 0;
            this.btnUp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnUp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUp.Location = new System.Drawing.Point(540, 60);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(32, 63);
            this.btnUp.TabIndex = 13;
            this.btnUp.UseVisualStyleBackColor = false;
            this.btnUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BtnUp_MouseDown);
            this.btnUp.MouseEnter += new System.EventHandler(this.BtnUp_MouseOver);
            this.btnUp.MouseLeave += new System.EventHandler(this.BtnUp_MouseLeave);
            this.btnUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtnUp_MouseUp);
            // 
            // btnLeft
            // 
            this.btnLeft.BackColor = System.Drawing.Color.Transparent;
            this.btnLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnLeft.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLeft.FlatAppearance.BorderSize = 0;
            this.btnLeft.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnLeft.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnLeft.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLeft.Location = new System.Drawing.Point(470, 130);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Size = new System.Drawing.Size(61, 30);
            this.btnLeft.TabIndex = 14;
            this.btnLeft.UseVisualStyleBackColor = false;
            this.btnLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BtnLeft_MouseDown);
            this.btnLeft.MouseEnter += new System.EventHandler(this.BtnLeft_MouseOver);
            this.btnLeft.MouseLeave += new System.EventHandler(this.BtnLeft_MouseLeave);
            this.btnLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtnLeft_MouseUp);
            // 
            // btnDown
            // 
            this.btnDown.BackColor = System.Drawing.Color.Transparent;
            this.btnDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnDown.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDown.FlatAppearance.BorderSize = 0;
            this.btnDown.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDown.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDown.Location = new System.Drawing.Point(540, 180);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(32, 63);
            this.btnDown.TabIndex = 15;
            this.btnDown.UseVisualStyleBackColor = false;
            this.btnDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BtnDown_MouseDown);
            this.btnDown.MouseEnter += new System.EventHandler(this.BtnDown_MouseOver);
            this.btnDown.MouseLeave += new System.EventHandler(this.BtnDown_MouseLeave);
            this.btnDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtnDown_MouseUp);
            // 
            // btnRight
            // 
            this.btnRight.BackColor = System.Drawing.Color.Transparent;
            this.btnRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnRight.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRight.FlatAppearance.BorderSize = 0;
            this.btnRight.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRight.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRight.Location = new System.Drawing.Point(590, 130);
            this.btnRight.Name = "btnRight";
            this.btnRight.Size = new System.Drawing.Size(61, 30);
            this.btnRight.TabIndex = 16;
            this.btnRight.UseVisualStyleBackColor = false;
            this.btnRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BtnRight_MouseDown);
            this.btnRight.MouseEnter += new System.EventHandler(this.BtnRight_MouseOver);
            this.btnRight.MouseLeave += new System.EventHandler(this.BtnRight_MouseLeave);
            this.btnRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtnRight_MouseUp);
            // 
            // lblExtDeviceX
            // 
            this.lblExtDeviceX.Location = new System.Drawing.Point(0, 0);
            this.lblExtDeviceX.Name = "lblExtDeviceX";
            this.lblExtDeviceX.Size = new System.Drawing.Size(100, 23);
            this.lblExtDeviceX.TabIndex = 1;
            // 
            // lblExtDeviceY
            // 
            this.lblExtDeviceY.Location = new System.Drawing.Point(0, 0);
            this.lblExtDeviceY.Name = "lblExtDeviceY";
            this.lblExtDeviceY.Size = new System.Drawing.Size(100, 23);
            this.lblExtDeviceY.TabIndex = 0;
            // 
            // pbExplainDeviceCalib
            // 
            this.pbExplainDeviceCalib.Location = new System.Drawing.Point(50, 30);
            this.pbExplainDeviceCalib.Name = "pbExplainDeviceCalib";
            this.pbExplainDeviceCalib.Size = new System.Drawing.Size(100, 50);
            this.pbExplainDeviceCalib.TabIndex = 19;
            this.pbExplainDeviceCalib.TabStop = false;
            // 
            // lblExplainDeviceCalib
            // 
            this.lblExplainDeviceCalib.Location = new System.Drawing.Point(40, 220);
            this.lblExplainDeviceCalib.Name = "lblExplainDeviceCalib";
            this.lblExplainDeviceCalib.Size = new System.Drawing.Size(340, 150);
            this.lblExplainDeviceCalib.TabIndex = 20;
            // 
            // lblBtnLongPushExplain
            // 
            this.lblBtnLongPushExplain.Location = new System.Drawing.Point(450, 12);
            this.lblBtnLongPushExplain.Name = "lblBtnLongPushExplain";
            this.lblBtnLongPushExplain.Size = new System.Drawing.Size(260, 45);
            this.lblBtnLongPushExplain.TabIndex = 21;
            // 
            // lblBallDetect
            // 
            this.lblBallDetect.Location = new System.Drawing.Point(450, 292);
            this.lblBallDetect.Name = "lblBallDetect";
            this.lblBallDetect.Size = new System.Drawing.Size(240, 30);
            this.lblBallDetect.TabIndex = 22;
            // 
            // ExtDeviceCalibrationPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.lblBallDetect);
            this.Controls.Add(this.lblBtnLongPushExplain);
            this.Controls.Add(this.lblExplainDeviceCalib);
            this.Controls.Add(this.pbExplainDeviceCalib);
            this.Controls.Add(this.lblExtDeviceY);
            this.Controls.Add(this.lblExtDeviceX);
            this.Controls.Add(this.btnRight);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnLeft);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.lblProjectorY);
            this.Controls.Add(this.lblProjectorX);
            this.DoubleBuffered = true;
            this.Name = "ExtDeviceCalibrationPage";
            this.Size = new System.Drawing.Size(720, 370);
            ((System.ComponentModel.ISupportInitialize)(this.pbExplainDeviceCalib)).EndInit();
            this.ResumeLayout(false);
        }


    }
}
