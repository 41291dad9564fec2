<?xml version="1.0" encoding="utf-8"?>
<!-- Device type of an FDT 1.x node: its FDT XML; parameters Class and DtmVersion. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:fdt="x-schema:FDTDataTypesSchema.xml" exclude-result-prefixes="fdt">
  <xsl:param name="Class"/>
  <xsl:param name="DtmVersion"/>
  <xsl:template match="/">
    <xsl:variable name="version" select="(//fdt:VersionInformation)[1]"/>
    <table>
      <tr>
        <td>Device type</td>
        <td>
          <xsl:value-of select="$version/@name"/>
        </td>
      </tr>
      <tr>
        <td>Vendor</td>
        <td>
          <xsl:value-of select="$version/@vendor"/>
        </td>
      </tr>
      <tr>
        <td>Version</td>
        <td>
          <xsl:value-of select="$version/@version"/>
        </td>
      </tr>
      <tr>
        <td>Classification</td>
        <td>
          <xsl:value-of select="$Class"/>
        </td>
      </tr>
      <tr>
        <td>DTM version</td>
        <td>
          <xsl:value-of select="$DtmVersion"/>
        </td>
      </tr>
    </table>
  </xsl:template>
</xsl:stylesheet>
