/*
 * Appends log lines to a per-day text file under the persistent data folder's log directory. The
 * constructor creates the directory, builds the file name from today's date and opens an append
 * stream that others may read and write while it is open. WriteLog hands each message to a
 * thread-pool work item, which calls Write through the _logWriter delegate. Write and Release take
 * the same static lock, so lines from any instance never interleave and the stream is not closed
 * in the middle of a line.
 */
using System;
using System.IO;
using UnityEngine;

namespace Assets.Script.Common
{
    public class LogWriter
    {
        /// <summary>
        /// 文件流
        /// </summary>
        FileStream _fs;
        /// <summary>
        /// 文件写入
        /// </summary>
        StreamWriter _sw;

        /// <summary>
        /// 日志写入的委托
        /// </summary>
        private Action<string, LogLevel> _logWriter;

        /// <summary>
        /// log路径
        /// </summary>
        string _logPath = Application.persistentDataPath + "/log/";
        /// <summary>
        /// log名
        /// </summary>
        string _logFileName = "log_{0}.txt";
        /// <summary>
        /// log完整路径
        /// </summary>
        string _logFilePath = string.Empty;

        public LogWriter()
        {
            if (!Directory.Exists(_logPath))
            {
                Directory.CreateDirectory(_logPath);
            }

            // With the format yyyyMMdd the placeholder in "log_{0}.txt" becomes eight digits, so
            // every LogWriter created on the same day appends to the same file.
            _logFilePath = _logPath + string.Format(_logFileName, DateTime.Today.ToString("yyyyMMdd"));

            try
            {
                _logWriter = Write;

                //创建流
                _fs = new FileStream(_logFilePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                _sw = new StreamWriter(_fs);
            }
            catch (Exception ex)
            {
                // If opening the file fails, the error goes only to the Unity console; _sw stays
                // null and Write then skips every message without a trace.
                Debug.LogError(ex.Message);
            }
        }

        /// <summary>
        /// 释放对象
        /// </summary>
        public void Release()
        {
            lock (_locker)
            {
                if (_sw != null)
                {
                    _sw.Close();
                    _sw.Dispose();
                }

                if (_fs != null)
                {
                    _fs.Close();
                    _fs.Dispose();
                }
            }
        }

        /// <summary>
        /// 写入日志
        /// </summary>
        /// <param name="msg"></param>
        private void Write(string msg, LogLevel level)
        {
            lock (_locker)
            {
                try
                {
                    if (_sw != null)
                    {
                        _sw.WriteLine(msg);
                        // Flushing after each line puts the text into the file at once instead of
                        // leaving it in the writer's buffer.
                        _sw.Flush();
                    }
                }
                catch (Exception ex)
                {
                    Debug.LogError(ex.Message);
                }
            }
        }

        public void UpdateLog()
        {
        }

        /// <summary>
        /// 写入日志
        /// </summary>
        /// <param name="msg"></param>
        public void WriteLog(string msg, LogLevel level)
        {
            //文件写入包含跨线程，开辟线程写入
            System.Threading.ThreadPool.QueueUserWorkItem(_ => _logWriter(msg, level));
        }

        private static readonly object _locker = new object();
    }
}
