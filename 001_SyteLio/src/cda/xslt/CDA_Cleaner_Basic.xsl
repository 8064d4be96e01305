<?xml version="1.0" encoding="UTF-8"?>
<!-- CdsEdit to CDA, basic cleaner: copies the document and drops the elements marked
     styleCode="hidden" (a hidden section with its component), unless the
     parameter keepHiddenElements is "true", in which case they stay as normal text. The mm
     extensions are kept. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:hl7="urn:hl7-org:v3" exclude-result-prefixes="hl7">
  <xsl:param name="keepHiddenElements" select="'false'"/>

  <xsl:template match="@*|node()">
    <xsl:copy><xsl:apply-templates select="@*|node()"/></xsl:copy>
  </xsl:template>

  <xsl:template match="*[@styleCode='hidden']|hl7:component[hl7:section/@styleCode='hidden']">
    <xsl:if test="$keepHiddenElements = 'true'">
      <xsl:copy><xsl:apply-templates select="@*[name() != 'styleCode']|node()"/></xsl:copy>
    </xsl:if>
  </xsl:template>
</xsl:stylesheet>
