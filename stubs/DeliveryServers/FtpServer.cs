// Stand-in for the FTP server that dictation delivery uploads dictations to: an FTP server on this
// machine (passive mode) whose root is its folder; uploaded files are stored there under the path
// given, and can be listed, fetched and deleted; folders can be made and changed into.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace DeliveryServers
{
    public class FtpServer : ServerBase
    {
        public FtpServer(string rootFolder, int port = 0) : base(rootFolder, port)
        {
        }

        protected override void serve(StreamReader reader, StreamWriter writer)
        {
            string current = "/";
            TcpListener data = null;
            writer.WriteLine("220 localhost FTP ready");
            string line;
            try
            {
                while ((line = reader.ReadLine()) != null)
                {
                    string argument;
                    string verb = split(line, out argument);
                    switch (verb)
                    {
                        case "USER": writer.WriteLine("331 Password required"); break;
                        // Any user name and any password are accepted here, whereas a real FTP
                        // server checks them and answers 530 when login fails.
                        case "PASS": writer.WriteLine("230 Logged in"); break;
                        case "SYST": writer.WriteLine("215 UNIX Type: L8"); break;
                        case "PWD": writer.WriteLine("257 \"" + current + "\""); break;
                        case "TYPE":
                        case "OPTS":
                        case "MODE":
                        case "STRU": writer.WriteLine("200 OK"); break;
                        case "NOOP": writer.WriteLine("200 OK"); break;
                        case "CWD":
                            string target = combine(current, argument);
                            if (Directory.Exists(local(target)))
                            {
                                current = target;
                                writer.WriteLine("250 OK");
                            }
                            else
                                writer.WriteLine("550 No such folder");
                            break;
                        case "MKD":
                            Directory.CreateDirectory(local(combine(current, argument)));
                            writer.WriteLine("257 \"" + combine(current, argument) + "\" created");
                            break;
                        case "PASV":
                            data?.Stop();
                            data = new TcpListener(IPAddress.Loopback, 0);
                            data.Start();
                            int port = ((IPEndPoint)data.LocalEndpoint).Port;
                            writer.WriteLine("227 Entering Passive Mode (127,0,0,1," + (port / 256) + "," + (port % 256) + ")");
                            break;
                        case "STOR":
                            string file = local(combine(current, argument));
                            if (data == null || !Directory.Exists(Path.GetDirectoryName(file)))
                            {
                                writer.WriteLine("550 Cannot store");
                                break;
                            }
                            writer.WriteLine("150 Opening data connection");
                            using (TcpClient client = data.AcceptTcpClient())
                            using (FileStream output = File.Create(file))
                                client.GetStream().CopyTo(output);
                            data.Stop();
                            data = null;
                            writer.WriteLine("226 Transfer complete");
                            break;
                        case "NLST":
                        case "RETR":
                            string path = local(combine(current, argument));
                            if (data == null || (verb == "NLST" ? !Directory.Exists(path) : !File.Exists(path)))
                            {
                                writer.WriteLine("550 Not found");
                                break;
                            }
                            writer.WriteLine("150 Opening data connection");
                            using (TcpClient client = data.AcceptTcpClient())
                            using (NetworkStream output = client.GetStream())
                            {
                                if (verb == "RETR")
                                    using (FileStream input = File.OpenRead(path))
                                        input.CopyTo(output);
                                else
                                {
                                    // Only files are listed, so subfolders never show up in the
                                    // names. A real server's NLST also lists them.
                                    byte[] names = System.Text.Encoding.UTF8.GetBytes(string.Join("\r\n", Directory.GetFiles(path).Select(Path.GetFileName)) + "\r\n");
                                    output.Write(names, 0, names.Length);
                                }
                            }
                            data.Stop();
                            data = null;
                            writer.WriteLine("226 Transfer complete");
                            break;
                        case "DELE":
                            // The answer is 250 without checking that the file was there, so a
                            // missing file is reported as deleted. A real FTP server answers 550
                            // when it cannot delete a file.
                            File.Delete(local(combine(current, argument)));
                            writer.WriteLine("250 Deleted");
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
            finally
            {
                data?.Stop();
            }
        }

        private static string combine(string current, string path)
        {
            string combined = path.StartsWith("/") ? path : current.TrimEnd('/') + "/" + path;
            return combined.Length > 1 ? combined.TrimEnd('/') : combined;
        }

        private string local(string ftpPath)
        {
            return Path.Combine(Folder, Uri.UnescapeDataString(ftpPath.TrimStart('/')).Replace('/', Path.DirectorySeparatorChar));
        }
    }
}
