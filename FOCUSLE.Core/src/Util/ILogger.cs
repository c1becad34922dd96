/*
 * Defines the three-level logging interface, plus a logger that discards everything, for code that
 * must run before a real logger exists.
 */
namespace FOCUSLE.Util
{
    public interface ILogger
    {
        void Debug(string message);
        void Info(string message);
        void Error(string message);
    }

    /// <summary>
    /// 何も出力しないロガー
    /// </summary>
    public class NullLogger : ILogger
    {
        public void Debug(string message) { }
        public void Info(string message) { }
        public void Error(string message) { }
    }
}
