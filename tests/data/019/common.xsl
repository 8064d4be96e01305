<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:template match="*"><common><xsl:value-of select="."/></common></xsl:template>
</xsl:stylesheet>
