// Stand-in for the maker's licence server (CertificationWrapper's REST API): it always refuses.
namespace FOCUSLE.Util
{
    public class Authenticator : IAuthenticator
    {
        public bool Authenticate(string activationCode, string softwareVersion, AuthenticateResult result)
        {
            result.ErrorCode = 11;
            result.ErrorMessage = "The activation code could not be confirmed by the licence server (stand-in: always refuses).";
            return false;
        }
    }
}
