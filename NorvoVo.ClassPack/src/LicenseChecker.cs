using System;
using System.Globalization;
using Microsoft.Win32;

namespace NorvoVo.ClassPack
{
    /// <summary>
    /// The ClassPack licence: its expiry, kept in the registry (HKEY_LOCAL_MACHINE\Software\NorvoVo\ClassPack).
    /// A licence is written either as the 15-day trial (had once) or with the expiry the maker's licence server returns for a
    /// purchased GUID; Check is true only while a written licence has not expired.
    /// </summary>
    public static class LicenseChecker
    {
        private const string KeyName = @"Software\NorvoVo\ClassPack";
        private const string ExpiresValue = "Expires";
        private const string TrialValue = "Trial";
        private const int TrialDays = 15;

        /// <summary>True while a written licence has not expired.</summary>
        public static bool Check()
        {
            DateTime expires;
            bool trial;
            return Read(out expires, out trial) && DateTime.UtcNow < expires;
        }

        /// <summary>The days left of a trial licence (a started day counts); -1 when there is no trial licence, so no nag.</summary>
        public static int DaysLeft()
        {
            DateTime expires;
            bool trial;
            if (!Read(out expires, out trial) || !trial)
                return -1;
            return Math.Max(0, (int)Math.Ceiling((expires - DateTime.UtcNow).TotalDays));
        }

        /// <summary>Writes a trial licence that expires 15 days from now, once: false, writing nothing, where a trial licence is
        /// already recorded; false when the registry cannot be written.</summary>
        public static bool CreateTrialLicense()
        {
            DateTime expires;
            bool trial;
            if (Read(out expires, out trial) && trial)
                return false;
            return Write(DateTime.UtcNow.AddDays(TrialDays), true);
        }

        /// <summary>Writes a purchased licence with the expiry the licence server returned; false when the registry cannot be written.</summary>
        public static bool WriteToRegistry(DateTime expires)
        {
            return Write(expires.ToUniversalTime(), false);
        }

        private static bool Write(DateTime expiresUtc, bool trial)
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(KeyName))
                {
                    if (key == null)
                        return false;
                    key.SetValue(ExpiresValue, expiresUtc.Ticks.ToString(CultureInfo.InvariantCulture));
                    key.SetValue(TrialValue, trial ? "1" : "0");
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static bool Read(out DateTime expiresUtc, out bool trial)
        {
            expiresUtc = DateTime.MinValue;
            trial = false;
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(KeyName))
                {
                    long ticks;
                    if (key == null || !long.TryParse(key.GetValue(ExpiresValue) as string, NumberStyles.Integer, CultureInfo.InvariantCulture, out ticks)
                        || ticks < DateTime.MinValue.Ticks || ticks > DateTime.MaxValue.Ticks)
                        return false;
                    expiresUtc = new DateTime(ticks, DateTimeKind.Utc);
                    trial = (key.GetValue(TrialValue) as string) != "0";
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
