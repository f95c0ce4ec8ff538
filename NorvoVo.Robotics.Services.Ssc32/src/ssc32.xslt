<?xml version="1.0" encoding="utf-8"?>
<!-- The SSC32 service's page: the 32 pulse widths, and a form that moves all servos (operation=pos). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html"/>
  <xsl:template match="/*">
    <html>
      <head><title>CoroBot Servo Controller Board</title></head>
      <body>
        <h1>CoroBot Servo Controller Board</h1>
        <form method="post" action="">
          <input type="hidden" name="operation" value="pos"/>
          <table>
            <tr><th>Channel</th><th>Pulse width</th></tr>
            <xsl:for-each select="*[starts-with(local-name(), 'ServoPulse')]">
              <tr>
                <td><xsl:value-of select="substring-after(local-name(), 'ServoPulse')"/></td>
                <td><input type="text" name="{local-name()}" value="{.}"/></td>
              </tr>
            </xsl:for-each>
          </table>
          <input type="submit" value="Move"/>
        </form>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
