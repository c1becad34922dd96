/*
 * Defines the activation-code check against the authentication server and the result object it
 * fills.
 */
namespace FOCUSLE.Util
{
    /// <summary>
    /// アクティベーションコードを認証サーバーで確認する
    /// </summary>
    public interface IAuthenticator
    {
        /// <summary>
        /// 認証する。結果はresultに入る
        /// </summary>
        bool Authenticate(string activationCode, string softwareVersion, AuthenticateResult result);
    }

    public class AuthenticateResult
    {
        // 0: 成功
        public int ErrorCode { get; set; } = -1;
        public string ErrorMessage { get; set; } = "";
        public string Notification { get; set; } = "";
        public string CustomerPageURL { get; set; } = "";

        public bool CanUsePocus()
        {
            // Only ErrorCode 0 allows use; the default of -1 means that a result the authenticator
            // never filled counts as a failure.
            return ErrorCode == 0;
        }
    }
}
