<?xml version="1.0" encoding="utf-8"?>
<!-- Turns the configurationReport XML of the Air and Standard report builders into an HTML page;
     embedded under both builders' resource names. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" indent="yes"/>
  <xsl:variable name="t" select="/configurationReport/titles"/>

  <xsl:template match="/configurationReport">
    <html>
      <head><title><xsl:value-of select="$t/title/@caption"/></title></head>
      <body>
        <h1><xsl:value-of select="$t/title/@caption"/></h1>
        <xsl:apply-templates select="configuration"/>
        <!-- The sections follow in the builders' order and take subTitle1 to subTitle6. -->
        <xsl:for-each select="unitData|errorWarningCounters|temperatures|operatingTimes|parameters|signallings">
          <xsl:variable name="n" select="position()"/>
          <h2><xsl:value-of select="$t/*[name() = concat('subTitle', $n)]/@caption"/></h2>
          <xsl:apply-templates select="."/>
        </xsl:for-each>
        <h2><xsl:value-of select="$t/subTitle7/@caption"/></h2>
        <table border="1">
          <tr>
            <th>#</th>
            <th><xsl:value-of select="$t/gridCaptionCode/@caption"/></th>
            <th><xsl:value-of select="$t/gridCaptionDesc/@caption"/></th>
            <th><xsl:value-of select="$t/gridCaptionDate/@caption"/></th>
            <th><xsl:value-of select="$t/gridCaptionTime/@caption"/></th>
          </tr>
          <xsl:for-each select="errorsLog/errorsLogItem">
            <tr>
              <td><xsl:value-of select="@itemNumber"/></td>
              <td><xsl:value-of select="@errorCode"/></td>
              <td><xsl:value-of select="@errorDescription"/></td>
              <td><xsl:value-of select="@errorDate"/></td>
              <td><xsl:value-of select="@errorTime"/></td>
            </tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>

  <xsl:template match="*">
    <table border="1">
      <xsl:for-each select="*">
        <tr><td><xsl:value-of select="@caption"/></td><td><xsl:value-of select="."/></td></tr>
      </xsl:for-each>
    </table>
  </xsl:template>
</xsl:stylesheet>
