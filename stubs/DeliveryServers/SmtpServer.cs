// Stand-in for the mail server that dictation delivery sends e-mails to: an SMTP server on this
// machine that takes each message (with its attachments) and keeps it as an .eml file, named after
// its arrival, in its mail folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DeliveryServers
{
    public class SmtpServer : ServerBase
    {
        public SmtpServer(string mailFolder, int port = 0) : base(mailFolder, port)
        {
        }

        protected override void serve(StreamReader reader, StreamWriter writer)
        {
            var recipients = new List<string>();
            writer.WriteLine("220 localhost SMTP ready");
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string argument;
                switch (split(line, out argument))
                {
                    case "EHLO":
                    case "HELO":
                        writer.WriteLine("250 localhost");
                        break;
                    case "MAIL":
                        recipients.Clear();
                        writer.WriteLine("250 OK");
                        break;
                    case "RCPT":
                        // RCPT is accepted with or without an earlier MAIL, and its address is not
                        // checked, whereas an SMTP server following RFC 5321 answers 503 when
                        // commands come in that order.
                        recipients.Add(argument);
                        writer.WriteLine("250 OK");
                        break;
                    case "DATA":
                        if (recipients.Count == 0)
                        {
                            writer.WriteLine("503 No recipients");
                            break;
                        }
                        writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                        var message = new StringBuilder();
                        while ((line = reader.ReadLine()) != null && line != ".")
                            message.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
                        // Only the message text is saved here, so the envelope sender and
                        // recipients are lost.
                        File.WriteAllText(Path.Combine(Folder, DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + Guid.NewGuid().ToString("N") + ".eml"), message.ToString());
                        writer.WriteLine("250 OK");
                        break;
                    case "RSET":
                        recipients.Clear();
                        writer.WriteLine("250 OK");
                        break;
                    case "NOOP":
                        writer.WriteLine("250 OK");
                        break;
                    case "QUIT":
                        writer.WriteLine("221 Bye");
                        return;
                    default:
                        writer.WriteLine("502 Command not implemented");
                        break;
                }
            }
        }
    }
}
