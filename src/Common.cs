/*
 * Static helpers for a WordPress integration: Unix-time strings, a SHA-1 hex digest and an
 * HMAC-SHA256 Base64 digest, JSON conversion with one fixed UTC date format, pulling a message out
 * of an error string, and two FTP uploads. DebugInfo is shared static state that GetUnixTime
 * appends to on every call. The upload methods report their outcome as a string, "OK" or an error
 * prefix plus the exception message, instead of throwing.
 */
namespace Drarotro.Wordpress.Extensibility
{
    using FluentFTP;
    using System;
    using System.IO;
    using System.Net;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Json;
    using System.Text;

    public  static class Common
    {
        /// <summary>
        /// Creating the builder here means GetUnixTime can append to it without a null check.
        /// </summary>
        static Common()
        {
            DebugInfo = new StringBuilder();
        }

        public static StringBuilder DebugInfo { get; set; }

        public static Globals.Wordpress clsDadosWordpress { get; set; }

        public static string GetUnixTime(bool micro)
        {
            // Ticks are 100-nanosecond units, so the decimal string has the ten whole-second
            // digits followed by seven sub-second digits, as long as seconds since 1970 stay ten
            // digits long.
            var unixTime = (DateTime.UtcNow - new DateTime(1970, 1, 1)).Ticks;

            if (!micro)
            {
                DebugInfo.AppendLine(unixTime.ToString().Substring(0, 10));
                return unixTime.ToString().Substring(0, 10);
            }
            else
            {
                // For ticks 17000000001234567 this gives "0.12345600 1700000000": microseconds
                // padded to eight places, then the seconds. Substring(10, 6) needs at least 16
                // digits.
                DebugInfo.AppendLine("0." + unixTime.ToString().Substring(10, 6) + "00 " + unixTime.ToString().Substring(0, 10));
                return "0." + unixTime.ToString().Substring(10, 6) + "00 " + unixTime.ToString().Substring(0, 10);
            }
        }

        public static string GetSHA1(string message)
        {
            // Gives 40 lowercase hex characters with no separators.
            using (var sha1 = System.Security.Cryptography.SHA1.Create())
                return BitConverter.ToString(sha1.ComputeHash(Encoding.UTF8.GetBytes(message))).Replace("-", "").ToLowerInvariant();
        }

