<?xml version="1.0" encoding="utf-8"?>
<!-- Report of a catalog (Manifest): each SoftwareBundle as a table of the SoftwareComponents its
     Contents name. A Package path is a component's file name, matched without regard to case
     against the end of the component's path. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" indent="yes" />

  <xsl:variable name="upper" select="'ABCDEFGHIJKLMNOPQRSTUVWXYZ\'" />
  <xsl:variable name="lower" select="'abcdefghijklmnopqrstuvwxyz/'" />

  <xsl:template match="/Manifest">
    <html>
      <head>
        <title>Repository Report: <xsl:value-of select="@name" /></title>
      </head>
      <body>
        <h1>Repository Report: <xsl:value-of select="@name" /></h1>
        <p>
          <xsl:value-of select="@description" /><br />
          Release ID: <xsl:value-of select="@releaseID" /><br />
          Date: <xsl:value-of select="@dateTime" /><br />
          Bundles: <xsl:value-of select="count(SoftwareBundle)" />, components: <xsl:value-of select="count(SoftwareComponent)" />
        </p>
        <xsl:apply-templates select="SoftwareBundle" />
      </body>
    </html>
  </xsl:template>

  <xsl:template match="SoftwareBundle">
    <h2><xsl:value-of select="Name/Display" /> (<xsl:value-of select="@vendorVersion" />)</h2>
    <table border="1" cellpadding="3" cellspacing="0">
      <tr>
        <th>Name</th>
        <th>Version</th>
        <th>Type</th>
        <th>Category</th>
        <th>Release Date</th>
        <th>File</th>
      </tr>
      <xsl:for-each select="Contents/Package">
        <xsl:variable name="file" select="translate(@path, $upper, $lower)" />
        <xsl:variable name="component" select="/Manifest/SoftwareComponent[translate(@path, $upper, $lower) = $file or substring(translate(@path, $upper, $lower), string-length(@path) - string-length($file)) = concat('/', $file)][1]" />
        <tr>
          <td><xsl:value-of select="$component/Name/Display" /></td>
          <td><xsl:value-of select="$component/@vendorVersion" /></td>
          <td><xsl:value-of select="$component/ComponentType/Display" /></td>
          <td><xsl:value-of select="$component/Category/Display" /></td>
          <td><xsl:value-of select="$component/@releaseDate" /></td>
          <td><xsl:value-of select="@path" /></td>
        </tr>
      </xsl:for-each>
    </table>
  </xsl:template>
</xsl:stylesheet>
