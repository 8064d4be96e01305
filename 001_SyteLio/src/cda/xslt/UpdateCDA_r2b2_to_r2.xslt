<?xml version="1.0" encoding="UTF-8"?>
<!-- CDA R2 ballot 2 to CDA R2: component/bodyChoice/StructuredBody becomes component/structuredBody,
     patientRole/patientPatient becomes patientRole/patient (patientRole/id moves into it as
     patient/id), and mm:minor becomes 0. A document that is already R2 passes unchanged. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:hl7="urn:hl7-org:v3" xmlns:mm="http://welrevan.com/cdaExtensions" exclude-result-prefixes="hl7 mm">

  <xsl:template match="@*|node()">
    <xsl:copy><xsl:apply-templates select="@*|node()"/></xsl:copy>
  </xsl:template>

  <xsl:template match="hl7:component/hl7:bodyChoice">
    <xsl:apply-templates select="node()"/>
  </xsl:template>

  <xsl:template match="hl7:bodyChoice/hl7:StructuredBody">
    <structuredBody xmlns="urn:hl7-org:v3"><xsl:apply-templates select="@*|node()"/></structuredBody>
  </xsl:template>

  <xsl:template match="hl7:bodyChoice/hl7:NonXMLBody">
    <nonXMLBody xmlns="urn:hl7-org:v3"><xsl:apply-templates select="@*|node()"/></nonXMLBody>
  </xsl:template>

  <xsl:template match="hl7:patientRole[hl7:patientPatient]/hl7:id"/>

  <xsl:template match="hl7:patientRole/hl7:patientPatient">
    <patient xmlns="urn:hl7-org:v3"><xsl:apply-templates select="@*"/><xsl:copy-of select="../hl7:id"/><xsl:apply-templates select="node()"/></patient>
  </xsl:template>

  <xsl:template match="/hl7:ClinicalDocument/@mm:minor">
    <xsl:attribute name="mm:minor">0</xsl:attribute>
  </xsl:template>
</xsl:stylesheet>
