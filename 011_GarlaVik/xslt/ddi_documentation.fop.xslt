<?xml version="1.0" encoding="UTF-8"?>
<!-- The documentation of a DDI codebook as XSL-FO, which FOP renders as PDF: the study's citation,
     abstract and other materials, then its variables with their categories. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:fo="http://www.w3.org/1999/XSL/Format" xmlns:ddi="http://www.icpsr.umich.edu/DDI" exclude-result-prefixes="ddi">
  <xsl:output method="xml" indent="yes"/>
  <xsl:template match="/ddi:codeBook">
    <fo:root>
      <fo:layout-master-set>
        <fo:simple-page-master master-name="page" page-height="29.7cm" page-width="21cm" margin="2cm">
          <fo:region-body/>
        </fo:simple-page-master>
      </fo:layout-master-set>
      <fo:page-sequence master-reference="page">
        <fo:flow flow-name="xsl-region-body" font-family="Helvetica" font-size="10pt">
          <fo:block font-size="18pt" font-weight="bold" space-after="6pt"><xsl:value-of select="normalize-space(ddi:stdyDscr/ddi:citation/ddi:titlStmt/ddi:titl)"/></fo:block>
          <fo:block>ID: <xsl:value-of select="ddi:stdyDscr/ddi:citation/ddi:titlStmt/ddi:IDNo"/></fo:block>
          <fo:block space-after="12pt">By: <xsl:value-of select="ddi:stdyDscr/ddi:citation/ddi:rspStmt/ddi:AuthEnty"/></fo:block>
          <fo:block space-after="12pt"><xsl:value-of select="ddi:stdyDscr/ddi:stdyInfo/ddi:abstract"/></fo:block>
          <xsl:for-each select="ddi:otherMat">
            <fo:block font-weight="bold"><xsl:value-of select="@type"/>: <xsl:value-of select="@URI"/></fo:block>
            <xsl:for-each select="ddi:notes">
              <fo:block start-indent="1cm"><xsl:value-of select="@type"/>: <xsl:value-of select="."/></fo:block>
            </xsl:for-each>
          </xsl:for-each>
          <fo:block font-size="14pt" font-weight="bold" space-before="12pt" space-after="6pt">Variables</fo:block>
          <xsl:for-each select="ddi:dataDscr/ddi:var">
            <fo:block font-weight="bold" space-before="6pt"><xsl:value-of select="@name"/>: <xsl:value-of select="ddi:labl"/></fo:block>
            <xsl:for-each select="ddi:catgry">
              <fo:block start-indent="1cm"><xsl:value-of select="ddi:catValu"/> = <xsl:value-of select="ddi:labl"/></fo:block>
            </xsl:for-each>
          </xsl:for-each>
        </fo:flow>
      </fo:page-sequence>
    </fo:root>
  </xsl:template>
</xsl:stylesheet>
