using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Dss.Hosting;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Win32;
using NorvoVo.ClassPack;
using NorvoVo.Robotics.Simulation.Services.CoroBotSim;
using Xunit;

namespace CoroBot.Simulation.Tests
{
    /// <summary>The licence check that CoroBotSim's constructor runs, and its dialogs, answered as a user would.</summary>
    [Collection("simulation")]
    public class LicenseTests
    {
        private readonly DssNode _node = Simulation.Node;

        [Fact]
        public void ALicenceIsValidUntilItExpires()
        {
            try
            {
                Assert.True(LicenseChecker.WriteToRegistry(DateTime.Now.AddSeconds(1)));
                Assert.True(LicenseChecker.Check());
                Assert.Equal(-1, LicenseChecker.DaysLeft());
                Thread.Sleep(1100);
                Assert.False(LicenseChecker.Check());
                Assert.True(LicenseChecker.CreateTrialLicense());
                Assert.True(LicenseChecker.Check());
                Assert.Equal(15, LicenseChecker.DaysLeft());
            }
            finally
            {
                LicenseChecker.CreateTrialLicense();
            }
        }

        [Fact]
        public void OnAFreshMachineTheLicenceDialogAppearsAndTheTrialContinues()
        {
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\NorvoVo\ClassPack", false);
            Assert.False(LicenseChecker.Check());
            CoroBotSimService service = null;
            Thread constructor = Simulation.Run(() => service = new CoroBotSimService(new DsspServiceCreationPort()));
            Simulation.Answer("Enter GUID", null, "15-day trial");
            Assert.True(constructor.Join(10000));
            Assert.NotNull(service);
            Assert.True(LicenseChecker.Check());
            Assert.Equal(15, LicenseChecker.DaysLeft());
        }

        [Fact]
        public void AWrongLengthGuidAndAnEmptyEntryGetTheDialogsMessages()
        {
            Assert.Contains(Prompt("0123-4567", "No"), line => line.Contains("The GUID you entered is not the correct length. It should be 36 characters long, including dashes."));
            Assert.Contains(Prompt("", "No"), line => line.Contains("You must enter a valid GUID before requesting a license. Would you like to install a 15-day trial version instead?"));
            Assert.True(LicenseChecker.Check());
        }

        [Fact]
        public void TheLicenceServerRefusesAGuid()
        {
            Assert.Contains(Prompt(Guid.NewGuid().ToString(), "No"), line => line.Contains("The following error was encountered while validating the GUID: the licence server refused the GUID"));
            Assert.Equal(15, LicenseChecker.DaysLeft());
        }

        /// <summary>Runs CoroBotSim's GUID prompt: enters the GUID, answers the message it gives; returns the log lines (its message among them).</summary>
        private static string[] Prompt(string guid, string answer)
        {
            CoroBotSimService service = new CoroBotSimService(new DsspServiceCreationPort());
            MethodInfo prompt = typeof(CoroBotSimService).GetMethod("PromptForGUID", BindingFlags.Instance | BindingFlags.NonPublic);
            bool validated = true;
            string[] log = Simulation.LogDuring(() =>
            {
                Thread thread = Simulation.Run(() => validated = (bool)prompt.Invoke(service, null));
                Simulation.Answer("Enter GUID", guid, "OK");
                Simulation.Answer("License Information", null, answer);
                Assert.True(thread.Join(10000));
            });
            Assert.False(validated);
            return log;
        }
    }
}
