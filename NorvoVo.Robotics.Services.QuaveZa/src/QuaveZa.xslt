<?xml version="1.0" encoding="utf-8"?>
<!-- The QuaveZa service's page: the arm's position (meters, wrist radians) and a form that moves it (operation=pos). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html"/>
  <xsl:template match="/*">
    <html>
      <head><title>CoroBot IK Arm</title></head>
      <body>
        <h1>CoroBot IK Arm</h1>
        <p>Shoulder: <xsl:value-of select="*[local-name()='ShoulderJoint']"/>, elbow: <xsl:value-of select="*[local-name()='ElbowJoint']"/></p>
        <form method="post" action="">
          <input type="hidden" name="operation" value="pos"/>
          <table>
            <tr><td>Outward</td><td><input type="text" name="Outward" value="{*[local-name()='Outward']}"/></td></tr>
            <tr><td>Upward</td><td><input type="text" name="Upward" value="{*[local-name()='Upward']}"/></td></tr>
            <tr><td>Wrist</td><td><input type="text" name="Wrist" value="{*[local-name()='WristRoll']}"/></td></tr>
            <tr><td>Gripper</td><td><input type="text" name="Gripper" value="{*[local-name()='GripperWidth']}"/></td></tr>
          </table>
          <input type="submit" value="Move"/>
        </form>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
