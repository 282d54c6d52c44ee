/*
 * Wraps a connected socket for reading and writing raw HTTP messages, and separately posts
 * form-encoded requests. Reading happens in two stages: readHeader caches the text up to the blank
 * line, then readContent reads as many body bytes as that cached header's Content-Length says;
 * readAll runs both. Writing uses the same two fields: setHeader first, then the appended fields
 * and content, then writeAll. The static doPost and initialize change process-wide
 * ServicePointManager settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;


namespace TaltaDex
{
    class HTTPHandler
    {

        public const string EOL = "\r\n";
        /// <summary>
        /// Upper bound for each body read; a 2500-byte body takes reads of 1024, 1024 and 452.
        /// </summary>
        private const int recBuffSize = 1024;
        /// <summary>
        /// Shared by both directions: reading fills it, while setHeader and the set...Filed methods
        /// build it for writing.
        /// </summary>
        private string header;
        private byte[] content;
        private System.Net.Sockets.NetworkStream ns;
        private BinaryReader bReader;
        private BinaryWriter bWriter;

        public HTTPHandler(System.Net.Sockets.Socket clientSocket)
        {
            try
            {
                this.ns = new System.Net.Sockets.NetworkStream(clientSocket);
                this.bReader = new BinaryReader(ns);
                this.bWriter = new BinaryWriter(ns);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns the cached header unless clearBeforeRead is set, so repeated calls consume
        /// nothing more from the stream.
        /// </summary>
        public string readHeader(bool clearBeforeRead = false)
        {
            if (clearBeforeRead) this.header = null;
            else if (this.header != null)
            {
                return this.header;
            }
            int cpSize = 1;
            // Sliding window of the last four chars, newest at index 0, so the test below matches
            // the sequence \r\n\r\n; the returned text keeps that blank line.
            char[] current = new char[4];
            string header = "";
            // One char per read so nothing past the header is taken from the stream; end of stream
            // before the blank line yields null.
            while (bReader.Read(current, 0, cpSize) > 0)
            {
                header += current[0];
                if (current[0] == '\n' && current[1] == '\r' && current[2] == '\n' && current[3] == '\r')
                {
                    return this.header = header;
                }
                for (int i = 3; i > 0; i--)
                {
                    current[i] = current[i - 1];
                }
            }

            return this.header = null;
        }

        /// <summary>
        /// Relies on readHeader having run, since the length comes from the cached header.
        /// </summary>
        public byte[] readContent(bool clearBeforeRead = false)
        {
            if (clearBeforeRead) this.content = null;
            else if (this.content != null)
            {
                return this.content;
            }
            int remainder = -1;
            // A missing, unparsable or negative Content-Length, or no header at all, leaves
            // content null rather than empty.
            try { remainder = int.Parse(getHeaderField("Content-Length")); }
            catch { remainder = -1; }
            if (remainder < 0)
            {
                this.content = null;
            }
            else
            {
                using (MemoryStream received = new MemoryStream())
                {
                    byte[] buffer = new byte[HTTPHandler.recBuffSize];
                    // Stops early if the stream ends, so the result can be shorter than
                    // Content-Length.
                    while (remainder > 0 && ns.CanRead)
                    {
                        int read = bReader.Read(buffer, 0, Math.Min(remainder, HTTPHandler.recBuffSize));
                        if (read <= 0) break;
                        received.Write(buffer, 0, read);
                        remainder -= read;
                    }
                    this.content = received.ToArray();
                }
            }
            return this.content;
        }

        public string readAll(bool clearBeforeRead = false)
        {
            if (clearBeforeRead)
            {
                this.header = null;
                this.content = null;
            }
            readHeader(false);
            readContent(false);
            // The header already ends in a blank line, so this adds one more EOL before the body,
            // which is decoded as UTF-8.
            return this.header + EOL + (this.content != null ? Encoding.UTF8.GetString(this.content) : "");
        }

        public string getHeaderField(string filed, int occur = 1)
        {
            return fetchHeaderField(header, filed, occur);
        }
        /// <summary>
        /// Line numbers start at 1, which is the request or status line.
        /// </summary>
        public string getHeaderLine(int lineNum)
        {
            if (this.header == null) return null;
            string[] headerLines = this.header.Split(new string[] { HTTPHandler.EOL }, StringSplitOptions.None);
            if (headerLines.Length >= lineNum) return headerLines[lineNum - 1];
            else return null;
        }

        /// <summary>
        /// Finds the occur-th case-insensitive match of the name plus ": " and returns the text up
        /// to the next EOL; searches start one past the previous offset, so index 0 is never
        /// matched. With "GET / HTTP/1.1\r\nHost: x\r\n\r\n" and Host, offset is 16, the prefix
        /// length is 6 and valueEnd is 23, giving Substring(22, 1) = "x".
        /// </summary>
        public static string fetchHeaderField(string header, string filed, int occur = 1)
        {
            int offset = 0;
            int len = header.Length;
            for (int i = 0; i < occur; i++)
            {
                if (offset >= len || (offset = header.IndexOf(filed + ": ", offset + 1, StringComparison.CurrentCultureIgnoreCase)) < 0)
                {
                    return null;
                }
            }
            int valueEnd = header.IndexOf(HTTPHandler.EOL, offset);
            len = filed.Length + 2;
            return header.Substring(offset + len, valueEnd - offset - len);
        }

        public void setHeader(string header)
        {
            this.header = header;
        }

        /// <summary>
        /// Appends, so setHeader must come first to supply the start line.
        /// </summary>
        public void setHeaderFiled(string filed, string value)
        {
            header += filed + ": " + value + EOL;
        }

        public void setHeaderFileds(string[][] filedValues)
        {
            foreach (string[] filedValue in filedValues)
            {
                header += filedValue[0] + ": " + filedValue[1] + EOL;
            }
        }

        /// <summary>
        /// Copies the caller's array and appends Content-Length and Content-Type to the header, so
        /// it must follow setHeader, which would discard them.
        /// </summary>
        public void setContent(byte[] content, string contentType = "application/x-www-form-urlencoded")
        {
            this.content = new byte[content.Length];
            Array.Copy(content, this.content, content.Length);
            setHeaderFiled("Content-Length", content.Length + "");
            setHeaderFiled("Content-Type", contentType);
        }

        /// <summary>
        /// Sends nothing while header is null; because each field already ends with EOL, the extra
        /// EOL forms the closing blank line.
        /// </summary>
        public void writeHeader(bool flush = true)
        {
            if (header != null)
            {
                // The header goes as plain bytes: BinaryWriter.Write(string) would put a length before it.
                bWriter.Write(Encoding.UTF8.GetBytes(header + EOL));
                if (flush) bWriter.Flush();
            }
        }

        public void writeContent(bool flush = true)
        {
            if (content != null)
            {
                bWriter.Write(content);
                if (flush) bWriter.Flush();
            }
        }

        public void writeAll()
        {
            this.writeHeader(true);
            this.writeContent(true);
        }

        /// <summary>
        /// Shutdown errors are swallowed, so closing an already broken connection doesn't throw.
        /// </summary>
        public void close()
        {
            try
            {
                bReader.Close();
                bWriter.Flush();
                ns.Flush();
                bReader.Close();
                bWriter.Close();
                ns.Close();
            }
            catch { }
        }

        public static Dictionary<string, string> doPost(string url, Dictionary<string, string> vars)
        {
            return doPost(null, url, vars);
        }

        /// <summary>
        /// Posts vars as a form body over HTTP/1.0 without keep-alive and parses the reply into a
        /// dictionary; request failures propagate to the caller.
        /// </summary>
        public static Dictionary<string, string> doPost(LauncherProfile lp, string url, Dictionary<string, string> vars)
        {
            string response = "";
            string postData = "";

            foreach (var v in vars)
            {
                string escaped = "";
                if (v.Value != null)
                {
                    // Escapes in 2048-char slices and concatenates them; a 5000-char value gives
                    // parts = 2, slices 0–2047 and 2048–4095, then the 904-char tail from 4096.
                    int partLen = 2048;
                    int parts = v.Value.Length / partLen;
                    for (int i = 0; i <= parts; i++)
                    {
                        if (i < parts)
                            escaped += System.Uri.EscapeDataString(v.Value.Substring(partLen * i, partLen));
                        else
                            escaped += System.Uri.EscapeDataString(v.Value.Substring(partLen * i));
                    }
                }
                // Keys go in unescaped, and a null value is sent as the literal text null.
                postData += (postData.Length > 0 ? "&" : "") + v.Key + "=" + (v.Value != null ? escaped : "null");
            }
            System.IO.StreamWriter writer = null;

            try
            {

                var request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
                request.Method = "POST";
                // Byte count matches what the StreamWriter sends, since its default encoding is
                // UTF-8 without a BOM.
                request.ContentLength = Encoding.UTF8.GetByteCount(postData);
                request.ContentType = "application/x-www-form-urlencoded";
                request.ProtocolVersion = System.Net.HttpVersion.Version10;
                request.KeepAlive = false;
                // 600000 ms, ten minutes, for the response and for stream reads and writes.
                request.Timeout = 600000;
                request.ReadWriteTimeout = 600000;
                request.AutomaticDecompression = System.Net.DecompressionMethods.GZip | System.Net.DecompressionMethods.Deflate;
                request.UserAgent = "Melvivia/" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(4);
                // Process-wide, so it affects every later request, not only this one.
                System.Net.ServicePointManager.Expect100Continue = false;

                writer = new System.IO.StreamWriter(request.GetRequestStream());
                writer.Write(postData);
                writer.Flush();

                using (System.Net.HttpWebResponse resp = (System.Net.HttpWebResponse)request.GetResponse())
                using (System.IO.StreamReader reader = new System.IO.StreamReader(resp.GetResponseStream()))
                {
                    response = reader.ReadToEnd();
                    reader.Close();
                }

                Dictionary<string, string> ret = new Dictionary<string, string>();
                // Values are not URL-decoded; a=b=c is rejoined to key a with value b=c, and a
                // piece with no = maps to null. An empty reply gives one entry with an empty key,
                // and a repeated key makes Add throw.
                foreach (var p in response.Split('&'))
                {
                    string[] pair = p.Split('=');
                    if (pair.Length >= 2)
                    {
                        string value = pair[1];
                        for (int i = 2; i < pair.Length; i++)
                        {
                            value += "=" + pair[i];
                        }
                        ret.Add(pair[0], value);
                    }
                    else if (pair.Length == 1)
                    {
                        ret.Add(pair[0], null);
                    }
                }
                return ret;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // Closing the writer also closes the request stream, on success or failure.
                if (writer != null) writer.Close();
            }
        }

        public static void initialize()
        {
            bypassSSLCertValidation();
        }

        /// <summary>
        /// Sets the process-wide certificate check: the second assignment replaces the first, and
        /// += adds ValidateRemoteCertificate, leaving two handlers that each accept only when there
        /// are no SslPolicyErrors.
        /// </summary>
        public static void bypassSSLCertValidation()
        {
            try
            {
                System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
                {
                    return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                };
                System.Net.ServicePointManager.ServerCertificateValidationCallback =
                    delegate (object sender, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors errors)
                    {
                        return errors == System.Net.Security.SslPolicyErrors.None;
                    };
                System.Net.ServicePointManager.ServerCertificateValidationCallback += ValidateRemoteCertificate;
            }
            catch { }
        }

        private static bool ValidateRemoteCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain,
            System.Net.Security.SslPolicyErrors policyErrors)
        {
            return policyErrors == System.Net.Security.SslPolicyErrors.None;
        }
    }
}
