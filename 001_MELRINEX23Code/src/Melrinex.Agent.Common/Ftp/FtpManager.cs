using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Policy;

namespace Melrinex.Agent.Common.Ftp
{
    /// <summary>
    /// Provides communication with FTP servers, allowing donwload and upload files to and from the server.
    /// </summary>
    public class FtpManager
    {
        #region Events

        /// <summary>
        /// Occurs when the download progress changes.
        /// </summary>
        public event EventHandler OnDownloadProgressChanged;

        /// <summary>
        /// Occurs when the file was sucesfully downloaded.
        /// </summary>
        public event EventHandler OnDownloadCompleted;

        /// <summary>
        /// Occurs when a file download failed.
        /// </summary>
        public event EventHandler OnDownloadFailed;

        /// <summary>
        /// Occurs when the file was downloaded an the client was disconnected.
        /// </summary>
        public event EventHandler OnDownloadChunkFailed;

        /// <summary>
        /// Occurs when the upload progress changes.
        /// </summary>
        public event EventHandler OnUploadProgressChanged;

        /// <summary>
        /// Occurs when the file was sucesfully uploaded.
        /// </summary>
        public event EventHandler OnUploadCompleted;

        /// <summary>
        /// Occurs when a file upload failed.
        /// </summary>
        public event EventHandler OnUploadFailed;

        /// <summary>
        /// Occurs when the file was uploaded and the client was disconnected.
        /// </summary>
        public event EventHandler OnUploadChunkFailed;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new istance of the <see cref="FtpManager" /> class.
        /// </summary>
        /// <param name="sourceFileFtpPath">The desired file's path to download from the Ftp Server</param>
        /// <param name="targetFileLocalPath">The desired file's path to download, locally</param>
        /// <param name="triesToDownload">Number of tries in case donwload fails</param>
        /// <param name="timeOutSeconds">Number of seconds that have to pass to make a request time out</param>
        /// <param name="userName">The name of the user that requests the donwload</param>
        /// <param name="password">The password of the user that requests the donwload</param>
        /// <param name="usePassiveFtpConnection">Value indicating wether the ftp connection should be passive or not</param>
        public FtpManager(string sourceFileFtpPath, string targetFileLocalPath, int triesToDownload, int timeOutSeconds, string userName, string password, bool usePassiveFtpConnection)
        {
            // This overload leaves TargetFileFtpPath null and EnableSsl false, so UploadFile needs
            // TargetFileFtpPath set before it is called.
            SourceFileFtpPath = sourceFileFtpPath;
            TargetFileLocalPath = targetFileLocalPath;
            TriesToDownload = triesToDownload;
            AverageTimeWhenDownloadFailed = 0;
            TimeOutSeconds = timeOutSeconds;
            UserName = userName;
            Password = password;
            UsePassiveFtpConnection = usePassiveFtpConnection;
            ExceptionMessage = string.Empty;
            Length = 0;
            TotalDownloadedBytes = 0;
            CurrentTry = 0;
            DownloadHasFinished = false;
            // One duration slot per try; UploadFile also counts its tries with TriesToDownload and
            // writes into this same array.
            _triesDuration = new TimeSpan[triesToDownload];
        }

