<?xml version="1.0" encoding="utf-8"?>
<!-- Home Manager report view: the listed assets grouped by category with their pictures. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:import href="category.xslt" />
  <xsl:param name="group" select="'Category'" />
  <xsl:param name="pictures" select="true()" />
</xsl:stylesheet>
