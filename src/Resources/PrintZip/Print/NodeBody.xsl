<?xml version="1.0" encoding="utf-8"?>
<!-- A report file of the DTM (holding DocumentVariables): each element with a value and each attribute becomes a row. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:template match="/">
    <table>
      <xsl:for-each select="//*[@* or (normalize-space(text()) != '')]">
        <xsl:for-each select="@*">
          <tr>
            <td>
              <xsl:value-of select="local-name(..)"/>
              <xsl:text> </xsl:text>
              <xsl:value-of select="local-name()"/>
            </td>
            <td>
              <xsl:value-of select="."/>
            </td>
          </tr>
        </xsl:for-each>
        <xsl:if test="normalize-space(text()) != ''">
          <tr>
            <td>
              <xsl:value-of select="local-name()"/>
            </td>
            <td>
              <xsl:value-of select="normalize-space(text())"/>
            </td>
          </tr>
        </xsl:if>
      </xsl:for-each>
    </table>
  </xsl:template>
</xsl:stylesheet>