        /// <summary>
        /// Initializes a new istance of the <see cref="FtpManager" /> class.
        /// </summary>
        /// <param name="sourceFileFtpPath">The desired file's path to download from the source Ftp Server</param>
        /// <param name="targetFileLocalPath">The desired file's path to download, locally</param>
        /// <param name="triesToDownload">Number of tries in case donwload fails</param>
        /// <param name="timeOutSeconds">Number of seconds that have to pass to make a request time out</param>
        /// <param name="userName">The name of the user that requests the donwload</param>
        /// <param name="password">The password of the user that requests the donwload</param>
        /// <param name="usePassiveFtpConnection">Value indicating wether the ftp connection should be passive or not</param>
        public FtpManager(string sourceFileFtpPath, string targetFileLocalPath, string targetFileFtpPath, int triesToDownload, int timeOutSeconds, string userName, string password, bool usePassiveFtpConnection, bool enableSsl)
        {
            SourceFileFtpPath = sourceFileFtpPath;
            TargetFileFtpPath = targetFileFtpPath;
            TargetFileLocalPath = targetFileLocalPath;
            TriesToDownload = triesToDownload;
            AverageTimeWhenDownloadFailed = 0;
            TimeOutSeconds = timeOutSeconds;
            UserName = userName;
            Password = password;
            UsePassiveFtpConnection = usePassiveFtpConnection;
            KeepAlive = false;
            EnableSsl = enableSsl;
            ExceptionMessage = string.Empty;
            Length = 0;
            TotalDownloadedBytes = 0;
            CurrentTry = 0;
            DownloadHasFinished = false;
            UploadHasFinished = false;
            _triesDuration = new TimeSpan[triesToDownload];
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the desired file's path to download from the Ftp Server
        /// </summary>
        public string SourceFileFtpPath;

        /// <summary>
        /// Gets or sets the desired file's path where to upload the file in the destination Ftp Server.
        /// </summary>
        public string TargetFileFtpPath;

        /// <summary>
        /// Gets or sets the desired file's path to download, locally
        /// </summary>
        public string TargetFileLocalPath;

        /// <summary>
        /// Gets the average time in seconds of the tries duration to download the file when a download fails
        /// </summary>
        public int AverageTimeWhenDownloadFailed
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the length of the file to download
        /// </summary>
        public long Length
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the number of bytes to download
        /// </summary>
        public long Offset
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the total sum of bytes downloaded
        /// </summary>
        public long TotalDownloadedBytes
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the amount of tries to download the file
        /// </summary>
        public int TriesToDownload;

        /// <summary>
        /// Gets the amount of tries to upload the file
        /// </summary>
        public int TriesToUpload;

        /// <summary>
        /// Gets the current try number
        /// </summary>
        public int CurrentTry
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the timeout to use in the requests
        /// </summary>
        public int TimeOutSeconds;

        /// <summary>
        /// Gets the user name to use in the requests
        /// </summary>
        public string UserName;

        /// <summary>
        /// Gets the password to use in the requests
        /// </summary>
        public string Password;

        /// <summary>
        /// Gets no alive the connection to use in the requests. 
        /// The connection is closed after the data transfer has completed, regardless of this setting.
        /// </summary>
        public bool KeepAlive;

        /// <summary>
        /// Gets the passive value that indicates if the ftp connection should be passive
        /// </summary>
        public bool UsePassiveFtpConnection;

        /// <summary>
        /// Gets the value that indicates wether the ftp connection should be securized with SSL or not.
        /// </summary>
        public bool EnableSsl;

        /// <summary>
        /// Gets a value indicating if the download has finished
        /// </summary>
        public bool DownloadHasFinished
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the total sum of bytes uploaded
        /// </summary>
        public long TotalUploadedBytes
        {
            get;
            private set;
        }

        /// <summary>
        /// Message with the error description
        /// </summary>
        public string ExceptionMessage;

        /// <summary>
        /// Gets a value indicating if the upload has finished
        /// </summary>
        public bool UploadHasFinished
        {
            get;
            private set;
        }
        #endregion

        #region Private Atributes

        // Saves the duration of each file download try
        private TimeSpan[] _triesDuration;

        #endregion

        #region Public Methods
        /// <summary>
        /// Downloads the file from the ftp server.
        /// </summary>
        /// <exception cref="FtpException">Exception generated when there's a problem with the remote FTP server or file</exception>
        /// <exception cref="FileException">Exception generated when there's a problem with the local file.</exception>
        /// <exception cref="WebException">Exception generated when there's a connection problem</exception>
        public void Download()
        {
            // Local file size, used as the resume offset; it keeps its last value across tries.
            long tempLength = 0;
            int tries = TriesToDownload;

            // Seconds to milliseconds for both Timeout and ReadWriteTimeout: 30 gives 30000.
            int requestTimeout = TimeOutSeconds * 1000;

            DateTime triesStartDate = DateTime.Now;
            DateTime triesEndDate = DateTime.Now;

            while (tries > 0)
            {
                triesStartDate = DateTime.Now;
                ExceptionMessage = string.Empty;
                try
                {
                    // Tries to make connection and get the size of the file
                    SetFileLength(SourceFileFtpPath, UserName, Password, UsePassiveFtpConnection);

                    // Verify if the file already exists locally and get its size
                    if (System.IO.File.Exists(TargetFileLocalPath))
                        tempLength = new System.IO.FileInfo(TargetFileLocalPath).Length;

                    // In case the file already complete its lenght we stop the download
                    if (tempLength == this.Length)
                    {
                        // A local file whose size equals the server size counts as complete
                        // without comparing contents.
                        DownloadHasFinished = true;
                        break;
                    }

                    // The request starts at offset tempLength and the local file is opened in
                    // Append mode, so bytes already on disk are kept and the rest is added after
                    // them.
                    using (System.IO.Stream ftpStream = GetFileFromFtpAsStream(
                        SourceFileFtpPath, UserName, Password, UsePassiveFtpConnection, tempLength, requestTimeout))
                    {
                        using (System.IO.FileStream localFileStream = new System.IO.FileStream(TargetFileLocalPath, System.IO.FileMode.Append))
                        {
                            // 4096-byte buffer; the progress event fires once per read, including
                            // the final read that returns 0.
                            byte[] chunk = new byte[4096];
                            try
                            {
                                int readedBytes = ftpStream.Read(chunk, 0, chunk.Length);
                                // Progress is counted from the resume point: 1000 bytes on disk
                                // plus a first read of 4096 gives 5096.
                                TotalDownloadedBytes = tempLength + readedBytes;

                                if (OnDownloadProgressChanged != null)
                                    OnDownloadProgressChanged(this, EventArgs.Empty);

                                while (readedBytes > 0)
                                {
                                    localFileStream.Write(chunk, 0, readedBytes);
                                    readedBytes = ftpStream.Read(chunk, 0, chunk.Length);
                                    TotalDownloadedBytes += readedBytes;

                                    if (OnDownloadProgressChanged != null)
                                        OnDownloadProgressChanged(this, EventArgs.Empty);
                                }

                                DownloadHasFinished = true;
                                // Leaves the loop over tries, so this try gets no duration entry
                                // and tries is not decremented.
                                break;
                            }
                            catch (WebException we)
                            {
                                // CurrentTry is zero-based here: with 3 tries the first one gives
                                // 0, which is also the slot index used for _triesDuration below.
                                CurrentTry = TriesToDownload - tries;
                                triesEndDate = DateTime.Now;
                                ExceptionMessage = string.Format(
                                    "A WebException occurred when downloading the file. Try {0} of {1}. Exception: {2}"
                                    , CurrentTry, TriesToDownload, we.Message);

                                if (we.InnerException != null)
                                    ExceptionMessage += Environment.NewLine + we.InnerException.Message;

                                // If there's some chunk that was downloaded is shown
                                if (OnDownloadChunkFailed != null)
                                    OnDownloadChunkFailed(this, EventArgs.Empty);
                            }
                            catch (Exception ex)
                            {
                                CurrentTry = TriesToDownload - tries;
                                triesEndDate = DateTime.Now;
                                ExceptionMessage = string.Format(
                                    "An unknown Exception occurred when downloading file. Try {0} of {1}. Exception: {2}"
                                    , CurrentTry, TriesToDownload, ex.Message);

                                if (ex.InnerException != null)
                                    ExceptionMessage += Environment.NewLine + ex.InnerException.Message;

                                // If there's some chunk that was downloaded is shown
                                if (OnDownloadChunkFailed != null)
                                    OnDownloadChunkFailed(this, EventArgs.Empty);
                            }
                        }

                        // After a failed read the local size is re-read; if it now equals the
                        // server size, the download still counts as finished.
                        if (System.IO.File.Exists(TargetFileLocalPath))
                            tempLength = new System.IO.FileInfo(TargetFileLocalPath).Length;
                        else
                            tempLength = 0;

                        // In case the file already complete its lenght we stop the download
                        if (tempLength == this.Length)
                        {
                            DownloadHasFinished = true;
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Covers failures of the size request, the local file checks and opening the
                    // stream; the message names the size step for all of them.
                    CurrentTry = TriesToDownload - tries;
                    triesEndDate = DateTime.Now;
                    ExceptionMessage = string.Format(
                        "An error occurred when determing file's size. Try {0} of {1}. Exception: {2}"
                        , CurrentTry, TriesToDownload, ex.Message);

                    if (ex.InnerException != null)
                        ExceptionMessage += Environment.NewLine + ex.InnerException.Message;

                    // If there's some chunk that was downloaded is shown
                    if (OnDownloadChunkFailed != null)
                        OnDownloadChunkFailed(this, EventArgs.Empty);
                }
                // Every path that reaches this line has set CurrentTry and triesEndDate in one of
                // the catch blocks.
                _triesDuration[CurrentTry] = triesEndDate - triesStartDate;
                // Discount one try
                tries--;
            }

            if (DownloadHasFinished)
            {
                if (OnDownloadCompleted != null)
                    OnDownloadCompleted(this, EventArgs.Empty);
            }
            else
            {
                // tries is 0 only when every try failed. The average is the sum of all slots
                // divided by the array length: 10, 20 and 30 s over 3 tries give 20. It is
                // computed only when a handler is attached, and this method does not throw.
                if (tries == 0)
                {
                    if (OnDownloadFailed != null)
                    {
                        TimeSpan totalTime = new TimeSpan();
                        for (int triesUsed = 0; triesUsed < _triesDuration.Length; triesUsed++)
                        {
                            totalTime += _triesDuration[triesUsed];
                        }
                        AverageTimeWhenDownloadFailed = (int)(totalTime.TotalSeconds / _triesDuration.Length);
                        OnDownloadFailed(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Downloads the specified file using an FTP server. 
        /// </summary>
        /// <exception cref="FtpException">Exception generated when there's a problem with the remote FTP server or file</exception>
        /// <exception cref="FileException">Exception generated when there's a problem with the local file.</exception>
        public void DownloadWithSsl()
        {
            long tempLength = 0;
            int tries = TriesToDownload;
            // Filled only by the outer catch, with the full exception text; it becomes the message
            // of the exception thrown after the last try.
            string exceptionMessage = string.Empty;

            DateTime triesStartDate = DateTime.Now;
            DateTime triesEndDate = DateTime.Now;

            while (tries > 0)
            {
                triesStartDate = DateTime.Now;
                ExceptionMessage = string.Empty;
                try
                {
                    // First it's necessary to set the file length
                    Length = GetFileSize(SourceFileFtpPath);

                    // After it's necessary to verify if the file already exists among local and verify its size
                    if (System.IO.File.Exists(TargetFileLocalPath))
                        tempLength = new System.IO.FileInfo(TargetFileLocalPath).Length;

                    // Sets the offset in the download
                    Offset = tempLength;

                    // In case the file already complete its lenght we stop the download
                    if (tempLength == this.Length)
                    {
                        DownloadHasFinished = true;
                        break;
                    }

                    // Creates an Ftp Connection
                    FtpWebRequest connection = CreateConnectionToFtpServer(
                        SourceFileFtpPath, UserName, Password, TimeOutSeconds, KeepAlive, UsePassiveFtpConnection, EnableSsl);

                    // Set tue Method and the offset
                    connection.Method = System.Net.WebRequestMethods.Ftp.DownloadFile;
                    // Resumes the transfer at the local file size, which matches the Append mode
                    // used for the local stream.
                    connection.ContentOffset = tempLength;

                    FtpWebResponse ftpResponse = (FtpWebResponse)connection.GetResponse();
                    using (System.IO.Stream ftpStream = ftpResponse.GetResponseStream())
                    {
                        using (System.IO.FileStream localFileStream = new System.IO.FileStream(TargetFileLocalPath, System.IO.FileMode.Append))
                        {
                            byte[] chunk = new byte[4096];
                            try
                            {
                                int readedBytes = ftpStream.Read(chunk, 0, chunk.Length);
                                TotalDownloadedBytes = tempLength + readedBytes;

                                if (OnDownloadProgressChanged != null)
                                    OnDownloadProgressChanged(this, EventArgs.Empty);

                                while (readedBytes > 0)
                                {
                                    localFileStream.Write(chunk, 0, readedBytes);
                                    readedBytes = ftpStream.Read(chunk, 0, chunk.Length);
                                    TotalDownloadedBytes += readedBytes;

                                    if (OnDownloadProgressChanged != null)
                                        OnDownloadProgressChanged(this, EventArgs.Empty);
                                }

                                DownloadHasFinished = true;
                                break;
                            }
                            catch (WebException we)
                            {
                                // CurrentTry is one-based here: the first of 3 tries gives 1, and
                                // the duration goes to slot CurrentTry - 1.
                                CurrentTry = TriesToDownload - (tries - 1);
                                triesEndDate = DateTime.Now;
                                ExceptionMessage = string.Format(
                                    "A WebException occurred when downloading the file. Try {0} of {1}. Exception: {2}"
                                    , CurrentTry, TriesToDownload, we.Message);

                                if (we.InnerException != null)
                                    ExceptionMessage += Environment.NewLine + we.InnerException.Message;

                                // If there's some chunk that was downloaded is shown
                                if (OnDownloadChunkFailed != null)
                                    OnDownloadChunkFailed(this, EventArgs.Empty);
                            }
                            catch (Exception ex)
                            {
                                CurrentTry = TriesToDownload - (tries - 1);
                                triesEndDate = DateTime.Now;
                                ExceptionMessage = string.Format(
                                    "An unknown Exception occurred when downloading file. Try {0} of {1}. Exception: {2}"
                                    , CurrentTry, TriesToDownload, ex.Message);

                                if (ex.InnerException != null)
                                    ExceptionMessage += Environment.NewLine + ex.InnerException.Message;

                                // If there's some chunk that was downloaded is shown
                                if (OnDownloadChunkFailed != null)
                                    OnDownloadChunkFailed(this, EventArgs.Empty);
                            }
                        }

                        if (System.IO.File.Exists(TargetFileLocalPath))
                            tempLength = new System.IO.FileInfo(TargetFileLocalPath).Length;
                        else
                            tempLength = 0;

                        // In case the file already complete its lenght we stop the download
                        if (tempLength == this.Length)
                        {
                            DownloadHasFinished = true;
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // ToString includes the stack trace. Failures caught in the read loop do not
                    // change this text, so the thrown message carries the last outer failure, if
                    // any.
                    exceptionMessage = ex.ToString();
                    CurrentTry = TriesToDownload - (tries - 1);
                    triesEndDate = DateTime.Now;
                    ExceptionMessage = string.Format(
                        "An error occurred when determing file's size. Try {0} of {1}. Exception: {2}"
                        , CurrentTry, TriesToDownload, ex.Message);

                    if (ex.InnerException != null)
                        ExceptionMessage += Environment.NewLine + ex.InnerException.Message;

                    // If there's some chunk that was downloaded is shown
                    if (OnDownloadChunkFailed != null)
                        OnDownloadChunkFailed(this, EventArgs.Empty);
                }
                _triesDuration[CurrentTry - 1] = triesEndDate - triesStartDate;
                tries--;
            }
            // In case there are no tries left we shall throw a failure
            if (DownloadHasFinished)
            {
                if (OnDownloadCompleted != null)
                    OnDownloadCompleted(this, EventArgs.Empty);
            }
            else
            {
                if (tries == 0)
                {
                    if (OnDownloadFailed != null)
                    {
                        TimeSpan totalTime = new TimeSpan();
                        for (int triesUsed = 0; triesUsed < _triesDuration.Length; triesUsed++)
                        {
                            totalTime += _triesDuration[triesUsed];
                        }
                        AverageTimeWhenDownloadFailed = (int)(totalTime.TotalSeconds / _triesDuration.Length);
                        OnDownloadFailed(this, EventArgs.Empty);
                    }
                    // Unlike Download, this method throws once all tries have failed, after
                    // OnDownloadFailed has been raised.
                    throw new Exception("Download Fail: " + exceptionMessage);
                }
            }
        }

        /// <summary>
        /// Uploads the file to the specified Ftp Server
        /// </summary>
        /// <exception cref="FtpException">Exception generated when there's a problem with the remote FTP server or file</exception>
        /// <exception cref="WebException">Exception generated when there's a connection problem</exception>
        public void UploadFile()
        {
            long localFileLength = 0;
            // The try count, CurrentTry and the _triesDuration size all come from TriesToDownload;
            // TriesToUpload is not read here.
            int tries = TriesToDownload;
            // False until the remote file has been seen in this call. The first time it is seen it
            // is deleted so the upload starts fresh; later tries keep the partial remote file and
            // resume from its size.
            bool readPosition = false;
            string exceptionMessage = string.Empty;

            DateTime triesStartDate = DateTime.Now;
            DateTime triesEndDate = DateTime.Now;

            while (tries > 0)
            {
                triesStartDate = DateTime.Now;
                ExceptionMessage = string.Empty;
                try
                {
                    FtpWebRequest ftpConnection = CreateConnectionToFtpServer(TargetFileFtpPath, UserName, Password, TimeOutSeconds, KeepAlive, UsePassiveFtpConnection, EnableSsl);

                    // <summary>Checks if the file exists in the server</summary>
                    bool exists = CheckFileExists(ftpConnection);
                    // When the remote file does not exist, Length keeps its current value and is
                    // used as the start position below.
                    if (exists)
                    {
                        // <summary>The thread is not in the first try, which means that the file exists already and it has been downloaded</summary>
                        if (readPosition)
                            Length = GetFileSize(TargetFileFtpPath);
                        // <summary>It's the first try for the thread, so the file must not exists in the server, it must be deleted</summary>
                        else
                        {
                            // Deleted on first sight so no older remote copy is appended to.
                            DeleteFile(TargetFileFtpPath);
                            readPosition = true;
                        }

                        // <summary>Gets the length of the file in local</summary>
                        if (System.IO.File.Exists(TargetFileLocalPath))
                            localFileLength = new System.IO.FileInfo(TargetFileLocalPath).Length;

                        Offset = localFileLength;

                        // Equal sizes mean the remote copy already holds every local byte.
                        if (localFileLength == Length)
                        {
                            UploadHasFinished = true;
                            break;
                        }
                    }

                    #region Prepare the ftp connection for uploading

                    // A second request is needed because an FtpWebRequest can be sent only once,
                    // and the first one was used by the existence check.
                    FtpWebRequest uploadFtpConnection = CreateConnectionToFtpServer(TargetFileFtpPath, UserName, Password, TimeOutSeconds, KeepAlive, UsePassiveFtpConnection, EnableSsl);

                    // <summary>Checks if the file exists in the server and in that case it must append the file instead of recreating</summary>
                    // <remarks>Known limitation: Only Small change can be supported in append operation. The maximum is the size of buffer</remarks>
                    uploadFtpConnection.Method = System.Net.WebRequestMethods.Ftp.AppendFile;

                    // <summary>Gets the Stream of the FTP Connection</summary>
                    // <remarks>In this stream we shall write the bytes</remarks>
                    System.IO.Stream ftpStream = uploadFtpConnection.GetRequestStream();
                    #endregion

                    using (ftpStream)
                    using (System.IO.FileStream localFileStream = new System.IO.FileStream(TargetFileLocalPath, System.IO.FileMode.Open))
                    {
                        // <summary>Sets the position of the file in local, if the file already existed in the Ftp server then the file will continue downloading from the point it was left</summary>
                        localFileStream.Position = Length;
                        // The local stream was positioned at Length, so only the missing tail is
                        // sent: 10000 local bytes with 8192 already remote sends 1808, which
                        // AppendFile adds to the end of the remote file.
                        byte[] chunk = new byte[4096];
                        try
                        {
                            int fileBytesReaded = localFileStream.Read(chunk, 0, chunk.Length);
                            // Progress is counted from the remote size, in the same way as
                            // downloads count from the local size.
                            TotalUploadedBytes = Length + fileBytesReaded;
                            if (OnUploadProgressChanged != null)
                                OnUploadProgressChanged(this, EventArgs.Empty);

                            while (fileBytesReaded > 0)
                            {
                                ftpStream.Write(chunk, 0, fileBytesReaded);
                                fileBytesReaded = localFileStream.Read(chunk, 0, chunk.Length);
                                TotalUploadedBytes += fileBytesReaded;
                                if (OnUploadProgressChanged != null)
                                    OnUploadProgressChanged(this, EventArgs.Empty);
                            }

                            // Closing the request stream completes the upload before the try is
                            // marked finished.
                            ftpStream.Close();

                            UploadHasFinished = true;
                            break;
                        }
                        catch (WebException ex)
                        {
                            CurrentTry = TriesToDownload - (tries - 1);
                            triesEndDate = DateTime.Now;
                            ExceptionMessage = string.Format(
                                "A WebException occurred when downloading the file. Try {0} of {1}. Exception: {2}"
                                , CurrentTry, TriesToDownload, ex.Message);

                            if (ex.InnerException != null)
                                ExceptionMessage += Environment.NewLine + ex.InnerException.Message;

                            if (OnUploadChunkFailed != null)
                                OnUploadChunkFailed(this, EventArgs.Empty);
                        }
                        catch (Exception ex)
                        {
                            CurrentTry = TriesToDownload - (tries - 1);
                            triesEndDate = DateTime.Now;
                            ExceptionMessage = string.Format(
                                "A WebException occurred when downloading the file. Try {0} of {1}. Exception: {2}"
                                , CurrentTry, TriesToDownload, ex.Message);

                            if (ex.InnerException != null)
                                ExceptionMessage += Environment.NewLine + ex.InnerException.Message;

                            if (OnUploadChunkFailed != null)
                                OnUploadChunkFailed(this, EventArgs.Empty);
                        }
                    }
                    ftpStream.Close();

                    if (System.IO.File.Exists(TargetFileLocalPath))
                        localFileLength = new System.IO.FileInfo(TargetFileLocalPath).Length;
                    else
                        localFileLength = 0;

                    if (localFileLength == Length)
                    {
                        UploadHasFinished = true;
                        break;
                    }
                }
                catch (WebException ex)
                {
                    exceptionMessage = ex.ToString();
                    CurrentTry = TriesToDownload - (tries - 1);
                    triesEndDate = DateTime.Now;
                    ExceptionMessage = string.Format(
                        "An error occurred when determing file's size. Try {0} of {1}. Exception: {2}"
                        , CurrentTry, TriesToDownload, ex.Message);

                    if (ex.InnerException != null)
                        ExceptionMessage += Environment.NewLine + ex.InnerException.Message;

                    if (OnUploadChunkFailed != null)
                        OnUploadChunkFailed(this, EventArgs.Empty);
                }
                catch (Exception ex)
                {
                    exceptionMessage = ex.ToString();
                    CurrentTry = TriesToDownload - (tries - 1);
                    triesEndDate = DateTime.Now;
                    ExceptionMessage = string.Format(
                        "An error occurred when determing file's size. Try {0} of {1}. Exception: {2}",
                        CurrentTry, TriesToDownload, ex.Message);

                    if (ex.InnerException != null)
                        ExceptionMessage += Environment.NewLine + ex.InnerException.Message;

                    if (OnUploadChunkFailed != null)
                        OnUploadChunkFailed(this, EventArgs.Empty);
                }
                // CurrentTry is one-based here, as in DownloadWithSsl, so the slot index is
                // CurrentTry - 1.
                _triesDuration[CurrentTry - 1] = triesEndDate - triesStartDate;
                // <summary>Discount one try</summary>
                tries--;
            }

            // <summary>In case there are no more tries the exception 
            if (UploadHasFinished)
            {
                if (OnUploadCompleted != null)
                    OnUploadCompleted(this, EventArgs.Empty);
            }
            else
            {
                if (tries == 0)
                {
                    if (OnUploadFailed != null)
                    {
                        TimeSpan totalTime = new TimeSpan();
                        for (int triesUsed = 0; triesUsed < _triesDuration.Length; triesUsed++)
                        {
                            totalTime += _triesDuration[triesUsed];
                        }
                        // The upload average is stored in AverageTimeWhenDownloadFailed, since
                        // there is no separate upload property.
                        AverageTimeWhenDownloadFailed = (int)(totalTime.TotalSeconds / _triesDuration.Length);
                        OnUploadFailed(this, EventArgs.Empty);
                    }
                    throw new Exception("Upload Fail: " + exceptionMessage);
                }
            }
        }

        /// <summary>
        /// Gets the size of the file to download
        /// </summary>
        /// <param name="fileFtpPath">The url of the file</param>
        /// <returns>Size of the file in the Ftp Server</returns>
        public long GetFileSize(string fileFtpPath)
        {
            FtpWebRequest request = CreateConnectionToFtpServer(fileFtpPath, UserName, Password, TimeOutSeconds, KeepAlive, UsePassiveFtpConnection, EnableSsl);
            request.Method = System.Net.WebRequestMethods.Ftp.GetFileSize;

            FtpWebResponse response = (FtpWebResponse)request.GetResponse();
            // For a GetFileSize request, ContentLength carries the size the server reports.
            long result = response.ContentLength;
            response.Close();
            return result;
        }

        /// <summary>
        /// Deletes a file in the Ftp server.
        /// </summary>
        /// <param name="fileFtpPath">The url of the file in the ftp server</param>
        public void DeleteFile(string fileFtpPath)
        {
            FtpWebRequest request = CreateConnectionToFtpServer(fileFtpPath, UserName, Password, TimeOutSeconds, KeepAlive, UsePassiveFtpConnection, EnableSsl);
            request.Method = System.Net.WebRequestMethods.Ftp.DeleteFile;

            FtpWebResponse response = (FtpWebResponse)request.GetResponse();
            response.Close();
        }

        /// <summary>
        /// Gets the list of the files inside the directory
        /// </summary>
        /// <exception cref="FtpException">Exception generated when there's a problem with the remote FTP server or file</exception>
        /// <exception cref="WebException">Exception generated when there's a connection problem</exception>
        public List<string> GetListDirectory()
        {
            List<string> files = new List<string>();

            // Creates an Ftp Connection
            FtpWebRequest connection = CreateConnectionToFtpServer(
                SourceFileFtpPath, UserName, Password, TimeOutSeconds, KeepAlive, UsePassiveFtpConnection, EnableSsl);

            // ListDirectory returns bare names, one per line.
            connection.Method = System.Net.WebRequestMethods.Ftp.ListDirectory;

            FtpWebResponse response = (FtpWebResponse)connection.GetResponse();
            System.IO.Stream streamFile = response.GetResponseStream();
            System.IO.StreamReader streamReaderFile = new System.IO.StreamReader(streamFile);

            try
            {
                string file = streamReaderFile.ReadLine();
                while (file != null)
                {
                    files.Add(file);
                    file = streamReaderFile.ReadLine();
                }
            }
            finally
            {
                streamFile.Close();
                streamReaderFile.Close();
                response.Close();
            }

            return files;
        }

        /// <summary>
        /// Gets the detailed list of the files inside the directory
        /// </summary>
        /// <exception cref="FtpException">Exception generated when there's a problem with the remote FTP server or file</exception>
        /// <exception cref="WebException">Exception generated when there's a connection problem</exception>
        public List<string> GetListDirectoryDetails()
        {
            List<string> files = new List<string>();

            // Creates an Ftp Connection
            FtpWebRequest connection = CreateConnectionToFtpServer(
                SourceFileFtpPath, UserName, Password, TimeOutSeconds, KeepAlive, UsePassiveFtpConnection, EnableSsl);

            // ListDirectoryDetails lines are returned exactly as the server formats them, without
            // parsing.
            connection.Method = WebRequestMethods.Ftp.ListDirectoryDetails;

            FtpWebResponse response = (FtpWebResponse)connection.GetResponse();
            System.IO.Stream streamFile = response.GetResponseStream();
            System.IO.StreamReader streamReaderFile = new System.IO.StreamReader(streamFile);

            try
            {
                string file = streamReaderFile.ReadLine();
                while (file != null)
                {
                    files.Add(file);
                    file = streamReaderFile.ReadLine();
                }
            }
            finally
            {
                streamFile.Close();
                streamReaderFile.Close();
                response.Close();
            }

            return files;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Sets the size of the object.
        /// </summary>
        /// <exception cref="FtpException">Exception generated when there's a problem with the remote FTP server or file</exception>
        /// <exception cref="FileException">Exception generated when there's a problem with the local file.</exception>
        /// <param name="ftpUrl">The URL of the file in the FTP.</param>
        /// <param name="username">The FTP user name.</param>
        /// <param name="password">The FTP password.</param>
        /// <param name="usePassive">If <i>true</i> the connection will be passive.</param>
        private void SetFileLength(string ftpUrl, string username, string password, bool usePassive)
        {
            // Built directly rather than through CreateConnectionToFtpServer: no timeout, no SSL,
            // and credentials are set even when empty.
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftpUrl);
            request.KeepAlive = false;
            request.UsePassive = usePassive;
            request.Credentials = new NetworkCredential(username, password);
            request.Method = WebRequestMethods.Ftp.GetFileSize;
            FtpWebResponse response = (FtpWebResponse)request.GetResponse();
            this.Length = response.ContentLength;
            response.Close();
        }

        /// <summary>
        /// Checks wether the target file in the server exists.
        /// </summary>
        /// <param name="request">The request of the ftp connection</param>
        /// <returns>Value indicating wether the file exists or not.</returns>
        private static bool CheckFileExists(WebRequest request)
        {
            try
            {
                // Sends the request passed in, which cannot be sent again afterwards.
                request.Method = WebRequestMethods.Ftp.GetFileSize;
                FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                response.Close();
                return true;
            }
            catch (WebException ex)
            {
                FtpWebResponse response = ex.Response as FtpWebResponse;
                // Only status 550 (ActionNotTakenFileUnavailable) means the file is absent; any
                // other error, including one with no response, is rethrown to the caller's retry
                // loop.
                if (response == null || response.StatusCode != FtpStatusCode.ActionNotTakenFileUnavailable)
                    throw;
                return false;
            }
        }

        /// <summary>
        /// Gets the content of a file in memory.
        /// </summary>
        /// <exception cref="FtpException">Exception generated when there's a problem with the remote FTP server or file</exception>
        /// <exception cref="FileException">Exception generated when there's a problem with the local file.</exception>
        /// <param name="ftpUrl">The URL of the file in the FTP.</param>
        /// <param name="username">The username to access the FTP.</param>
        /// <param name="password">The password of the user that requests the connection.</param>
        /// <param name="usePassive">If <i>true</i> the connection will be passive.</param>
        /// <param name="offset">The number where the download should start.</param>
        /// <returns></returns>
        private System.IO.Stream GetFileFromFtpAsStream(string ftpUrl, string username, string password, bool usePassive, long offset, int requestTimeout)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftpUrl);
            request.KeepAlive = false;
            request.ReadWriteTimeout = requestTimeout;
            request.Timeout = requestTimeout;
            request.ContentOffset = offset;
            request.UsePassive = usePassive;
            // Binary mode keeps the bytes identical to the server file, so byte offsets and local
            // sizes line up.
            request.UseBinary = true;
            request.Credentials = new NetworkCredential(username, password);
            request.Method = WebRequestMethods.Ftp.DownloadFile;
            FtpWebResponse response = (FtpWebResponse)request.GetResponse();
            // The caller owns the returned stream; disposing it ends the data transfer.
            return response.GetResponseStream();
        }
        #endregion

        #region ExclusiveForSsl

        /// <summary>
        /// Creates a Ftp connection to an Ftp server in specific file path
        /// </summary>
        /// <exception cref="FtpException">Exception generated when there's a problem with the remote FTP server or file</exception>
        /// <param name="ftpUrl">The url of the file</param>
        /// <param name="userName">The name of the user that is doing the request</param>
        /// <param name="password">The password of the user that is doing the request</param>
        /// <param name="timeOut">The number of seconds when a request is cancelled by timeout</param>
        /// <param name="keeAlive">Value indicating wether the connection should be alive or not.</param>
        /// <returns>Instance of FtpWebRequest</returns>
        private FtpWebRequest CreateConnectionToFtpServer(
            string ftpUrl, string userName, string password, int timeOut, bool keepAlive, bool usePassive, bool enableSsl)
        {
            // Addresses containing "ftps" or "sftp" anywhere skip the Uri check and go straight to
            // WebRequest.Create.
            ftpUrl = ftpUrl.Trim();
            if (!(ftpUrl.Contains("ftps") || ftpUrl.Contains("sftp")))
            {
                // Throws UriFormatException for a relative or malformed address, which the callers
                // count as a failed try.
                Uri testUri = new Uri(ftpUrl);
                ftpUrl = testUri.ToString();

                // A non-ftp scheme only records ExceptionMessage; for an http address the cast
                // below then throws InvalidCastException.
                if (testUri.Scheme != Uri.UriSchemeFtp)
                    ExceptionMessage = string.Format("La direccion: {0} no es valida.", ftpUrl);
            }

            FtpWebRequest connection = (FtpWebRequest)WebRequest.Create(ftpUrl);
            // Credentials are set only when both name and password are non-empty; otherwise the
            // FtpWebRequest defaults apply.
            if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password))
            {
                connection.Credentials = new NetworkCredential(userName, password);
            }

            // Seconds to milliseconds: 30 gives 30000. Only Timeout is set here, and
            // ReadWriteTimeout keeps its default.
            connection.Timeout = timeOut * 1000;
            connection.KeepAlive = keepAlive;
            connection.UsePassive = usePassive;
            connection.EnableSsl = enableSsl;

            return connection;
        }
        #endregion
    }
}
