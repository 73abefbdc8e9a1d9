// Stand-in for the mail and FTP servers of dictation delivery, run on their own:
// DeliveryServers.exe <folder> [smtpPort] [ftpPort] serves <folder>/mail and <folder>/ftp on this
// machine until Enter is pressed.
using System;
using System.IO;

namespace DeliveryServers
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : "delivery";
            using (var smtp = new SmtpServer(Path.Combine(folder, "mail"), args.Length > 1 ? int.Parse(args[1]) : 2525))
            using (var ftp = new FtpServer(Path.Combine(folder, "ftp"), args.Length > 2 ? int.Parse(args[2]) : 2121))
            {
                Console.WriteLine("smtp://localhost:" + smtp.Port + "/  ->  " + smtp.Folder);
                Console.WriteLine("ftp://localhost:" + ftp.Port + "/  ->  " + ftp.Folder);
                Console.ReadLine();
            }
        }
    }
}
