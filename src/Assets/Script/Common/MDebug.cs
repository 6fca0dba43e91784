/*
 * Sends every message Unity logs to an on-screen console and, when enabled, to a log file. The
 * static constructor subscribes ProcessExceptionReport to Application.logMessageReceived, so the
 * hook is in place the first time any MDebug member is used. The Info, Log, Error and Warning
 * wrappers only forward to UnityEngine.Debug and reach the handler through that event. The handler
 * maps the Unity log type to a LogLevel and tests it against CurrentScreenLevels and
 * CurrentWriteLevels, each behind its own switch; file output goes through a LogWriter made on
 * first use and closed by Release.
 */
using System;
using System.Diagnostics;
using System.Text;
using UnityEngine;

namespace Assets.Script.Common
{
    public class MDebug
    {
        /// <summary>
        /// 运行时
        /// </summary>
        private static LogWriter _logWriter;

        #region 全局开关
        /// <summary>
        /// 日志信息选用的等级
        /// </summary>
        public static LogLevel CurrentLogLevels = LogLevel.All;
        /// <summary>
        /// 显示屏幕打印日志的等级
        /// </summary>
        public static LogLevel CurrentScreenLevels = LogLevel.Error;
        /// <summary>
        /// 写文件所打印的日志等级
        /// </summary>
        public static LogLevel CurrentWriteLevels = LogLevel.Error;
        /// <summary>
        /// 是否开启写入log文件
        /// </summary>
        private static bool _isOpenWrite = false;
        /// <summary>
        /// 是否开启log显示
        /// </summary>
        private static bool _isOpenScreenDebug = true;
        #endregion 全局开关

        static MDebug()
        {
            Application.logMessageReceived += ProcessExceptionReport;
        }

        /// <summary>
        /// 处理日志
        /// </summary>
        /// <param name="message"></param>
        /// <param name="stackTrace"></param>
        /// <param name="type"></param>
        private static void ProcessExceptionReport(string message, string stackTrace, LogType type)
        {
            // Any LogType not listed below keeps this Debug level.
            LogLevel level = LogLevel.Debug;
            switch (type)
            {
                case LogType.Assert:
                    level = LogLevel.Debug;
                    break;
                case LogType.Error:
                    level = LogLevel.Error;
                    break;
                case LogType.Exception:
                    level = LogLevel.Error;
                    break;
                case LogType.Log:
                    level = LogLevel.Info;
                    break;
                case LogType.Warning:
                    level = LogLevel.Warning;
                    break;
                default:
                    break;
            }

            // A level passes only when all its bits are set in the mask; with the default mask
            // Error, an Error or Exception entry gives Error & Error == Error and is shown.
            if (level == (CurrentScreenLevels & level) && _isOpenScreenDebug)
            {
                MonoSingleton<ScreenDebug>.Instance.LogInfo(message+"\n"+ stackTrace, stackTrace, type);
            }

            // File output also needs SetWriteLog(true), since _isOpenWrite starts false.
            if (level == (CurrentWriteLevels & level) && _isOpenWrite)
            {
                WriteLog(" [SYS_" + level + "]: " + message + '\n' + stackTrace, level);
            }
        }

        /// <summary>
        /// Puts the timestamp directly in front of the message with no separator, so each message
        /// brings its own leading space, as the " [SYS_" prefix does; the LogWriter is created on
        /// the first call.
        /// </summary>
        public static void WriteLog(string message, LogLevel level)
        {
            //写入文件在时间戳后面信息
            string msg = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss,fff") + message;

            if (_logWriter == null)
            {
                _logWriter = new LogWriter();
            }

            _logWriter.WriteLog(msg, level);
        }

        public static void Release()
        {
            if (_logWriter != null)
            {
                _logWriter.Release();
            }
        }

        /// <summary>
        /// 堆栈
        /// </summary>
        /// <returns></returns>
        private static string GetStacksInfo()
        {
            StringBuilder sb = new StringBuilder();
            StackTrace tmpStackTrace = new StackTrace(true);
            StackFrame[] frames = tmpStackTrace.GetFrames();

            // Frame 0 is this method and frame 1 its caller, so starting at 2 leaves both out of
            // the text.
            for (int i = 2; i < frames.Length; i++)
            {
                sb.AppendLine(frames[i].ToString());
            }

            return sb.ToString();
        }

        public static void Info(string message)
        {
            UnityEngine.Debug.Log(message);
        }

        public static void Log(string message)
        {
            UnityEngine.Debug.Log(message);
        }

        public static void Error(string message)
        {
            UnityEngine.Debug.LogError(message);
        }

        public static void Warning(string message)
        {
            UnityEngine.Debug.LogWarning(message);
        }

        public static void SetWriteLog(bool isOpen)
        {
            _isOpenWrite = isOpen;
        }

        public static void SetScreenDebug(bool isOpen)
        {
            _isOpenScreenDebug = isOpen;
        }
    }
}
