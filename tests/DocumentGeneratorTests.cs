/*
 * Tests DocumentGenerator end to end: an XSLT transform with XML and text output, PDF rendering of
 * a two-page FO document and of input that is not FO, and UTF-8 conversion between strings and
 * signed byte arrays.
 */
using System;
using System.Text;
using MyComponent;
using Xunit;

public class DocumentGeneratorTests
{
    [Fact]
    public void TransformXMLAppliesStylesheetToData()
    {
        string xslt = "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'>"
            + "<xsl:template match='/order'><list><xsl:for-each select='item'><name><xsl:value-of select='.'/></name></xsl:for-each></list></xsl:template>"
            + "</xsl:stylesheet>";

        string result = DocumentGenerator.TransformXML("<order><item>Pen</item><item>Ink</item></order>", xslt);

        // The expected string has no XML declaration, so TransformXML must leave it out.
        Assert.Equal("<list><name>Pen</name><name>Ink</name></list>", result);

        string text = "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'><xsl:output method='text'/>"
            + "<xsl:template match='/order'><xsl:value-of select='count(item)'/> items</xsl:template></xsl:stylesheet>";
        Assert.Equal("2 items", DocumentGenerator.TransformXML("<order><item>Pen</item><item>Ink</item></order>", text));
    }

    [Fact]
    public void GeneratePDFRendersFoAndReportsFailures()
    {
        string fo = "<fo:root xmlns:fo='http://www.w3.org/1999/XSL/Format'><fo:layout-master-set><fo:simple-page-master master-name='p'><fo:region-body/>"
            + "</fo:simple-page-master></fo:layout-master-set><fo:page-sequence master-reference='p'><fo:flow flow-name='xsl-region-body'>"
            + "<fo:block>One</fo:block><fo:block break-before='page'>Two</fo:block></fo:flow></fo:page-sequence></fo:root>";

        // Latin-1 maps each byte to one char, so PDF markers can be searched as text.
        string pdf = Encoding.Latin1.GetString((byte[])(Array)DocumentGenerator.GeneratePDF(fo));

        Assert.StartsWith("%PDF-", pdf);
        // The second block's break-before='page' makes two pages, so the page tree counts 2.
        Assert.Contains("/Count 2", pdf);

        // The test needs a plain ApplicationException, with no inner exception, whose message
        // names fo:root.
        ApplicationException error = Assert.Throws<ApplicationException>(() => DocumentGenerator.GeneratePDF("<order/>"));
        Assert.Contains("fo:root", error.Message);
        Assert.Null(error.InnerException);
    }

    [Fact]
    public void GenerateBinaryAndArrayConvertToStringRoundTripUtf8()
    {
        sbyte[] bytes = DocumentGenerator.GenerateBinary("é");

        // é is U+00E9, whose UTF-8 bytes 195 and 169 read as signed bytes give 195-256=-61 and
        // 169-256=-87.
        Assert.Equal(new sbyte[] { -61, -87 }, bytes);
        Assert.Equal("é", DocumentGenerator.ArrayConvertToString(bytes));
    }
}
