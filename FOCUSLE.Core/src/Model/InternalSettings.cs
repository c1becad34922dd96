namespace FOCUSLE.Model
{
    /// <summary>
    /// 設定フォルダのsystem.json
    /// </summary>
    public class InternalSettings
    {
        // Wrapper.Transfer.LoggingLevelの値
        public int LogLevel { get; set; } = 1;
        // 1: 開発用の認証サーバーを使う
        public int Auth { get; set; }
        // 1: テストショットボタンを表示する
        public int TestShot { get; set; }
    }
}
