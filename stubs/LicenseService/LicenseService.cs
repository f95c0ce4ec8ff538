// Stand-in for the client of the maker's licence web service (the LicenseManager web reference of CoroBotSim):
// ValidateLicense asks the server whether a purchase GUID is valid and, when it is, for the licence's expiry. The
// maker's server is not to be had, so this stand-in refuses every GUID. Only the members the project's code uses.
using System;

namespace NorvoVo.Robotics.Simulation.Services.CoroBotSim.LicenseManager
{
    public class LicenseService
    {
        /// <summary>Always false: no GUID is valid here; errMsg says why and expires stays unset.</summary>
        public bool ValidateLicense(string guid, out DateTime expires, out string errMsg)
        {
            expires = DateTime.MinValue;
            errMsg = " the licence server refused the GUID " + guid + " (the maker's licence server is not available; only the trial licence can be had).";
            return false;
        }
    }
}
