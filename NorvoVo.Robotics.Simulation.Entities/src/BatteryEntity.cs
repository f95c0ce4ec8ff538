using System;
using System.ComponentModel;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Robotics.Simulation;
using Microsoft.Robotics.Simulation.Engine;
using Microsoft.Robotics.Simulation.Physics;
using MR = Microsoft.Robotics.Simulation;
using Microsoft.Robotics.PhysicalModel;
using NorvoVo.ClassPack;

namespace NorvoVo.Robotics.Simulation.Entities //changed in CoroBot
{
    #region Battery optional sensor
    ///a battery entity to use as a child of the CoroBot
    [DataContract()] //changed in CoroBot
    [CLSCompliant(true)]
    [Editor(typeof(GenericObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public class BatteryEntity : VisualEntity
    {

        /// <summary>
        /// Battery is an empty visual entity with no state or behaviour of its own yet.
        /// </summary>
        public BatteryEntity()
            : base() //you must call parent constructor here or the lib will have problems
        {
            LicenseChecker.Check();
        }
    }
    #endregion
}
