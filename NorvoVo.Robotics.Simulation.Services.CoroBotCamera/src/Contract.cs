using System;

namespace NorvoVo.Robotics.Simulation.Services.CoroBotCamera
{
    /// <summary>
    /// Corobot Full Service Contract (Generated)
    /// </summary>
    public static class Contract
    {
        /// <summary>
        /// The Dss unique contract identifier
        /// </summary>
        public const String Identifier = @"http://www.norvovo.com/2006/09/corobotsimulatedcamera.html";
    }
}
