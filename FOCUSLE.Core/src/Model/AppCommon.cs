/*
 * Application name and version constants, joined into the wizard's title bar.
 */
namespace FOCUSLE.Model
{
    public static class AppCommon
    {
        public const string AppName = "FOCUS LE";
        public const string AppVersion = "1.0.0";
    }
}
