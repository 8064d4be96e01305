<?xml version="1.0" encoding="UTF-8"?>
<!-- The study description of a DDI codebook as HTML: citation, abstract and the other materials
     (among them the Dublin Core descriptions GarlaVik merges from an RDF file). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ddi="http://www.icpsr.umich.edu/DDI" exclude-result-prefixes="ddi">
  <xsl:output method="html" indent="yes"/>
  <xsl:template match="/ddi:codeBook">
    <xsl:variable name="citation" select="ddi:stdyDscr/ddi:citation"/>
    <html>
      <head><title><xsl:value-of select="normalize-space($citation/ddi:titlStmt/ddi:titl)"/></title></head>
      <body>
        <h1><xsl:value-of select="normalize-space($citation/ddi:titlStmt/ddi:titl)"/></h1>
        <p>ID: <xsl:value-of select="$citation/ddi:titlStmt/ddi:IDNo"/></p>
        <p>By: <xsl:value-of select="$citation/ddi:rspStmt/ddi:AuthEnty"/></p>
        <h2>Abstract</h2>
        <p><xsl:value-of select="ddi:stdyDscr/ddi:stdyInfo/ddi:abstract"/></p>
        <xsl:if test="ddi:otherMat">
          <h2>Other materials</h2>
          <xsl:for-each select="ddi:otherMat">
            <h3><xsl:value-of select="@type"/>: <xsl:value-of select="@URI"/></h3>
            <ul>
              <xsl:for-each select="ddi:notes">
                <li><xsl:value-of select="@type"/>: <xsl:value-of select="."/></li>
              </xsl:for-each>
            </ul>
          </xsl:for-each>
        </xsl:if>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
