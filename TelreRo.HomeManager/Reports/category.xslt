<?xml version="1.0" encoding="utf-8"?>
<!-- Home Manager report view: turns data.xml (DSReportData) into report.htm, the listed assets
     grouped by category. The other three views import this one and set $group and $pictures. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" />
  <xsl:param name="group" select="'Category'" />
  <xsl:param name="pictures" select="false()" />
  <xsl:template match="/">
    <html>
      <head><title>Home Manager Inventory by <xsl:value-of select="$group" /></title></head>
      <body>
        <h1>Home Manager Inventory by <xsl:value-of select="$group" /></h1>
        <xsl:for-each select="*/Asset">
          <xsl:sort select="*[name() = $group]" />
          <xsl:variable name="name" select="string(*[name() = $group])" />
          <!-- The first asset of each group writes the whole group. -->
          <xsl:if test="not(preceding-sibling::Asset[string(*[name() = $group]) = $name])">
            <h2>
              <xsl:value-of select="$name" />
              <xsl:if test="$name = ''">Not Assigned</xsl:if>
            </h2>
            <ul>
              <xsl:for-each select="../Asset[string(*[name() = $group]) = $name]">
                <li>
                  <xsl:value-of select="Description" />
                  <xsl:if test="$pictures">
                    <xsl:for-each select="Picture">
                      <br /><img src="file://{translate(PicturePath, '\', '/')}" height="120" />
                    </xsl:for-each>
                  </xsl:if>
                </li>
              </xsl:for-each>
            </ul>
          </xsl:if>
        </xsl:for-each>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
