// Stand-in for the java.io classes of a Java-on-.NET runtime: only what DocumentGenerator and the
// stand-in FOP Driver use.
namespace java.io
{
    public class StringReader
    {
        internal readonly string text;

        public StringReader(string text)
        {
            this.text = text;
        }
    }

    public class ByteArrayOutputStream
    {
        internal readonly System.IO.MemoryStream buffer = new System.IO.MemoryStream();

        public sbyte[] toByteArray()
        {
            return System.Array.ConvertAll(buffer.ToArray(), b => (sbyte)b);
        }
    }
}
