<?xml version="1.0" encoding="utf-8"?>
<!-- The CoroBot control panel service's page: the values of its state. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html"/>
  <xsl:template match="/*">
    <html>
      <head><title>CoroBot Control Panel</title></head>
      <body>
        <h1>CoroBot Control Panel</h1>
        <table>
          <xsl:for-each select="*">
            <tr><td><xsl:value-of select="local-name()"/></td><td><xsl:value-of select="."/></td></tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
