<?xml version="1.0" encoding="UTF-8"?>
<!-- The variables of a DDI codebook as an HTML table; showCategories=yes adds their categories. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ddi="http://www.icpsr.umich.edu/DDI" exclude-result-prefixes="ddi">
  <xsl:output method="html" indent="yes"/>
  <xsl:param name="showCategories" select="'no'"/>
  <xsl:template match="/ddi:codeBook">
    <html>
      <head><title>Variables</title></head>
      <body>
        <h1>Variables of <xsl:value-of select="normalize-space(ddi:stdyDscr/ddi:citation/ddi:titlStmt/ddi:titl)"/></h1>
        <table border="1">
          <tr><th>Name</th><th>Label</th><xsl:if test="$showCategories = 'yes'"><th>Categories</th></xsl:if></tr>
          <xsl:for-each select="ddi:dataDscr/ddi:var">
            <tr>
              <td><xsl:value-of select="@name"/></td>
              <td><xsl:value-of select="ddi:labl"/></td>
              <xsl:if test="$showCategories = 'yes'">
                <td>
                  <xsl:for-each select="ddi:catgry">
                    <xsl:value-of select="ddi:catValu"/>=<xsl:value-of select="ddi:labl"/>
                    <xsl:if test="position() != last()">; </xsl:if>
                  </xsl:for-each>
                </td>
              </xsl:if>
            </tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
