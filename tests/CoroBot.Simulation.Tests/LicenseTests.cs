/*
 * Checks the licence rules that CoroBotSim's constructor relies on, both directly through
 * LicenseChecker and through the dialogs the service shows, with a helper thread answering each
 * dialog as a user would. The checker's state lives in the registry and is shared by every test in
 * the "simulation" collection, so each test either leaves a valid 15-day trial behind or restores
 * one in a finally block. The dialogs are modal, so the code that raises them runs on a thread of
 * its own while Simulation.Answer fills in and closes them, and the log lines gathered meanwhile
 * carry the messages that are asserted.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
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
        /// <summary>
        /// The field is never read; its initializer evaluates Simulation.Node each time the class
        /// is constructed.
        /// </summary>
        private readonly DssNode _node = Simulation.Node;

        [Fact]
        public void ALicenceIsValidUntilItExpires()
        {
            try
            {
                // The licence expires one second from now, and DaysLeft reports -1 for it rather
                // than a count of days.
                Assert.True(LicenseChecker.WriteToRegistry(DateTime.Now.AddSeconds(1)));
                Assert.True(LicenseChecker.Check());
                Assert.Equal(-1, LicenseChecker.DaysLeft());
                // Sleeping 1.1 s puts the clock past the one-second expiry, so Check must now
                // fail.
                Thread.Sleep(1100);
                Assert.False(LicenseChecker.Check());
                Assert.True(LicenseChecker.CreateTrialLicense());
                Assert.True(LicenseChecker.Check());
                Assert.Equal(15, LicenseChecker.DaysLeft());
            }
            finally
            {
                // Runs even when an assertion fails, so the next test starts from a valid trial.
                LicenseChecker.CreateTrialLicense();
            }
        }

        [Fact]
        public void ATrialIsHadOnce()
        {
            // The run's trial is recorded: the trial button writes none, and CoroBotSim says the trial was not loaded.
            Assert.False(LicenseChecker.CreateTrialLicense());
            // An empty GUID with the trial button still ends in a message, which "OK" dismisses.
            Assert.Contains(Prompt("", "15-day trial", "OK"), line => line.Contains("the trial license was not loaded"));
            Assert.Equal(15, LicenseChecker.DaysLeft());
        }

        [Fact]
        public void ASecondStartWithATrialShowsTheDaysLeft()
        {
            // The runtime's key, which its host records at start (and an installation has).
            Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\MSRS").Close();
            // The log is read after the constructor returns, so the days-left message must already
            // have been written by then.
            string[] log = Simulation.LogDuring(delegate
            {
                new CoroBotSimService(new DsspServiceCreationPort());
                // "No" declines the offer the licence dialog makes, so construction carries on.
                Simulation.Answer("License Information", null, "No");
            });
            Assert.Contains(log, line => line.Contains("You have 15 days remaining in your CoroBot ClassPack trial license."));
        }

        [Fact]
        public void OnAFreshMachineTheLicenceDialogAppearsAndTheTrialContinues()
        {
            // This run's own registry store, emptied.
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\NorvoVo\ClassPack", false);
            // With the key tree gone there is no licence, which is what makes the constructor show
            // the GUID dialog.
            Assert.False(LicenseChecker.Check());
            CoroBotSimService service = null;
            // The constructor blocks on the modal dialog, so it runs on its own thread while this
            // one answers it.
            Thread constructor = Simulation.Run(() => service = new CoroBotSimService(new DsspServiceCreationPort()));
            // The whole prompt shows, as the label wraps its lines, with the entry box below it.
            Form dialog = Simulation.Dialog("Enter GUID");
            // The controls belong to the dialog's UI thread, so they are measured through Invoke.
            int[] layout = (int[])dialog.Invoke((Func<int[]>)delegate
            {
                Label prompt = dialog.Controls.OfType<Label>().Single();
                // The values are the bottom the wrapped text needs at the label's width, the
                // label's actual bottom, and the entry box's top; the assertion requires text ≤
                // label ≤ box.
                return new[] { prompt.Top + TextRenderer.MeasureText(prompt.Text, prompt.Font, new Size(prompt.Width, 0), TextFormatFlags.WordBreak).Height,
                    prompt.Bottom, dialog.Controls.OfType<TextBox>().Single().Top };
            });
            Assert.True(layout[0] <= layout[1] && layout[1] <= layout[2], string.Join(" ", layout));
            Simulation.Answer("Enter GUID", null, "15-day trial");
            // Choosing the trial must let the constructor finish within 10 s.
            Assert.True(constructor.Join(10000));
            Assert.NotNull(service);
            Assert.True(LicenseChecker.Check());
            Assert.Equal(15, LicenseChecker.DaysLeft());
        }

        [Fact]
        public void AWrongLengthGuidAndAnEmptyEntryGetTheDialogsMessages()
        {
            // "0123-4567" has 9 characters, not 36, so it fails the length check before any server
            // is asked.
            Assert.Contains(Prompt("0123-4567", "OK", "No"), line => line.Contains("The GUID you entered is not the correct length. It should be 36 characters long, including dashes."));
            Assert.Contains(Prompt("", "OK", "No"), line => line.Contains("You must enter a valid GUID before requesting a license. Would you like to install a 15-day trial version instead?"));
            // Failed prompts leave the existing licence in force.
            Assert.True(LicenseChecker.Check());
        }

        [Fact]
        public void TheLicenceServerRefusesAGuid()
        {
            // A fresh random GUID passes the 36-character check and reaches the server, which
            // refuses it.
            Assert.Contains(Prompt(Guid.NewGuid().ToString(), "OK", "No"), line => line.Contains("The following error was encountered while validating the GUID: the licence server refused the GUID"));
            Assert.Equal(15, LicenseChecker.DaysLeft());
        }

        /// <summary>Runs CoroBotSim's GUID prompt: enters the GUID, chooses the button, answers the message it gives; returns the log lines (its message among them).</summary>
        private static string[] Prompt(string guid, string button, string answer)
        {
            CoroBotSimService service = new CoroBotSimService(new DsspServiceCreationPort());
            // PromptForGUID is private, so it is called through reflection.
            MethodInfo prompt = typeof(CoroBotSimService).GetMethod("PromptForGUID", BindingFlags.Instance | BindingFlags.NonPublic);
            // Starts as true, so the later assertion proves the call really returned false.
            bool validated = true;
            string[] log = Simulation.LogDuring(() =>
            {
                // The method shows two dialogs in turn, so it runs on its own thread while this
                // one answers each of them.
                Thread thread = Simulation.Run(() => validated = (bool)prompt.Invoke(service, null));
                Simulation.Answer("Enter GUID", guid, button);
                Simulation.Answer("License Information", null, answer);
                Assert.True(thread.Join(10000));
            });
            // No case that goes through this helper validates a GUID.
            Assert.False(validated);
            return log;
        }
    }
}
