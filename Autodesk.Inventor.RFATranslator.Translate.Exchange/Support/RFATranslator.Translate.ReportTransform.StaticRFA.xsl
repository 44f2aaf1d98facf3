<?xml version="1.0" encoding="utf-8"?>
<!-- Renders the LogData XML of ExtractorLogWriter.ExportLogData as one HTML page; the four report sheets differ only in the title. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html"/>
  <xsl:variable name="title" select="'Static RFA Export Report'"/>
  <xsl:template match="/LogData">
    <html>
      <head>
        <title><xsl:value-of select="$title"/></title>
        <style>body{font-family:sans-serif} th,td{text-align:left;padding:1px 8px} .Error,.Fatal{color:#b00} .Warning{color:#a60} .Tip{color:#666}</style>
      </head>
      <body>
        <h1><xsl:value-of select="$title"/></h1>
        <xsl:call-template name="section">
          <xsl:with-param name="head" select="'Export Settings'"/>
          <xsl:with-param name="rows" select="ExportFileFormat|ExportMethod"/>
        </xsl:call-template>
        <xsl:call-template name="section">
          <xsl:with-param name="head" select="'General Information'"/>
          <xsl:with-param name="rows" select="IsAssembly|Timestamp|Author|SourceFile|TargetFile|TranslationTime|SendingSystem"/>
        </xsl:call-template>
        <xsl:call-template name="section">
          <xsl:with-param name="head" select="'Configuration'"/>
          <xsl:with-param name="rows" select="Configuration/*"/>
        </xsl:call-template>
        <h2>Objects</h2>
        <ul><xsl:apply-templates select="*[Messages]"/></ul>
      </body>
    </html>
  </xsl:template>
  <xsl:template name="section">
    <xsl:param name="head"/>
    <xsl:param name="rows"/>
    <xsl:if test="$rows">
      <h2><xsl:value-of select="$head"/></h2>
      <table>
        <xsl:for-each select="$rows">
          <tr><th><xsl:value-of select="local-name()"/></th><td><xsl:value-of select="."/></td></tr>
        </xsl:for-each>
      </table>
    </xsl:if>
  </xsl:template>
  <!-- A log node is an element with Messages; its attributes (Name, Status, Type, Value, ...) follow its name. -->
  <xsl:template match="*[Messages]">
    <li>
      <b class="{@Status}"><xsl:value-of select="local-name()"/></b>
      <xsl:for-each select="@*"><xsl:value-of select="concat(' ', local-name(), ': ', .)"/></xsl:for-each>
      <xsl:if test="Messages/Message|*[Messages]">
        <ul>
          <xsl:for-each select="Messages/Message">
            <li class="{@Type}"><xsl:value-of select="concat(@Type, ': ', DisplayText)"/><xsl:if test="DebugComments != DisplayText"><xsl:value-of select="concat(' (', DebugComments, ')')"/></xsl:if></li>
          </xsl:for-each>
          <xsl:apply-templates select="*[Messages]"/>
        </ul>
      </xsl:if>
    </li>
  </xsl:template>
</xsl:stylesheet>