        public static string GetSHA256(string key, string message)
        {
            // This is a keyed HMAC, not a plain hash; the 32-byte result is returned as 44 Base64
            // characters.
            using (var hmac = new System.Security.Cryptography.HMACSHA256(Encoding.UTF8.GetBytes(key)))
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(message)));
        }      

        public static string TrataErro(string MensagemErro)
        {
           string resultado = "";
           string texto = MensagemErro;
           try
            {
                // Each of the first two steps drops everything up to the first colon and also the
                // final character. For a:b:[{"message":"x"}]}} this leaves [{"message":"x"}], and
                // the bracket steps then leave {"message":"x"}, so the result is "x".
                texto = texto.Substring(texto.IndexOf(':') + 1, texto.Length - texto.IndexOf(':') - 2);
                texto = texto.Substring(texto.IndexOf(':') + 1, texto.Length - texto.IndexOf(':') - 2);
                texto = texto.Substring(texto.IndexOf('[') + 1);
                texto = texto.Substring(0, texto.IndexOf(']'));
                ErrorMessage clsMensagemErro = DeserializeJSon<ErrorMessage>(texto);
                resultado = clsMensagemErro.message;

            } catch (Exception)
            {
               // Any failure in the parsing chain, such as a missing ']' or JSON that cannot be
               // read, falls back to the whole input unchanged.
               resultado = MensagemErro;
            }
            return resultado;
        }

        internal static T DeserializeJSon<T>(string jsonString)
        {

            // UseSimpleDictionaryFormat reads dictionaries as plain JSON objects rather than
            // key/value arrays.
            DataContractJsonSerializerSettings settings = new DataContractJsonSerializerSettings { DateTimeFormat = new DateTimeFormat("yyyy-MM-ddTHH:mm:ssZ"), UseSimpleDictionaryFormat = true };

            var ser = new DataContractJsonSerializer(typeof(T), settings);
            var stream = new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
            var data = (T)ser.ReadObject(stream);
            stream.Dispose();
            return data;
        }

        internal static string SerializeJSon<T>(T objeto)
        {
            var ser = new DataContractJsonSerializer(typeof(T), new DataContractJsonSerializerSettings { DateTimeFormat = new DateTimeFormat("yyyy-MM-ddTHH:mm:ssZ"), UseSimpleDictionaryFormat = true });
            using (var stream = new MemoryStream())
            {
                ser.WriteObject(stream, objeto);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        internal static string GetStreamContent(Stream stream, string charset)
        {
            // Encoding.GetEncoding throws on an unknown charset name. Disposing the reader also
            // closes the caller's stream.
            using (var reader = new StreamReader(stream, Encoding.GetEncoding(charset.Trim())))
                return reader.ReadToEnd();
        }

        public static string UploadLargeFiletoFTP(string OriginalFile, string DestinationFile)
        {
            string resultado="";
            FileStream fileStreamIn = null;
            Stream ftpStream = null;
            try
            {
                string ftpServerIP = IntegrationService.clsDadosWordPress.FTPAddress;

                fileStreamIn = new FileStream(OriginalFile, FileMode.Open, FileAccess.Read);
                string ftpUrl = String.Format("{0}/{1}", ftpServerIP, DestinationFile);
                FtpWebRequest ftpWebRequest = WebRequest.Create(ftpUrl) as FtpWebRequest;
                ftpWebRequest.Method = WebRequestMethods.Ftp.UploadFile;
                ftpWebRequest.Credentials = new NetworkCredential(IntegrationService.clsDadosWordPress.FTPLogin, IntegrationService.clsDadosWordPress.FTPPassword);
                ftpStream = ftpWebRequest.GetRequestStream();
                byte[] bufferread = new byte[8092];
                int bytesRead = 0;
                // The file is copied in 8092-byte chunks, so it is never held in memory whole.
                while ((bytesRead = fileStreamIn.Read(bufferread, 0, bufferread.Length)) != 0)
                {
                    ftpStream.Write(bufferread, 0, bytesRead);
                }
                ftpStream.Flush();
                resultado = "OK";
            }
            catch (Exception e)
            {
                resultado = "Erro ao enviar Vendas - " + e.Message;
            }
            finally
            {
                if (fileStreamIn != null)
                {
                    fileStreamIn.Close(); fileStreamIn.Dispose();
                }
                // Closing the stream finishes the transfer, so a refusal or a lost connection shows here.
                try { if (ftpStream != null) { ftpStream.Close(); ftpStream.Dispose(); } }
                catch (Exception e) { resultado = "Erro ao enviar Vendas - " + e.Message; }
            }
            return resultado;
        }

        public static string UploadFiletoICPFTP(string FTPAddress, string FTPLogin, string FTPPassword, string OriginalFile, string DestinationFile)
        {
            string resultado = "";
            try
            {
                using (var clientftp = new FtpClient())
                {
                    clientftp.Host = FTPAddress;
                    clientftp.Credentials = new NetworkCredential(FTPLogin, FTPPassword);
                    clientftp.Connect();
                    // Overwrite replaces an existing remote file, and true creates missing remote
                    // folders. Disposing the client at the end of the using block disconnects it.
                    clientftp.UploadFile(OriginalFile, DestinationFile, FtpRemoteExists.Overwrite, true);
                    resultado = "OK";
                }
            } catch (Exception e)
            {
                resultado = "Erro ao enviar ficheiro pdf - " + e.Message;
            }
            return resultado;
        }
    }
}
