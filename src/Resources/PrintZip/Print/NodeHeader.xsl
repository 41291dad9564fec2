<?xml version="1.0" encoding="utf-8"?>
<!-- Node header: the Node element that PrintNode.Xml writes. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:param name="OnlineState"/>
  <xsl:param name="DeviceImage"/>
  <xsl:template match="/Node">
    <h2>
      <xsl:value-of select="@Tag"/>
    </h2>
    <table>
      <tr>
        <td rowspan="6">
          <img src="{$DeviceImage}"/>
        </td>
        <td>Name</td>
        <td>
          <xsl:value-of select="@Name"/>
        </td>
      </tr>
      <tr>
        <td>Tag</td>
        <td>
          <xsl:value-of select="@Tag"/>
        </td>
      </tr>
      <tr>
        <td>Address</td>
        <td>
          <xsl:value-of select="@DeviceAddress"/>
        </td>
      </tr>
      <tr>
        <td>Serial number</td>
        <td>
          <xsl:value-of select="@SerialNumber"/>
        </td>
      </tr>
      <tr>
        <td>Communication path</td>
        <td>
          <xsl:value-of select="@CommunicationsPath"/>
        </td>
      </tr>
      <tr>
        <td>State</td>
        <td>
          <xsl:value-of select="$OnlineState"/>
        </td>
      </tr>
    </table>
  </xsl:template>
</xsl:stylesheet>
