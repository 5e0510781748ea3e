<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:fo="http://www.w3.org/1999/XSL/Format">
  <xsl:template match="/invoice">
    <fo:root>
      <fo:layout-master-set>
        <fo:simple-page-master master-name="page" margin="2cm">
          <fo:region-body/>
        </fo:simple-page-master>
      </fo:layout-master-set>
      <fo:page-sequence master-reference="page">
        <fo:flow flow-name="xsl-region-body">
          <fo:block font-weight="bold">Invoice for <xsl:value-of select="@customer"/></fo:block>
          <xsl:for-each select="line">
            <fo:block><xsl:value-of select="concat(@quantity, ' x ', @item, ' at ', @price, ' = ', format-number(@quantity * @price, '0.00'))"/></fo:block>
          </xsl:for-each>
        </fo:flow>
      </fo:page-sequence>
    </fo:root>
  </xsl:template>
</xsl:stylesheet>
