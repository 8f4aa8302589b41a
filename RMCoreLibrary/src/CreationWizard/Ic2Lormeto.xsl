<?xml version="1.0" encoding="utf-8"?>
<!-- LoadComplianceRule.ConvertIc2LormetoXml: turns an inventory file (the layout RMinventory.xsd
     accepts) into the inventory XML that the compliance, creation and refresh code reads: the
     SVMInventory root with its System elements, their Device (with Application) and
     OperatingSystem elements and the attributes of each. Anything else is left out. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" indent="yes" encoding="utf-8" />

  <xsl:template match="/">
    <SVMInventory lang="en" schemaVersion="1.0">
      <xsl:apply-templates select="SVMInventory/System" />
    </SVMInventory>
  </xsl:template>

  <xsl:template match="System">
    <System>
      <xsl:copy-of select="@systemID | @Model | @Name | @DeviceID | @InventoryTime" />
      <xsl:apply-templates select="Device | OperatingSystem" />
    </System>
  </xsl:template>

  <xsl:template match="Device">
    <Device>
      <xsl:copy-of select="@componentID | @vendorID | @deviceID | @subVendorID | @subDeviceID | @bus | @display" />
      <Application>
        <xsl:copy-of select="Application/@componentType | Application/@version | Application/@display" />
      </Application>
    </Device>
  </xsl:template>

  <xsl:template match="OperatingSystem">
    <OperatingSystem>
      <xsl:copy-of select="@osVendor | @osArch | @majorVersion | @minorVersion | @spMajorVersion | @spMinorVersion" />
    </OperatingSystem>
  </xsl:template>
</xsl:stylesheet>
