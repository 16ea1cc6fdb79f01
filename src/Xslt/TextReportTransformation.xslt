<?xml version="1.0" encoding="utf-8"?>
<!-- Turns the configurationReport XML of the Air and Standard report builders into plain text;
     embedded under both builders' resource names. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" encoding="utf-8"/>
  <xsl:variable name="t" select="/configurationReport/titles"/>
  <xsl:variable name="nl" select="'&#10;'"/>

  <xsl:template match="/configurationReport">
    <xsl:value-of select="concat($t/title/@caption, $nl, $nl)"/>
    <xsl:apply-templates select="configuration"/>
    <!-- The sections follow in the builders' order and take subTitle1 to subTitle6. -->
    <xsl:for-each select="unitData|errorWarningCounters|temperatures|operatingTimes|parameters|signallings">
      <xsl:variable name="n" select="position()"/>
      <xsl:value-of select="concat($nl, $t/*[name() = concat('subTitle', $n)]/@caption, $nl)"/>
      <xsl:apply-templates select="."/>
    </xsl:for-each>
    <xsl:value-of select="concat($nl, $t/subTitle7/@caption, $nl, '#&#9;', $t/gridCaptionCode/@caption, '&#9;',
      $t/gridCaptionDesc/@caption, '&#9;', $t/gridCaptionDate/@caption, '&#9;', $t/gridCaptionTime/@caption, $nl)"/>
    <xsl:for-each select="errorsLog/errorsLogItem">
      <xsl:value-of select="concat(@itemNumber, '&#9;', @errorCode, '&#9;', @errorDescription, '&#9;', @errorDate, '&#9;', @errorTime, $nl)"/>
    </xsl:for-each>
  </xsl:template>

  <xsl:template match="*">
    <xsl:for-each select="*">
      <xsl:if test="@caption != ''"><xsl:value-of select="concat(@caption, ': ')"/></xsl:if>
      <xsl:value-of select="concat(., $nl)"/>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
