<?xml version="1.0" encoding="utf-8"?>
<!-- The simulated drive's CoroBotDrive port's page: translation, rotation and enable, and a form that drives the base (operation=pos). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html"/>
  <xsl:template match="/*">
    <html>
      <head><title>CoroBot Simulated Drive</title></head>
      <body>
        <h1>CoroBot Simulated Drive</h1>
        <p>Drive enabled: <xsl:value-of select="*[local-name()='DriveEnable']"/></p>
        <form method="post" action="">
          <input type="hidden" name="operation" value="pos"/>
          <table>
            <tr><td>Translation (-1 to 1)</td><td><input type="text" name="Translation" value="{*[local-name()='Translation']}"/></td></tr>
            <tr><td>Rotation (-1 to 1)</td><td><input type="text" name="Rotation" value="{*[local-name()='Rotation']}"/></td></tr>
          </table>
          <input type="submit" value="Drive"/>
        </form>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
