/*
 * Turns XSL-FO text into PDF bytes through the Apache FOP driver, runs an XSLT stylesheet over an
 * XML string, and converts between UTF-8 text and the signed byte arrays that the Java-side types
 * use. The byte helpers are inverses of each other. The methods share no state.
 */
using System;
using System.Text;

namespace MyComponent
{
    public class DocumentGenerator
    {
        public static sbyte[] GeneratePDF(string sFoFileContent)
        {
            try
            {
                org.xml.sax.InputSource oInputSource = new org.xml.sax.InputSource(new java.io.StringReader(sFoFileContent));

                oInputSource.setEncoding("WINDOWS-1250");
                java.io.ByteArrayOutputStream oByteArrayOutputStream = new java.io.ByteArrayOutputStream();

                org.apache.fop.apps.Driver oDriver = new org.apache.fop.apps.Driver(oInputSource, oByteArrayOutputStream);
                oDriver.setRenderer(org.apache.fop.apps.Driver.RENDER_PDF);

                // The driver parses the input and renders PDF into the in-memory stream, which
                // then holds the whole document.
                oDriver.run();
                return oByteArrayOutputStream.toByteArray();

            }
            catch (System.Exception oException)
            {
                // The new exception carries only the original message, not its type or inner
                // exception.
                throw new ApplicationException(oException.Message);
            }
        }

        public static string ArrayConvertToString(sbyte[] oSBytes)
        {
            byte[] oBytes = new byte[oSBytes.Length];
            // BlockCopy keeps each bit pattern, so a signed byte of -56 becomes the byte 200.
            Buffer.BlockCopy(oSBytes, 0, oBytes, 0, oBytes.Length);

            System.Text.UTF8Encoding oUTF8Encoding = new System.Text.UTF8Encoding();
            return oUTF8Encoding.GetString(oBytes);
        }

        public static sbyte[] GenerateBinary(string Content)
        {
            System.Text.UTF8Encoding oUTF8Encoding = new System.Text.UTF8Encoding();
            byte[] oBytes = oUTF8Encoding.GetBytes(Content);

            sbyte[] sBytesResult = new sbyte[oBytes.Length];
            // Bytes above 127 come out negative, for example 200 becomes -56.
            Buffer.BlockCopy(oBytes, 0, sBytesResult, 0, sBytesResult.Length);

            return sBytesResult;
        }

        public static string TransformXML(string xml, string xslt)
        {
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            // A null resolver keeps external entities and DTDs from being fetched. The same
            // setting is repeated on every document and reader below.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xml);

            System.Xml.XmlDocument xslDoc = new System.Xml.XmlDocument();
            xslDoc.XmlResolver = null;
            xslDoc.InnerXml = xslt;

            byte[] xmlBytes = System.Text.Encoding.UTF8.GetBytes(xmlDoc.OuterXml);
            byte[] xsltBytes = System.Text.Encoding.UTF8.GetBytes(xslDoc.OuterXml);
            System.IO.MemoryStream xsltStream = new System.IO.MemoryStream(xsltBytes);
            System.IO.MemoryStream xmlInputStream = new System.IO.MemoryStream(xmlBytes);

            System.Xml.XmlTextReader styleTextReader = new System.Xml.XmlTextReader(xsltStream);
            styleTextReader.XmlResolver = null;
            System.Xml.XmlReaderSettings xmlInputSettings = new System.Xml.XmlReaderSettings();
            xmlInputSettings.DtdProcessing = System.Xml.DtdProcessing.Parse;
            xmlInputSettings.XmlResolver = null;
            System.Xml.XPath.XPathDocument xmlInputDoc = new System.Xml.XPath.XPathDocument(System.Xml.XmlReader.Create(xmlInputStream, xmlInputSettings));

            // Passing true compiles the stylesheet with debug information enabled.
            System.Xml.Xsl.XslCompiledTransform myStyleTransform = new System.Xml.Xsl.XslCompiledTransform(true);
            myStyleTransform.Load(styleTextReader);

            System.IO.Stream myStreamOut = new System.IO.MemoryStream();
            System.Xml.XmlWriter myResultsWriter = new System.Xml.XmlTextWriter(myStreamOut, Encoding.UTF8);

            myStyleTransform.Transform(xmlInputDoc, myResultsWriter);
            myResultsWriter.Flush();
            // Rewinding lets the result be read from its start.
            myStreamOut.Position = 0;

            System.Xml.XmlDocument result = new System.Xml.XmlDocument();
            result.XmlResolver = null;
            
            try
            {
                result.Load(myStreamOut);
            }
            catch
            {
                // When the output is not a single well-formed XML document, for example plain
                // text, it is returned as raw text. The failed Load may have moved the position,
                // so it is reset first.
                myStreamOut.Position = 0;
                System.IO.StreamReader sr = new System.IO.StreamReader(myStreamOut);
                return sr.ReadToEnd();
            }

            return result.OuterXml;
        }
    }
}
