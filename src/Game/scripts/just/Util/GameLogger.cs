/*
 * Appends timestamped text log entries to a file on behalf of Logger. The constructor opens the
 * file only when recording is requested and the platform matches, so on any other platform all
 * writes are skipped. Each entry is flushed at once, and the finalizer closes the handles.
 */
using System;
using System.IO;
using UnityEngine;

namespace Engine
{
    public class GameLogger : IRecord
    {
        private FileStream mFile;
        private BinaryWriter mFileWriter;

        /// <summary>
        /// Only the Windows or macOS editor (file beside the Assets folder) and Android or iOS
        /// (persistent data folder) open a file. Append mode creates a missing file and keeps
        /// earlier entries.
        /// </summary>
        public GameLogger(bool IsRecord)
        {
            if (!IsRecord)
                return;
            //Editor模式下
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
            {
                mFile = new FileStream(Application.dataPath + "/../diablo_Log.log", FileMode.Append);
                mFileWriter = new BinaryWriter(mFile);
            }
            else if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                mFile = new FileStream(Application.persistentDataPath + "/diablo_Log.log", FileMode.Append);
                mFileWriter = new BinaryWriter(mFile);
            }
        }
        /// <summary>
        /// Handles are closed here only when running as the Windows player or editor.
        /// </summary>
        ~GameLogger()
        {
            if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
            {
                if (mFileWriter != null)
                {
                    mFileWriter.Close();
                    mFileWriter = null;
                }
                if (mFile != null)
                {
                    mFile.Close();
                    mFile = null;
                }
            }
        }

        public void Log(string msg)
        {
            if (mFileWriter == null)
                return;
            // Writing a char array emits the encoded text with no length prefix, so each line
            // reads as plain text like "[INFO：<time>]msg" ending in CRLF.
            mFileWriter.Write(string.Concat("[INFO：", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "]", msg, "\r\n").ToCharArray());
            mFileWriter.Flush();
        }

        public void LogWarn(string msg)
        {
            if (mFileWriter == null)
                return;
            mFileWriter.Write(string.Concat("[WARN：", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "]", msg, "\r\n").ToCharArray());
            mFileWriter.Flush();
        }

        public void LogError(string msg)
        {
            if (mFileWriter == null)
                return;
            mFileWriter.Write(string.Concat("[ERROR：", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "]", msg, "\r\n").ToCharArray());
            mFileWriter.Flush();
        }
    }
}
