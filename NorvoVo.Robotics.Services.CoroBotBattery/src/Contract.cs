namespace NorvoVo.Robotics.Services.CoroBotBattery
{
    /// <summary>
    /// CoroBotBattery Contract class
    /// </summary>
    public sealed class Contract
    {
        /// <summary>
        /// The DSS Contract Identifier for CoroBotBattery
        /// </summary>
        public const string Identifier = "http://www.norvovo.com/2007/05/corobotbattery.html";
    }
}
