<?xml version="1.0" encoding="utf-8"?>
<!-- The simulated arm's CoroBotArm port's page: the joint angles (radians, gripper width in meters) and a form that moves the arm (operation=pos). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html"/>
  <xsl:template match="/*">
    <html>
      <head><title>CoroBot Simulated Robotic Arm</title></head>
      <body>
        <h1>CoroBot Simulated Robotic Arm</h1>
        <p>In sequence number: <xsl:value-of select="*[local-name()='InSequenceNumber']"/>,
           out sequence number: <xsl:value-of select="*[local-name()='OutSequenceNumber']"/></p>
        <form method="post" action="">
          <input type="hidden" name="operation" value="pos"/>
          <table>
            <tr><td>Shoulder</td><td><input type="text" name="Shoulder" value="{*[local-name()='ShoulderPitch']}"/></td></tr>
            <tr><td>Elbow</td><td><input type="text" name="Elbow" value="{*[local-name()='ElbowPitch']}"/></td></tr>
            <tr><td>Wrist</td><td><input type="text" name="Wrist" value="{*[local-name()='WristRoll']}"/></td></tr>
            <tr><td>Gripper</td><td><input type="text" name="Gripper" value="{*[local-name()='GripperWidth']}"/></td></tr>
          </table>
          <input type="submit" value="Move"/>
        </form>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
