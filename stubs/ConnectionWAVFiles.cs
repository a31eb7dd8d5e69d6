// Stand-in for the voicemail server's client library (not served anywhere): uploads a WAV file
// to the server's stream file store over HTTP. The stand-in server's receiver (stubs/server/
// wav_receiver.py) listens on WavStorePort; an upload counts as done when the server answers
// with a 2xx code.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Cisco.Unity.Connection
{
    public static class ConnectionWAVFiles
    {
        /// <summary>Port of the server's stream file store.</summary>
        public const int WavStorePort = 8088;

        /// <summary>Why the last upload failed.</summary>
        public static string LastError { get; private set; } = "";

        /// <summary>
        /// Sends the local file to the server under pRemoteFileName, logging in with the server's
        /// login; the proxy login is used when the system proxy asks for one.
        /// </summary>
        public static bool UploadWavFile(string pServerName, string pLoginName, string pPassword, string pLocalWavFilePath,
            string pRemoteFileName, string pProxyLoginName, string pProxyPassword)
        {
            LastError = "";
            if (!File.Exists(pLocalWavFilePath))
            {
                LastError = "local WAV file not found: " + pLocalWavFilePath;
                return false;
            }
            try
            {
                var oUri = new UriBuilder("http", pServerName, WavStorePort, "/streamfiles/" + Uri.EscapeDataString(pRemoteFileName)).Uri;
                var oRequest = (HttpWebRequest)WebRequest.Create(oUri);
                oRequest.Method = "PUT";
                oRequest.ContentType = "audio/wav";
                oRequest.Headers[HttpRequestHeader.Authorization] = "Basic " +
                    Convert.ToBase64String(Encoding.UTF8.GetBytes(pLoginName + ":" + pPassword));
                if (oRequest.Proxy != null && !string.IsNullOrEmpty(pProxyLoginName))
                    oRequest.Proxy.Credentials = new NetworkCredential(pProxyLoginName, pProxyPassword);
                byte[] oBytes = File.ReadAllBytes(pLocalWavFilePath);
                oRequest.ContentLength = oBytes.Length;
                using (Stream oStream = oRequest.GetRequestStream())
                    oStream.Write(oBytes, 0, oBytes.Length);
                using (var oResponse = (HttpWebResponse)oRequest.GetResponse())
                {
                    int iCode = (int)oResponse.StatusCode;
                    if (iCode >= 200 && iCode < 300)
                        return true;
                    LastError = "HTTP " + iCode + " " + oResponse.StatusDescription;
                }
            }
            catch (WebException ex)
            {
                var oResponse = ex.Response as HttpWebResponse;
                LastError = oResponse != null ? "HTTP " + (int)oResponse.StatusCode + " " + oResponse.StatusDescription : ex.Message;
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
            }
            return false;
        }
    }
}
