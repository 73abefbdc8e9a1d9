// Stands in for Package.Zip.ZipOutputStream: hands on to SharpZipLib's ZipOutputStream.
namespace Package.Zip
{
    public class ZipOutputStream : ICSharpCode.SharpZipLib.Zip.ZipOutputStream
    {
        public ZipOutputStream(System.IO.Stream baseOutputStream) : base(baseOutputStream) { }
    }
}
