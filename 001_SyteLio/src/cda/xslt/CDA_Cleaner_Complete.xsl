<?xml version="1.0" encoding="UTF-8"?>
<!-- CdsEdit to CDA, complete cleaner: as the basic cleaner (hidden elements dropped unless keepHiddenElements is
     "true"), and every element and attribute of the mm extension namespace is removed. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:hl7="urn:hl7-org:v3"
    xmlns:mm="http://welrevan.com/cdaExtensions" exclude-result-prefixes="hl7 mm">
  <xsl:param name="keepHiddenElements" select="'false'"/>

  <xsl:template match="@*|text()|comment()|processing-instruction()">
    <xsl:copy/>
  </xsl:template>

  <xsl:template match="*">
    <xsl:element name="{local-name()}" namespace="{namespace-uri()}">
      <xsl:apply-templates select="@*|node()"/>
    </xsl:element>
  </xsl:template>

  <xsl:template match="mm:*|@mm:*"/>

  <xsl:template match="*[@styleCode='hidden']|hl7:component[hl7:section/@styleCode='hidden']">
    <xsl:if test="$keepHiddenElements = 'true'">
      <xsl:element name="{local-name()}" namespace="{namespace-uri()}">
        <xsl:apply-templates select="@*[name() != 'styleCode']|node()"/>
      </xsl:element>
    </xsl:if>
  </xsl:template>
</xsl:stylesheet>
