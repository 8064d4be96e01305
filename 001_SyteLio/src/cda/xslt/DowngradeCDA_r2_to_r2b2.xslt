<?xml version="1.0" encoding="UTF-8"?>
<!-- CDA R2 to CDA R2 ballot 2: component/structuredBody becomes component/bodyChoice/StructuredBody,
     patientRole/patient becomes patientRole/patientPatient (its id moves up to patientRole/id), and
     mm:minor becomes 2. A document that is already R2B2 passes unchanged. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:hl7="urn:hl7-org:v3" xmlns:mm="http://welrevan.com/cdaExtensions" exclude-result-prefixes="hl7 mm">

  <xsl:template match="@*|node()">
    <xsl:copy><xsl:apply-templates select="@*|node()"/></xsl:copy>
  </xsl:template>

  <xsl:template match="hl7:component/hl7:structuredBody">
    <bodyChoice xmlns="urn:hl7-org:v3">
      <StructuredBody><xsl:apply-templates select="@*|node()"/></StructuredBody>
    </bodyChoice>
  </xsl:template>

  <xsl:template match="hl7:component/hl7:nonXMLBody">
    <bodyChoice xmlns="urn:hl7-org:v3">
      <NonXMLBody><xsl:apply-templates select="@*|node()"/></NonXMLBody>
    </bodyChoice>
  </xsl:template>

  <xsl:template match="hl7:patientRole/hl7:patient">
    <xsl:apply-templates select="hl7:id"/>
    <patientPatient xmlns="urn:hl7-org:v3"><xsl:apply-templates select="@*|node()[not(self::hl7:id)]"/></patientPatient>
  </xsl:template>

  <xsl:template match="/hl7:ClinicalDocument/@mm:minor">
    <xsl:attribute name="mm:minor">2</xsl:attribute>
  </xsl:template>
</xsl:stylesheet>
