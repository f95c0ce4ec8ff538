<?xml version="1.0" encoding="utf-8"?>
<!-- The simulated drive's generic Drive port's page: the drive state, and forms for the commands its HTTP POST takes
     (the submit button's name is the command). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html"/>
  <xsl:template match="/*">
    <html>
      <head><title>CoroBot Simulated Differential Drive</title></head>
      <body>
        <h1>CoroBot Simulated Differential Drive</h1>
        <table>
          <tr><td>Enabled</td><td><xsl:value-of select="*[local-name()='IsEnabled']"/></td></tr>
          <tr><td>Drive state</td><td><xsl:value-of select="*[local-name()='DriveState']"/></td></tr>
          <tr><td>Distance between wheels</td><td><xsl:value-of select="*[local-name()='DistanceBetweenWheels']"/></td></tr>
          <tr><td>Left wheel power</td><td><xsl:value-of select="*[local-name()='LeftWheel']/*[local-name()='MotorState']/*[local-name()='CurrentPower']"/></td></tr>
          <tr><td>Right wheel power</td><td><xsl:value-of select="*[local-name()='RightWheel']/*[local-name()='MotorState']/*[local-name()='CurrentPower']"/></td></tr>
          <tr><td>Time stamp</td><td><xsl:value-of select="*[local-name()='TimeStamp']"/></td></tr>
        </table>
        <form method="post" action="">
          <input type="submit" name="EnableDrive" value="Enable"/>
          <input type="submit" name="DisableDrive" value="Disable"/>
          <input type="submit" name="AllStop" value="All stop"/>
        </form>
        <form method="post" action="">
          Power <input type="text" name="Power" value="0.5"/>
          <input type="submit" name="DrivePower" value="Set drive power"/>
        </form>
        <form method="post" action="">
          Distance (m) <input type="text" name="Distance" value="0.5"/>
          Power <input type="text" name="Power" value="0.5"/>
          <input type="submit" name="DriveDistance" value="Drive distance"/>
        </form>
        <form method="post" action="">
          Angle (degrees) <input type="text" name="Angle" value="90"/>
          Power <input type="text" name="Power" value="0.5"/>
          <input type="submit" name="RotateAngle" value="Rotate"/>
        </form>
        <form method="post" action="">
          Left power <input type="text" name="LeftPower" value="0.5"/>
          Right power <input type="text" name="RightPower" value="0.5"/>
          <input type="submit" name="CustomPower" value="Set wheel powers"/>
        </form>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
