// Stand-in for SAX's InputSource from a Java-on-.NET runtime: only what DocumentGenerator and the
// stand-in FOP Driver use.
namespace org.xml.sax
{
    public class InputSource
    {
        internal readonly java.io.StringReader characterStream;

        public InputSource(java.io.StringReader characterStream)
        {
            this.characterStream = characterStream;
        }

        // As in SAX, a character stream is read as it is: the encoding decodes nothing.
        public void setEncoding(string encoding)
        {
        }
    }
}
