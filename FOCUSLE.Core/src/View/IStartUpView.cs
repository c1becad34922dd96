/*
 * Start-up screen contract. StartUpStatus names the four checks (settings file, activation code,
 * calibration file, device connection) with values 0 to 3, and ProcessStatus gives each check one
 * of four states: progress, completed, failed or retry. UpdateStartUpPanelLabel takes one check
 * and one state. The dialog methods return a DialogResult so the caller can choose between
 * retrying and stopping.
 */
using System.Windows.Forms;

namespace FOCUSLE.View
{
    public enum StartUpStatus { settingFileCheck = 0, activationCodeCheck, calibrationFileCheck, deviceConnectCheck }
    public  enum ProcessStatus { STARTSTATUS_PROGRESS = 0, STARTSTATUS_COMPLETED, STARTSTATUS_FAILED, STARTSTATUS_RETRY }
    public interface IStartUpView
    {
        string TitleText { get; set; }      // 最初はinformationと表示、その後キャリブレーションファイル名or言語ファイル名

        string MyDisplayName { get; }          // 自分の投影画面の名前
        /// <summary>
        /// Each call updates the label of one check to one state.
        /// </summary>
        void UpdateStartUpPanelLabel(StartUpStatus check, ProcessStatus process);               // inicializationの各項目のたいしょ・進捗状態を表示
        void StartUpItemLabelShow();                                                                                                        // authentication成功時にinicializationの各項目のラベルを表示パネルへ移動する
        void StartUpTextInitialize();                                        // inicialization項目のラベル初期化・challengeコード表示のリセット

        void ShowAuthenticatonFailed(string msg);                                           // // authentication失敗時にメッセージ表示



        /// <summary>
        /// The returned DialogResult tells the caller how the user answered after activation-code
        /// authentication failed.
        /// </summary>
        DialogResult ShowActivationCodeAuthFailed(string msg);                                           // activationCode認証失敗時にメッセージ表示yen No
        DialogResult ShowCalibrationRetry(bool rightStance);                                  // camera接続時にタイムアウト。calibraiton再実行するかどうか聞く。
        DialogResult ShowDisplayNotConnect();      // ディスプレイ投影画面が接続されていない時にメッセージ表示
        /// <summary>
        /// The device name is passed in for the message.
        /// </summary>
        DialogResult ShowExtDeviceNotFound(string extDevice);                                         // 計測器が見つからないときのダイアログ
    }
}
