/*
 * Sends each log message as one UTF-8 UDP datagram to the receiver set in Initialize, and drops
 * messages below the configured level. Each line has the form time [Level] message, with the time
 * given to the millisecond.
 */
using System;
using System.Net.Sockets;
using System.Text;
using Wrapper.Transfer;

namespace FOCUSLE.Util
{
    /// <summary>
    /// ログを一行ずつUDPでログ受信側(host:port)へ送る。Initialize前は何も送らない
    /// </summary>
    public class TransferLogger : ILogger
    {
        private UdpClient _client;
        private LoggingLevel _level;

        public void Initialize(string host, int port, LoggingLevel level)
        {
            _level = level;
            _client = new UdpClient();
            // For UDP, Connect only fixes the default remote endpoint; no receiver has to be
            // listening.
            _client.Connect(host, port);
        }

        public void Debug(string message) { Send(LoggingLevel.Debug, message); }
        public void Info(string message) { Send(LoggingLevel.Info, message); }
        public void Error(string message) { Send(LoggingLevel.Error, message); }

        private void Send(LoggingLevel level, string message)
        {
            // The comparison uses the numeric values of LoggingLevel, so anything below the
            // configured value is dropped.
            if (_client == null || level < _level)
            {
                return;
            }
            byte[] line = Encoding.UTF8.GetBytes($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{level}] {message}");
            try
            {
                _client.Send(line, line.Length);
            }
            catch (SocketException)
            {
                // 受信側が無くても続ける
            }
        }
    }
}
