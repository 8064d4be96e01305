<?xml version="1.0" encoding="UTF-8"?>
<!-- Stata syntax labelling the variables and categories of a DDI codebook. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:ddi="http://www.icpsr.umich.edu/DDI" exclude-result-prefixes="ddi">
  <xsl:output method="text"/>
  <xsl:template match="/ddi:codeBook">
    <xsl:text>* </xsl:text><xsl:value-of select="normalize-space(ddi:stdyDscr/ddi:citation/ddi:titlStmt/ddi:titl)"/><xsl:text>&#10;</xsl:text>
    <xsl:for-each select="ddi:dataDscr/ddi:var">
      <xsl:value-of select="concat('label variable ', @name, ' &quot;', ddi:labl, '&quot;&#10;')"/>
      <xsl:if test="ddi:catgry">
        <xsl:value-of select="concat('label define ', @name)"/>
        <xsl:for-each select="ddi:catgry">
          <xsl:value-of select="concat(' ', ddi:catValu, ' &quot;', ddi:labl, '&quot;')"/>
        </xsl:for-each>
        <xsl:value-of select="concat('&#10;label values ', @name, ' ', @name, '&#10;')"/>
      </xsl:if>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
