/*
 * Enforces trial limits by time, by day count and by run count, and loads RSA key components from
 * XML. ExpiryChecker, DayCountChecker and ReleasableResource share one pattern under the shared
 * ActivationLicenseProvider.SyncRootA lock. Each updates a counter or timestamp in LicenseState
 * and saves the encrypted state to three places: a registry key, a data file beside the owner
 * assembly, and a file under CommonApplicationData. It then compares the state with LicenseTerms.
 * Once the limit is reached, it closes the SharedBytesStore connection, disposes its own timer,
 * can show a message and disable the main window, and can end the process with exit code 1.
 */
using System;
using System.Management;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Reflection;
using System.Threading;
using System.ComponentModel;
using System.Security;
using System.Xml;
using Microsoft.Win32;

namespace Licensing
{
    internal partial class ActivationLicenseProvider : LicenseProvider
    {
        private partial class ExpiryChecker
        {
            /// <summary>
            /// Has the TimerCallback signature and ignores its state argument. It holds SyncRootA
            /// for the whole run, so it never runs at the same time as CheckDayCount or RecordRun
            /// and they never see each other's half-written state. LastCheck only ever moves
            /// forward: if the clock reads earlier than the stored LastCheck, the stored value is
            /// kept. The expiry test below therefore uses the later of the two times.
            /// </summary>
            internal void CheckExpiry(object state)
            {
                string rootPath;
                string subKeyPath;
                RegistryKey hive;
                RegistryKey key;
                FileStream stream;
                byte[] bytes;
                string message;
                object syncRoot;

                // The lock object is kept in a local variable so the finally block releases the
                // same object that was locked, even if the static field changes in the meantime.
                Monitor.Enter(syncRoot = ActivationLicenseProvider.SyncRootA);
                try
                {
                    // Example: LastCheck is 10:00 and the clock reads 09:30 after being set back.
                    // Compare returns a negative value, nothing is saved, and LastCheck stays at
                    // 10:00.
                    if (DateTime.Compare(DateTime.Now, this.State.LastCheck) >= 0)
                    {
                        this.State.LastCheck = DateTime.Now;
                        try
                        {
                            rootPath = ActivationLicenseProvider.Tokens.RegistryRoot;
                            subKeyPath = ActivationLicenseProvider.UserToken + MemoryAccess.ProcessMemoryHelper.DecryptResourceString(31562);
                            hive = Registry.CurrentUser;
                            // UseLocalMachine picks the hive each time it is needed, so the open,
                            // create and reopen steps all use the same hive only as long as that
                            // call keeps returning the same answer.
                            if (ActivationLicenseProvider.UseLocalMachine())
                            {
                                hive = Registry.LocalMachine;
                            }
                            // The key is first opened read-only only to find out whether it
                            // exists. If it is missing, CreateSubKey makes it. Then it is reopened
                            // with write access below, because a read-only handle cannot take
                            // SetValue.
                            key = hive.OpenSubKey(rootPath + subKeyPath, false);
                            if (key == null)
                            {
                                hive = Registry.CurrentUser;
                                if (ActivationLicenseProvider.UseLocalMachine())
                                {
                                    hive = Registry.LocalMachine;
                                }
                                key = hive.CreateSubKey(rootPath + subKeyPath);
                            }
                            hive = Registry.CurrentUser;
                            if (ActivationLicenseProvider.UseLocalMachine())
                            {
                                hive = Registry.LocalMachine;
                            }
                            key = hive.OpenSubKey(rootPath + subKeyPath, true);
                            if (key != null)
                            {
                                // Stores the whole LicenseState, encrypted with this checker's key
                                // and IV, as a string value. It goes under a name held as an
                                // encrypted resource string.
                                key.SetValue(MemoryAccess.ProcessMemoryHelper.DecryptResourceString(31568), this.State.Encrypt(this.KeyData, this.IvData), RegistryValueKind.String);
                                key.Close();
                            }
                        }
                        catch
                        {
                        }
                        // Each of the three saves sits in its own try with an empty catch. A
                        // registry or file error in one save does not stop the others, and it
                        // never reaches the caller.
                        try
                        {
                            // The assembly location is checked for being non-empty and for
                            // existing on disk before its directory is used. This skips the file
                            // beside the assembly when no physical path is available.
                            if (MemoryAccess.ProcessMemoryHelper.GetAssemblyLocation(this.OwnerType.Assembly).ToString().Length > 0 && File.Exists(MemoryAccess.ProcessMemoryHelper.GetAssemblyLocation(this.OwnerType.Assembly).ToString()))
                            {
                                ActivationLicenseProvider.WriteDataFile(Path.GetDirectoryName(MemoryAccess.ProcessMemoryHelper.GetAssemblyLocation(this.OwnerType.Assembly).ToString()), ActivationLicenseProvider.DataFolder, this.State.Encrypt(this.KeyData, this.IvData));
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            // FileMode.Create truncates an existing file or creates a new one, so
                            // the file always holds only the latest state. The path is built by
                            // plain string joining, so Tokens.DataSubfolder has to supply any
                            // separators.
                            stream = new FileStream(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + ActivationLicenseProvider.Tokens.DataSubfolder + ActivationLicenseProvider.DataFolder, FileMode.Create, FileAccess.ReadWrite);
                            // Encoding.Unicode writes UTF-16 little-endian bytes with no
                            // byte-order mark. Whatever reads this file back has to decode it the
                            // same way.
                            bytes = Encoding.Unicode.GetBytes(this.State.Encrypt(this.KeyData, this.IvData));
                            stream.Write(bytes, 0, bytes.Length);
                            stream.Close();
                        }
                        catch
                        {
                        }
                    }
                    // Uses >=, so the limit is reached at the exact expiry instant. Because
                    // LastCheck never moves backwards, setting the clock back after expiry does
                    // not clear this condition.
                    if (this.State.LastCheck >= this.Policy.ExpiryDate)
                    {
                        // Also raises the day-count checker's RunCount when that checker exists.
                        // The two checkers push each other's counters, so reaching one limit also
                        // brings the other checker's trigger closer.
                        if (ActivationLicenseProvider.DayCountChecker.Instance != null)
                        {
                            ActivationLicenseProvider.DayCountChecker.Instance.RunCount++;
                        }
                        this.MaxAttempts++;
                        // When export is allowed, the shutdown fires only when Attempts equals
                        // MaxAttempts exactly. Otherwise it fires whenever MaxAttempts is
                        // positive. Example: MaxAttempts was 0 and is now 1, and export is not
                        // allowed, so 1 > 0 triggers.
                        if (this.Policy.IsExportAllowed && this.Attempts == this.MaxAttempts || !this.Policy.IsExportAllowed && this.MaxAttempts > 0)
                        {
                            // Every step of the shutdown shares one try with an empty catch. An
                            // exception part way through skips the remaining steps without notice.
                            try
                            {
                                // The listener is marked closed first. Then the callback state is
                                // read fresh before each step, so the code disconnects only when
                                // it is connected and stops listening only when it is listening.
                                AppHost.SharedBytesStore.GetInstance().SetListenerState(ConnectionState.ListenerSink.Closed);
                                if (AppHost.SharedBytesStore.GetInstance().GetCallbackState() == Callbacks.CallbackSink.Connected)
                                {
                                    AppHost.SharedBytesStore.GetInstance().Disconnect(AppHost.SharedBytesStore.GetInstance().GetConnection());
                                }
                                if (AppHost.SharedBytesStore.GetInstance().GetCallbackState() == Callbacks.CallbackSink.Listening)
                                {
                                    AppHost.SharedBytesStore.GetInstance().StopListening(AppHost.SharedBytesStore.GetInstance().GetConnection());
                                }
                                // Disposing the timer stops further callbacks, so the expiry
                                // handling runs at most once per timer.
                                this.CheckTimer.Dispose();
                                if (this.Policy.IsAutoUpdate)
                                {
                                    // The message template is read from Policy.ProductId. Then the
                                    // expiry-date token and the current-date token are replaced
                                    // with values formatted by the current culture's
                                    // DateTime.ToString().
                                    message = this.Policy.ProductId;
                                    message = message.Replace(ActivationLicenseProvider.Tokens.ExpiryDateToken, this.Policy.ExpiryDate.ToString());
                                    message = message.Replace(ActivationLicenseProvider.Tokens.CurrentDateToken, DateTime.Now.ToString());
                                    if (this.Policy.ShowMainWindow)
                                    {
                                        // A new reminder timer first fires after 90 seconds and
                                        // then every 30 seconds. It is stored in a static field,
                                        // which replaces any timer stored there before.
                                        ActivationLicenseProvider.ReminderHandler.reminderTimer = new Timer(new TimerCallback(new ActivationLicenseProvider.ReminderHandler().OnReminder), null, 90000, 30000);
                                        try
                                        {
                                            // EnableWindow with false disables input to the main
                                            // window while the message shows. MainWindowHandle is
                                            // zero when the process has no main window, and any
                                            // error here is ignored.
                                            ActivationLicenseProvider.EnableWindow(Process.GetCurrentProcess().MainWindowHandle, false);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    // Called only when IsAutoUpdate is set. ShowMainWindow alone
                                    // does not show a message, but it still leads to the
                                    // termination below.
                                    ActivationLicenseProvider.ShowMessage(message);
                                }
                                if (this.Policy.ShowMainWindow)
                                {
                                    try
                                    {
                                        // Ends the current process with exit code 1. The return
                                        // after it is reached only if this call comes back or
                                        // throws. The finally block still releases the lock in
                                        // that case.
                                        ActivationLicenseProvider.TerminateProcess(ActivationLicenseProvider.GetCurrentProcess(), 1);
                                    }
                                    catch
                                    {
                                    }
                                    return;
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                finally
                {
                    // Runs on every path, including the early return, so the shared lock is always
                    // released.
                    Monitor.Exit(syncRoot);
                }
            }
        }

        /// <summary>
        /// Tracks how many calendar days the product has been used and enforces Policy.TrialDays.
        /// The static Instance lets ExpiryChecker reach it, and Release clears it.
        /// </summary>
        private class DayCountChecker
        {
            /// <summary>
            /// A single shared instance. ExpiryChecker checks it for null before bumping RunCount,
            /// so clearing it through Release stops that bump.
            /// </summary>
            internal static ActivationLicenseProvider.DayCountChecker Instance;

            internal Timer CheckTimer;

            private ActivationLicenseProvider.LicenseTerms Policy;

            private ActivationLicenseProvider.LicenseState State;

            /// <summary>
            /// Used only when export is allowed: the shutdown fires when RunCount reaches exactly
            /// this value.
            /// </summary>
            internal int TargetCount;

            internal int RunCount;

            private Type OwnerType;

            private byte[] KeyData;

            private byte[] IvData;

            /// <summary>
            /// Keeps references to the given policy, state and key material. The state object is
            /// shared, so any change made here is also seen by every other holder of it.
            /// </summary>
            public DayCountChecker(ActivationLicenseProvider.LicenseTerms policy, ActivationLicenseProvider.LicenseState state, Type ownerType, byte[] keyData, byte[] ivData)
            {
                App.Bootstrap.Startup2.Initialize();
                this.KeyData = new byte[0];
                this.IvData = new byte[0];
                this.Policy = policy;
                this.State = state;
                this.OwnerType = ownerType;
                this.KeyData = keyData;
                this.IvData = ivData;
            }

            /// <summary>
            /// Checks for null first because CheckTimer may never have been set. It then clears the
            /// static Instance so other checkers stop updating this one.
            /// </summary>
            public void Release()
            {
                if (this.CheckTimer != null)
                {
                    this.CheckTimer.Dispose();
                }
                ActivationLicenseProvider.DayCountChecker.Instance = null;
            }

            /// <summary>
            /// Has the TimerCallback signature and uses the same lock as the other checkers. It
            /// adds the whole days since LastDay to DaysUsed, saves the result, and then checks the
            /// trial length.
            /// </summary>
            internal void CheckDayCount(object state)
            {
                int previousDays;
                DateTime today;
                string rootPath;
                string subKeyPath;
                RegistryKey hive;
                RegistryKey key;
                FileStream stream;
                byte[] bytes;
                int daysLeft;
                string message;
                object syncRoot;

                Monitor.Enter(syncRoot = ActivationLicenseProvider.SyncRootA);
                try
                {
                    previousDays = this.State.DaysUsed;
                    // This is true whenever at least one whole day separates now from LastDay.
                    // Math.Abs means a clock set back by days also adds to DaysUsed instead of
                    // lowering it. Example: LastDay is 3 days ago at midnight and it is now 14:00.
                    // The gap is 3 days 14 hours, Days gives 3, and the test is true.
                    if (previousDays != this.State.DaysUsed + Math.Abs(DateTime.Now.Subtract(this.State.LastDay).Days))
                    {
                        this.State.DaysUsed += Math.Abs(DateTime.Now.Subtract(this.State.LastDay).Days);
                        {
                            DateTime now = DateTime.Now;
                            // LastDay is set to today's midnight, not to the current time. The
                            // next day's count is then measured from midnight, and partial days
                            // are never counted twice.
                            today = new DateTime(now.Year, DateTime.Now.Month, DateTime.Now.Day);
                            this.State.LastDay = today;
                            // Pushes the new day count to the SharedBytesStore. This happens
                            // before the state is saved, so it takes place even if every save
                            // below fails.
                            AppHost.SharedBytesStore.GetInstance().SetDaysUsed(this.State.DaysUsed);
                            try
                            {
                                rootPath = ActivationLicenseProvider.Tokens.RegistryRoot;
                                // The same three-place save as in CheckExpiry. Here the subkey
                                // suffix and value name come from their own resource ids.
                                subKeyPath = ActivationLicenseProvider.UserToken + MemoryAccess.ProcessMemoryHelper.DecryptResourceString(31574);
                                hive = Registry.CurrentUser;
                                if (ActivationLicenseProvider.UseLocalMachine())
                                {
                                    hive = Registry.LocalMachine;
                                }
                                key = hive.OpenSubKey(rootPath + subKeyPath, false);
                                if (key == null)
                                {
                                    hive = Registry.CurrentUser;
                                    if (ActivationLicenseProvider.UseLocalMachine())
                                    {
                                        hive = Registry.LocalMachine;
                                    }
                                    key = hive.CreateSubKey(rootPath + subKeyPath);
                                }
                                hive = Registry.CurrentUser;
                                if (ActivationLicenseProvider.UseLocalMachine())
                                {
                                    hive = Registry.LocalMachine;
                                }
                                key = hive.OpenSubKey(rootPath + subKeyPath, true);
                                if (key != null)
                                {
                                    key.SetValue(MemoryAccess.ProcessMemoryHelper.DecryptResourceString(31580), this.State.Encrypt(this.KeyData, this.IvData), RegistryValueKind.String);
                                    key.Close();
                                }
                            }
                            catch
                            {
                            }
                            try
                            {
                                if (MemoryAccess.ProcessMemoryHelper.GetAssemblyLocation(this.OwnerType.Assembly).ToString().Length > 0 && File.Exists(MemoryAccess.ProcessMemoryHelper.GetAssemblyLocation(this.OwnerType.Assembly).ToString()))
                                {
                                    ActivationLicenseProvider.WriteDataFile(Path.GetDirectoryName(MemoryAccess.ProcessMemoryHelper.GetAssemblyLocation(this.OwnerType.Assembly).ToString()), ActivationLicenseProvider.DataFolder, this.State.Encrypt(this.KeyData, this.IvData));
                                }
                            }
                            catch
                            {
                            }
                            try
                            {
                                stream = new FileStream(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + ActivationLicenseProvider.Tokens.DataSubfolder + ActivationLicenseProvider.DataFolder, FileMode.Create, FileAccess.ReadWrite);
                                bytes = Encoding.Unicode.GetBytes(this.State.Encrypt(this.KeyData, this.IvData));
                                stream.Write(bytes, 0, bytes.Length);
                                stream.Close();
                            }
                            catch
                            {
                            }
                        }
                    }
                    // Strict >, so the day equal to TrialDays is still allowed. Example: with
                    // TrialDays 30, a DaysUsed of 30 passes and a DaysUsed of 31 triggers.
                    if (this.State.DaysUsed > this.Policy.TrialDays)
                    {
                        // The mirror of the cross-bump in CheckExpiry: this raises the expiry
                        // checker's MaxAttempts when it exists.
                        if (ActivationLicenseProvider.ExpiryChecker.Instance != null)
                        {
                            ActivationLicenseProvider.ExpiryChecker.Instance.MaxAttempts++;
                        }
                        this.RunCount++;
                        // The same rule as in CheckExpiry, applied to TargetCount and this
                        // checker's own RunCount.
                        if (this.Policy.IsExportAllowed && this.TargetCount == this.RunCount || !this.Policy.IsExportAllowed && this.RunCount > 0)
                        {
                            try
                            {
                                AppHost.SharedBytesStore.GetInstance().SetListenerState(ConnectionState.ListenerSink.Closed);
                                if (AppHost.SharedBytesStore.GetInstance().GetCallbackState() == Callbacks.CallbackSink.Connected)
                                {
                                    AppHost.SharedBytesStore.GetInstance().Disconnect(AppHost.SharedBytesStore.GetInstance().GetConnection());
                                }
                                if (AppHost.SharedBytesStore.GetInstance().GetCallbackState() == Callbacks.CallbackSink.Listening)
                                {
                                    AppHost.SharedBytesStore.GetInstance().StopListening(AppHost.SharedBytesStore.GetInstance().GetConnection());
                                }
                                this.CheckTimer.Dispose();
                                if (this.Policy.ShowTrialMessage)
                                {
                                    // Clamped at zero so the message never shows a negative
                                    // number. Example: TrialDays 30 and DaysUsed 33 give -3, which
                                    // is shown as 0.
                                    daysLeft = this.Policy.TrialDays - this.State.DaysUsed;
                                    if (daysLeft < 0)
                                    {
                                        daysLeft = 0;
                                    }
                                    // The template comes from Policy.ProductName. The days-used,
                                    // trial-days and days-left tokens are filled in as integers.
                                    message = this.Policy.ProductName;
                                    message = message.Replace(ActivationLicenseProvider.Tokens.DaysUsedToken, this.State.DaysUsed.ToString());
                                    message = message.Replace(ActivationLicenseProvider.Tokens.TrialDaysToken, this.Policy.TrialDays.ToString());
                                    message = message.Replace(ActivationLicenseProvider.Tokens.DaysLeftToken, daysLeft.ToString());
                                    // The same reminder timer and window disabling as on the
                                    // expiry path. Here they run only when ShowTrialMessage is
                                    // set.
                                    if (this.Policy.ShowMainWindow)
                                    {
                                        ActivationLicenseProvider.ReminderHandler.reminderTimer = new Timer(new TimerCallback(new ActivationLicenseProvider.ReminderHandler().OnReminder), null, 90000, 30000);
                                        try
                                        {
                                            ActivationLicenseProvider.EnableWindow(Process.GetCurrentProcess().MainWindowHandle, false);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    ActivationLicenseProvider.ShowMessage(message);
                                }
                                // Ends the process with exit code 1 whether or not a message was
                                // shown. The return only matters if termination does not happen.
                                if (this.Policy.ShowMainWindow)
                                {
                                    try
                                    {
                                        ActivationLicenseProvider.TerminateProcess(ActivationLicenseProvider.GetCurrentProcess(), 1);
                                    }
                                    catch
                                    {
                                    }
                                    return;
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(syncRoot);
                }
            }
        }

        /// <summary>
        /// Counts runs against Policy.RefreshHours, which is used here as the run limit. It follows
        /// the same save and shutdown pattern as the other checkers.
        /// </summary>
        private class ReleasableResource
        {
            internal static ActivationLicenseProvider.ReleasableResource Instance;

            internal Timer CheckTimer;

            private ActivationLicenseProvider.LicenseTerms Policy;

            private ActivationLicenseProvider.LicenseState State;

            private Type OwnerType;

            private byte[] KeyData;

            private byte[] IvData;

            /// <summary>
            /// Disposes the timer if there is one and clears the static Instance.
            /// </summary>
            public void Release()
            {
                if (this.CheckTimer != null)
                {
                    this.CheckTimer.Dispose();
                }
                ActivationLicenseProvider.ReleasableResource.Instance = null;
            }

            /// <summary>
            /// Stores the given policy, state, owner type and key material for RecordRun to use.
            /// </summary>
            public ReleasableResource(ActivationLicenseProvider.LicenseTerms policy, ActivationLicenseProvider.LicenseState state, Type ownerType, byte[] keyData, byte[] ivData)
            {
                App.Bootstrap.Startup2.Initialize();
                this.KeyData = new byte[0];
                this.IvData = new byte[0];
                this.Policy = policy;
                this.State = state;
                this.OwnerType = ownerType;
                this.KeyData = keyData;
                this.IvData = ivData;
            }

            /// <summary>
            /// Has the TimerCallback signature. Each call adds exactly one run, so the count goes
            /// up by one every time the timer fires, not once per process launch.
            /// </summary>
            internal void RecordRun(object state)
            {
                string rootPath;
                string subKeyPath;
                RegistryKey hive;
                RegistryKey key;
                FileStream stream;
                byte[] bytes;
                int runsLeft;
                string message;
                object syncRoot;

                Monitor.Enter(syncRoot = ActivationLicenseProvider.SyncRootA);
                try
                {
                    // Increased before anything is saved. A failed save leaves the higher count in
                    // memory, where the next successful save will pick it up.
                    this.State.RunCount++;
                    // Shares the new run count with the SharedBytesStore before it is stored on
                    // disk or in the registry.
                    AppHost.SharedBytesStore.GetInstance().SetRunCount(this.State.RunCount);
                    try
                    {
                        rootPath = ActivationLicenseProvider.Tokens.RegistryRoot;
                        subKeyPath = ActivationLicenseProvider.UserToken + MemoryAccess.ProcessMemoryHelper.DecryptResourceString(31586);
                        hive = Registry.CurrentUser;
                        if (ActivationLicenseProvider.UseLocalMachine())
                        {
                            hive = Registry.LocalMachine;
                        }
                        key = hive.OpenSubKey(rootPath + subKeyPath, false);
                        if (key == null)
                        {
                            hive = Registry.CurrentUser;
                            if (ActivationLicenseProvider.UseLocalMachine())
                            {
                                hive = Registry.LocalMachine;
                            }
                            key = hive.CreateSubKey(rootPath + subKeyPath);
                        }
                        hive = Registry.CurrentUser;
                        if (ActivationLicenseProvider.UseLocalMachine())
                        {
                            hive = Registry.LocalMachine;
                        }
                        key = hive.OpenSubKey(rootPath + subKeyPath, true);
                        if (key != null)
                        {
                            key.SetValue(MemoryAccess.ProcessMemoryHelper.DecryptResourceString(31592), this.State.Encrypt(this.KeyData, this.IvData), RegistryValueKind.String);
                            key.Close();
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (MemoryAccess.ProcessMemoryHelper.GetAssemblyLocation(this.OwnerType.Assembly).ToString().Length > 0 && File.Exists(MemoryAccess.ProcessMemoryHelper.GetAssemblyLocation(this.OwnerType.Assembly).ToString()))
                        {
                            ActivationLicenseProvider.WriteDataFile(Path.GetDirectoryName(MemoryAccess.ProcessMemoryHelper.GetAssemblyLocation(this.OwnerType.Assembly).ToString()), ActivationLicenseProvider.DataFolder, this.State.Encrypt(this.KeyData, this.IvData));
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        stream = new FileStream(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + ActivationLicenseProvider.Tokens.DataSubfolder + ActivationLicenseProvider.DataFolder, FileMode.Create, FileAccess.ReadWrite);
                        bytes = Encoding.Unicode.GetBytes(this.State.Encrypt(this.KeyData, this.IvData));
                        stream.Write(bytes, 0, bytes.Length);
                        stream.Close();
                    }
                    catch
                    {
                    }
                    // Uses >=, so the run that reaches the limit triggers at once. There is no
                    // export rule or cross-checker bump on this path.
                    if (this.State.RunCount >= this.Policy.RefreshHours)
                    {
                        AppHost.SharedBytesStore.GetInstance().SetListenerState(ConnectionState.ListenerSink.Closed);
                        if (AppHost.SharedBytesStore.GetInstance().GetCallbackState() == Callbacks.CallbackSink.Connected)
                        {
                            AppHost.SharedBytesStore.GetInstance().Disconnect(AppHost.SharedBytesStore.GetInstance().GetConnection());
                        }
                        if (AppHost.SharedBytesStore.GetInstance().GetCallbackState() == Callbacks.CallbackSink.Listening)
                        {
                            AppHost.SharedBytesStore.GetInstance().StopListening(AppHost.SharedBytesStore.GetInstance().GetConnection());
                        }
                        // Stops later RecordRun calls from this timer once the limit is reached.
                        this.CheckTimer.Dispose();
                        // The run-limit message is shown only when IsProxyEnabled is set. Its
                        // template is taken from Policy.SupportUrl.
                        if (this.Policy.IsProxyEnabled)
                        {
                            // Clamped at zero. Example: RefreshHours 10 and RunCount 12 give -2,
                            // which is shown as 0.
                            runsLeft = this.Policy.RefreshHours - this.State.RunCount;
                            if (runsLeft < 0)
                            {
                                runsLeft = 0;
                            }
                            message = this.Policy.SupportUrl;
                            message = message.Replace(ActivationLicenseProvider.Tokens.RunsUsedToken, this.State.RunCount.ToString());
                            message = message.Replace(ActivationLicenseProvider.Tokens.MaxRunsToken, this.Policy.RefreshHours.ToString());
                            message = message.Replace(ActivationLicenseProvider.Tokens.RunsLeftToken, runsLeft.ToString());
                            if (this.Policy.ShowMainWindow)
                            {
                                ActivationLicenseProvider.ReminderHandler.reminderTimer = new Timer(new TimerCallback(new ActivationLicenseProvider.ReminderHandler().OnReminder), null, 90000, 30000);
                                try
                                {
                                    ActivationLicenseProvider.EnableWindow(Process.GetCurrentProcess().MainWindowHandle, false);
                                }
                                catch
                                {
                                }
                            }
                            ActivationLicenseProvider.ShowMessage(message);
                        }
                        // This shutdown block has no surrounding try. An exception from the
                        // connection calls or the message goes to the caller after the finally
                        // releases the lock. Only the termination call's own errors are ignored.
                        if (this.Policy.ShowMainWindow)
                        {
                            try
                            {
                                ActivationLicenseProvider.TerminateProcess(ActivationLicenseProvider.GetCurrentProcess(), 1);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(syncRoot);
                }
            }
        }

        /// <summary>
        /// The LicenseProvider attribute makes LicenseManager use ActivationLicenseProvider for
        /// this type.
        /// </summary>
        [LicenseProvider(typeof(ActivationLicenseProvider))]
        private class LicenseValidator
        {
            private void ValidateLicense()
            {
                // Resolves a type from a metadata handle and asks LicenseManager to validate it.
                // LicenseManager.Validate throws LicenseException when no valid license is
                // granted.
                LicenseManager.Validate(Type.GetTypeFromHandle(App.Metadata.HandleResolver.GetTypeHandle(33554506)));
            }

            public LicenseValidator()
            {
                App.Bootstrap.Startup2.Initialize();
            }
        }

        /// <summary>
        /// A License whose key is the text given to the constructor. Dispose holds no resources, so
        /// it does nothing.
        /// </summary>
        private class ProviderLicense : License
        {
            private object Owner;
            private string KeyText;

            public ProviderLicense(object owner, string key)
            {
                App.Bootstrap.Startup2.Initialize();
                this.Owner = owner;
                this.KeyText = key;
            }

            /// <summary>
            /// Returns the key string exactly as it was given, including null.
            /// </summary>
            public override string LicenseKey
            {
                get
                {
                    return this.KeyText;
                }
            }

            public override void Dispose()
            {
            }
        }

        internal partial class XmlRsaKey : RSA
        {
            private const int KeyVersionOne = 1;

            private const int KeyVersionTwo = 2;

            private static byte[] SharedKeyBytes;

            private static byte[] SharedIvBytes;

            /// <summary>
            /// The key size in bytes, not bits.
            /// </summary>
            private int KeySizeBytes;

            private ActivationLicenseProvider.KeyComponent Modulus;

            private ActivationLicenseProvider.KeyComponent Exponent;

            private ActivationLicenseProvider.KeyComponent P;

            private ActivationLicenseProvider.KeyComponent Q;

            private ActivationLicenseProvider.KeyComponent DP;

            private ActivationLicenseProvider.KeyComponent DQ;

            private ActivationLicenseProvider.KeyComponent InverseQ;

            private ActivationLicenseProvider.KeyComponent D;

            /// <summary>
            /// The default is 256 bytes, which is a 2048-bit key.
            /// </summary>
            public XmlRsaKey()
            {
                App.Bootstrap.Startup2.Initialize();
                this.KeySizeBytes = 256;
            }

            public XmlRsaKey(int keySize)
            {
                App.Bootstrap.Startup2.Initialize();
                // Integer division turns bits into bytes. Example: 1024 gives 128, and 1028 also
                // gives 128 because the remainder is dropped.
                this.KeySizeBytes = keySize / 8;
            }

            /// <summary>
            /// Replaces all key components with the ones read from the XML. Components missing from
            /// the input stay null, and no values carry over from an earlier load. Node types other
            /// than elements and end elements make it throw ArgumentException.
            /// </summary>
            public override void FromXmlString(string xmlString)
            {
                StringReader stringReader = new StringReader(xmlString);
                XmlTextReader reader = new XmlTextReader(stringReader);
                // Setting XmlResolver to null turns off resolution of external references, such as
                // external DTDs and entities, during parsing.
                reader.XmlResolver = null;
                XmlNodeType nodeType;
                string name;
                ActivationLicenseProvider.KeyComponent empty = null;
                this.D = null;
                // Every component is reset before parsing. A second call with fewer elements
                // therefore does not keep values from the first call.
                this.Modulus = (this.Exponent = (this.P = (this.Q = (this.DP = (this.DQ = (this.InverseQ = empty))))));
                while (true)
                {
                    // MoveToContent skips whitespace, comments, processing instructions and the
                    // XML declaration. It returns None only at the end of the input, which ends
                    // the loop.
                    nodeType = reader.MoveToContent();
                    if (nodeType == XmlNodeType.None)
                    {
                        break;
                    }
                    if (nodeType != XmlNodeType.Element)
                    {
                        if (nodeType != XmlNodeType.EndElement)
                        {
                            // Text or CDATA directly at this level is not allowed, and neither is
                            // any node type other than an element or an end element.
                            throw new ArgumentException();
                        }
                        // Consumes the closing tag of a wrapper element, so parsing moves on past
                        // it.
                        reader.ReadEndElement();
                    }
                    else
                    {
                        name = reader.Name;
                        // Each ReadComponent call compares the element name with one expected
                        // name, held as an encrypted resource string with its own id. When a call
                        // returns true, the loop goes straight to the next node.
                        if (this.ReadComponent(reader, name, MemoryAccess.ProcessMemoryHelper.DecryptResourceString(31598), ref this.Modulus))
                        {
                            continue;
                        }
                        if (this.ReadComponent(reader, name, MemoryAccess.ProcessMemoryHelper.DecryptResourceString(31616), ref this.Exponent))
                        {
                            continue;
                        }
                        if (this.ReadComponent(reader, name, MemoryAccess.ProcessMemoryHelper.DecryptResourceString(31636), ref this.P))
                        {
                            continue;
                        }
                        if (this.ReadComponent(reader, name, MemoryAccess.ProcessMemoryHelper.DecryptResourceString(31642), ref this.Q))
                        {
                            continue;
                        }
                        if (this.ReadComponent(reader, name, MemoryAccess.ProcessMemoryHelper.DecryptResourceString(31648), ref this.DP))
                        {
                            continue;
                        }
                        if (this.ReadComponent(reader, name, MemoryAccess.ProcessMemoryHelper.DecryptResourceString(31656), ref this.DQ))
                        {
                            continue;
                        }
                        if (this.ReadComponent(reader, name, MemoryAccess.ProcessMemoryHelper.DecryptResourceString(31664), ref this.InverseQ))
                        {
                            continue;
                        }
                        if (this.ReadComponent(reader, name, MemoryAccess.ProcessMemoryHelper.DecryptResourceString(31684), ref this.D))
                        {
                            continue;
                        }
                        // For an element with no matching name, ReadString consumes its start tag
                        // and any text up to the next markup. A wrapper element is therefore
                        // entered and its child elements are still read.
                        reader.ReadString();
                    }
                }
            }
        }
    }
}
