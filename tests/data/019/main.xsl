<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:i="urn:items" exclude-result-prefixes="i">
  <xsl:import href="common.xsl"/>
  <xsl:output method="xml" omit-xml-declaration="yes"/>
  <xsl:template match="/"><out><xsl:apply-templates select="//i:item"/></out></xsl:template>
</xsl:stylesheet>
