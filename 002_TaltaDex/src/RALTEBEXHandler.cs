/*
 * Serves files from a directory tree found relative to the working directory, answering each HTTP
 * request on one client socket with the file bytes and a sniffed MIME type, or with a 404. The
 * constructor does all the work: it reads the request through HTTPHandler, resolves its path with
 * the recursive searchDir and writes the response. It repeats on the same connection while the
 * client asks for keep-alive and files are found.
 */
using System;

namespace TaltaDex
{
    class RALTEBEXHandler
    {
        private const string RALTEBEX_DIR = @"..\..\RALTEBEX";

        [System.Runtime.InteropServices.DllImport("urlmon.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern UInt32 FindMimeFromData(IntPtr pBC,
                      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string pwzUrl,
                      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)]
                      byte[] pBuffer,
                      UInt32 cbSize,
                      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string pwzMimeProposed,
                      UInt32 dwMimeFlags,
                      out IntPtr ppwzMimeOut,
                      UInt32 dwReserverd
        );
        /// <summary>
        /// Any exception ends the loop silently, including the one raised when a closed connection
        /// leaves no request line; finally closes the socket.
        /// </summary>
        public RALTEBEXHandler(System.Net.Sockets.Socket clientSocket)
        {
            try
            {
                HTTPHandler httpHandler = new HTTPHandler(clientSocket);
                bool keepAlive = false;
                bool fileExists = false;
                do
                {
                    httpHandler.readAll(true);
                    // The second token of the request line is compared exactly as sent, including
                    // any query string.
                    string requestedFile = httpHandler.getHeaderLine(1).Split(' ')[1];
                    // A missing Connection field throws here and leaves keepAlive at its value
                    // from the previous request.
                    try { keepAlive = httpHandler.getHeaderField("Connection").ToLower() == "keep-alive"; } catch { }
                    string filePath;
                    if (fileExists = searchDir(RALTEBEX_DIR, requestedFile, out filePath))
                    {
                        httpHandler.setHeader("HTTP/1.1 200 OK\r\n");
                        httpHandler.setHeaderFiled("Date", DateTime.UtcNow.ToString("r"));
                        httpHandler.setHeaderFiled("Cache-Control", "no-cache");
                        httpHandler.setHeaderFiled("Connection", keepAlive ? "keep-alive" : "close");
                        httpHandler.setContent(System.IO.File.ReadAllBytes(filePath), getMimeFromFile(filePath));
                        httpHandler.writeAll();
                    }
                    else
                    {
                        // A 404 always closes, and a false fileExists ends the loop.
                        httpHandler.setHeader("HTTP/1.1 404 Not Found\r\n");
                        httpHandler.setHeaderFiled("Date", DateTime.UtcNow.ToString("r"));
                        httpHandler.setHeaderFiled("Connection", "close");
                        httpHandler.writeHeader();
                    }
                } while (keepAlive && fileExists);
                httpHandler.close();
                clientSocket.Close();
            }
            catch { }
            finally
            {
                try
                {
                    clientSocket.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// Depth-first search in which a directory's files come before its subdirectories and the
        /// first match wins. ..\..\RALTEBEX\img\a.png becomes \img\a.png without the root, then
        /// /img/a.png, which matches that request.
        /// </summary>
        private bool searchDir(string dirPath, string requestedFilePath, out string foundFilename)
        {
            foreach (string filename in System.IO.Directory.GetFiles(dirPath))
            {
                if (requestedFilePath == filename.Replace(RALTEBEX_DIR, "").Replace(@"\", "/"))
                {
                    foundFilename = filename;
                    return true;
                }
            }
            foreach (string subDir in System.IO.Directory.GetDirectories(dirPath))
            {
                if (searchDir(subDir, requestedFilePath, out foundFilename)) return true;
            }
            foundFilename = null;
            return false;
        }

        /// <summary>
        /// Returns the text after the last / (or else the last \), cut at a ? that isn't first;
        /// a/b/c.txt?x=1 gives c.txt.
        /// </summary>
        private string getFilename(string path, bool incPath = false)
        {
            int slash = path.LastIndexOf("/");
            if (slash < 0)
                slash = path.LastIndexOf(@"\");
            if (slash < 0)
                return path;
            string file = path.Substring(slash + 1);
            if (file.IndexOf('?') > 0)
                file = file.Substring(0, file.IndexOf('?'));
            return file;
        }

        public string getMimeFromFile(string filename)
        {
            if (!System.IO.File.Exists(filename)) throw new System.IO.FileNotFoundException(filename + " not found");

            // Only the first 256 bytes are sniffed; a shorter file leaves the rest zero.
            byte[] buffer = new byte[256];
            using (System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                if (fs.Length >= 256)
                    fs.Read(buffer, 0, 256);
                else
                    fs.Read(buffer, 0, (int)fs.Length);
            }
            try
            {
                System.IntPtr mimeTypePtr;
                // The return code is ignored; the string comes from COM memory, so it is freed
                // after copying. Any exception gives unknown/unknown.
                FindMimeFromData(IntPtr.Zero, null, buffer, 256, null, 0, out mimeTypePtr, 0);
                string mime = System.Runtime.InteropServices.Marshal.PtrToStringUni(mimeTypePtr);
                System.Runtime.InteropServices.Marshal.FreeCoTaskMem(mimeTypePtr);
                return mime;
            }
            catch
            {
                return "unknown/unknown";
            }
        }
    }
}
