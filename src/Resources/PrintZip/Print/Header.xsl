<?xml version="1.0" encoding="utf-8"?>
<!-- Print header: the Project element that PrintProject.Xml writes. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:template match="/Project">
    <table style="width:100%">
      <tr>
        <td>
          <xsl:if test="@PrintHeaderLogoManufacturerPath">
            <img src="{@PrintHeaderLogoManufacturerPath}"/>
          </xsl:if>
        </td>
        <td>
          <h1>
            <xsl:value-of select="@ProjectName"/>
          </h1>
        </td>
        <td align="right">
          <xsl:if test="@PrintHeaderLogoProductPath">
            <img src="{@PrintHeaderLogoProductPath}"/>
          </xsl:if>
        </td>
      </tr>
    </table>
  </xsl:template>
</xsl:stylesheet>
