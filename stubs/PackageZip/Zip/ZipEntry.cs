// Stands in for Package.Zip.ZipEntry: hands on to SharpZipLib's ZipEntry.
namespace Package.Zip
{
    public class ZipEntry : ICSharpCode.SharpZipLib.Zip.ZipEntry
    {
        public ZipEntry(string name) : base(name) { }
    }
}
