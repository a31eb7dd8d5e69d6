// Stand-in for the Chilkat mail library (not served anywhere), with only the members the program
// calls. UnlockComponent is the library's licence check: no key exists, so it always refuses.
// The other members hand on to MailKit and MimeKit.
using System;
using System.IO;
using System.Text;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;

namespace Chilkat
{
    internal static class Licence
    {
        internal const string Refused = "UnlockComponent: the unlock code is not valid; the component stays locked.";
    }

    public class MailMan : IDisposable
    {
        /// <summary>
        /// The port is fixed at 25 and the session is never encrypted (SecureSocketOptions.None);
        /// Chilkat's MailMan instead has settable SmtpPort, SmtpSsl and StartTLS properties.
        /// </summary>
        private const int SmtpPort = 25;
        private readonly SmtpClient _smtp = new SmtpClient();

        public string SmtpHost { get; set; } = "";
        /// <summary>Seconds to wait for the server.</summary>
        public int ConnectTimeout { get; set; } = 30;
        /// <summary>
        /// In this stub LastErrorText changes only on a failed call, UnlockComponent or
        /// ClearSmtpSessionLog, so a later successful call leaves an old error in place; Chilkat
        /// rewrites it on each method call.
        /// </summary>
        public string LastErrorText { get; private set; } = "";

        public bool UnlockComponent(string pUnlockCode)
        {
            LastErrorText = Licence.Refused;
            return false;
        }

        /// <summary>
        /// Chilkat clears its SmtpSessionLog property here; this stub keeps no session log and
        /// clears LastErrorText instead.
        /// </summary>
        public void ClearSmtpSessionLog()
        {
            LastErrorText = "";
        }

        public bool OpenSmtpConnection()
        {
            return Try(() =>
            {
                _smtp.Timeout = ConnectTimeout * 1000;
                _smtp.Connect(SmtpHost, SmtpPort, SecureSocketOptions.None);
            });
        }

        public bool VerifySmtpConnection()
        {
            return _smtp.IsConnected && Try(() => _smtp.NoOp());
        }

        /// <summary>
        /// Checks the session; MailKit resets the SMTP transaction itself after a failed send.
        /// </summary>
        public void SmtpReset()
        {
            if (_smtp.IsConnected)
                Try(() => _smtp.NoOp());
        }

        public void CloseSmtpConnection()
        {
            if (_smtp.IsConnected)
                Try(() => _smtp.Disconnect(true));
        }

        public bool SendEmail(Email pEmail)
        {
            return Try(() =>
            {
                _smtp.Timeout = ConnectTimeout * 1000;
                _smtp.Send(pEmail.Message);
            });
        }

        public void Dispose()
        {
            _smtp.Dispose();
        }

        private bool Try(Action pAction)
        {
            try
            {
                pAction();
                return true;
            }
            catch (Exception ex)
            {
                LastErrorText = ex.Message;
                return false;
            }
        }
    }

    public class Mime : IDisposable
    {
        private MimePart _part = new MimePart("text", "plain");

        public string LastErrorText { get; private set; } = "";

        public bool UnlockComponent(string pUnlockCode)
        {
            LastErrorText = Licence.Refused;
            return false;
        }

        /// <summary>
        /// The body becomes the file's bytes, typed by its extension and base64 encoded.
        /// </summary>
        public bool SetBodyFromFile(string pPath)
        {
            try
            {
                _part = new MimePart(MimeTypes.GetMimeType(pPath))
                {
                    Content = new MimeContent(new MemoryStream(File.ReadAllBytes(pPath))),
                    ContentTransferEncoding = ContentEncoding.Base64,
                    ContentDisposition = new ContentDisposition(ContentDisposition.Attachment),
                    FileName = Path.GetFileName(pPath)
                };
                return true;
            }
            catch (Exception ex)
            {
                LastErrorText = ex.Message;
                return false;
            }
        }

        /// <summary>Content-Disposition value; an empty one removes the header.</summary>
        public string Disposition
        {
            get { return _part.ContentDisposition == null ? "" : _part.ContentDisposition.Disposition; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    _part.Headers.Remove(HeaderId.ContentDisposition);
                else
                    _part.ContentDisposition = new ContentDisposition(value);
            }
        }

        /// <summary>File name of the body; an empty one removes it.</summary>
        public string Filename
        {
            get { return _part.FileName ?? ""; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    _part.ContentType.Name = null;
                else
                    _part.FileName = value;
            }
        }

        public string GetMime()
        {
            return _part.ToString();
        }

        public void Dispose()
        {
            _part.Dispose();
        }
    }

    public class Email
    {
        internal MimeMessage Message { get; private set; } = new MimeMessage();

        public string LastErrorText { get; private set; } = "";

        /// <summary>
        /// The message becomes the parsed MIME text: its headers and body.
        /// </summary>
        public bool SetFromMimeText(string pMimeText)
        {
            try
            {
                Message = MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(pMimeText)));
                return true;
            }
            catch (Exception ex)
            {
                LastErrorText = ex.Message;
                return false;
            }
        }

        public void AddHeaderField(string pName, string pValue)
        {
            Message.Headers.Replace(pName, pValue ?? "");
        }

        public void RemoveHeaderField(string pName)
        {
            Message.Headers.RemoveAll(pName);
        }

        public string From
        {
            get { return Message.From.ToString(); }
            set
            {
                Message.From.Clear();
                InternetAddress oAddress;
                Message.From.Add(InternetAddress.TryParse(value, out oAddress) ? oAddress : new MailboxAddress(value, value));
            }
        }

        public string Subject
        {
            get { return Message.Subject; }
            set { Message.Subject = value; }
        }

        public void AddTo(string pDisplayName, string pAddress)
        {
            Message.To.Add(new MailboxAddress(pDisplayName, pAddress));
        }
    }
}
