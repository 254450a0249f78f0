using System;
using System.Linq;
using System.Security.Cryptography;
using Licensing.Callbacks;
using Licensing.ConnectionState;

namespace Licensing
{
    /// <summary>
    /// The shared state of the licence code: the listener and callback states, the connection and,
    /// as its current value, the last value handed to it.
    /// </summary>
    internal class NotificationHub
    {
        /// <summary>
        /// Every setter below overwrites this one field, so only the last value set is kept,
        /// whatever its type.
        /// </summary>
        private object CurrentValue;
        private CallbackSink Callback;
        private ListenerSink Listener;
        private object Connection;

        internal object GetCurrentValue() => this.CurrentValue;
        internal object GetConnection() => this.Connection;
        internal CallbackSink GetCallbackState() => this.Callback;
        internal void RegisterCallback(CallbackSink callback) => this.Callback = callback;
        internal ListenerSink GetRegisteredListener() => this.Listener;
        internal void SetListenerState(ListenerSink listener) => this.Listener = listener;

        /// <summary>
        /// Only the listener currently registered is closed. A stale one leaves the state
        /// unchanged.
        /// </summary>
        internal void DetachListener(ListenerSink listener)
        {
            if (this.Listener == listener)
            {
                this.Listener = ListenerSink.Closed;
            }
        }

        /// <summary>
        /// The listener becomes the current value, and the registered Listener stays as it is.
        /// </summary>
        internal void NotifyListener(ListenerSink listener) => this.CurrentValue = listener;

        /// <summary>
        /// Drops the connection; the sink goes back to listening.
        /// </summary>
        internal void Disconnect(object connection)
        {
            // connection is not compared, so any call drops the current connection.
            this.Connection = null;
            this.Callback = CallbackSink.Listening;
        }

        /// <summary>
        /// connection is not compared here either.
        /// </summary>
        internal void StopListening(object connection) => this.Callback = CallbackSink.Closed;

        internal void SetDaysUsed(int value) => this.CurrentValue = value;
        internal void SetRunCount(int value) => this.CurrentValue = value;
        internal void SetIsEnabled(bool value) => this.CurrentValue = value;
        internal void SetIsVisible(bool value) => this.CurrentValue = value;
        internal void SetWidth(int value) => this.CurrentValue = value;
        internal void SetHeight(int value) => this.CurrentValue = value;
        internal void SetIsLocked(bool value) => this.CurrentValue = value;
        internal void SetTimestamp(DateTime value) => this.CurrentValue = value;
        internal void SetIsReadOnly(bool value) => this.CurrentValue = value;
        internal void SetOffset(int value) => this.CurrentValue = value;
        internal void SetLimit(int value) => this.CurrentValue = value;
        internal void SetIsRunning(bool value) => this.CurrentValue = value;
        internal void SetCapacity(int value) => this.CurrentValue = value;
        internal void SetTimeout(int value) => this.CurrentValue = value;
        internal void SetIsBusy(bool value) => this.CurrentValue = value;
        internal void SetRetryCount(int value) => this.CurrentValue = value;
        internal void SetIsOpen(bool value) => this.CurrentValue = value;
        internal void SetPriorityLevel(int value) => this.CurrentValue = value;
        internal void SetIsValid(bool value) => this.CurrentValue = value;
        internal void SetTitleText(string value) => this.CurrentValue = value;
        internal void SetNameText(string value) => this.CurrentValue = value;
        internal void SetIsChecked(bool value) => this.CurrentValue = value;
        internal void SetIsHidden(bool value) => this.CurrentValue = value;
        internal void SetIsSelected(bool value) => this.CurrentValue = value;
        internal void SetIsFocused(bool value) => this.CurrentValue = value;
        internal void SetIsExpanded(bool value) => this.CurrentValue = value;
        internal void SetIsDirty(bool value) => this.CurrentValue = value;
        internal void SetIsActive(bool value) => this.CurrentValue = value;
        internal void SetSize(int value) => this.CurrentValue = value;
        internal void SetIsPaused(bool value) => this.CurrentValue = value;
    }

    /// <summary>
    /// Keeps the bytes last stored; Match tells whether data holds the same bytes.
    /// </summary>
    internal class BytesProbe
    {
        private byte[] Expected;

        internal bool Parse(byte[] data)
        {
            this.Expected = data;
            // data is stored even when it is null or empty, replacing the earlier bytes. The
            // result only says whether it held any bytes.
            return data != null && data.Length > 0;
        }

        internal bool Match(byte[] data)
        {
            // A null on either side never matches, so two nulls are not equal. Two empty arrays do
            // match.
            return this.Expected != null && data != null && this.Expected.SequenceEqual(data);
        }
    }

    /// <summary>
    /// Runs data through a cipher transform in one final block.
    /// </summary>
    internal class ByteTransformer
    {
        private readonly ICryptoTransform Transform;

        internal ByteTransformer(ICryptoTransform transform)
        {
            this.Transform = transform;
        }

        internal byte[] Activate2(byte[] data)
        {
            // The whole array goes through at once, padding included. data must not be null.
            return this.Transform.TransformFinalBlock(data, 0, data.Length);
        }
    }
}

namespace Licensing.Callbacks
{
    internal enum CallbackSink
    {
        /// <summary>
        /// Closed is 0, so a new hub's Callback starts as Closed.
        /// </summary>
        Closed,
        Listening,
        Connected
    }
}

namespace Licensing.ConnectionState
{
    internal enum ListenerSink
    {
        /// <summary>
        /// Closed is 0, so a new hub's Listener starts as Closed.
        /// </summary>
        Closed,
        Open
    }
}

namespace Licensing.AppHost
{
    /// <summary>
    /// The process-wide store: one hub and one shared byte array.
    /// </summary>
    internal static class SharedBytesStore
    {
        /// <summary>
        /// The hub is created with the type, so every caller shares the same one.
        /// </summary>
        private static readonly NotificationHub Instance = new NotificationHub();
        /// <summary>
        /// Shared is null until Store is called. GetShared hands out this same array, not a copy.
        /// </summary>
        private static byte[] Shared;

        internal static NotificationHub GetInstance() => Instance;
        internal static object GetShared() => Shared;
        internal static void Store(byte[] data) => Shared = data;
    }
}

namespace App.Bootstrap
{
    /// <summary>
    /// Start-up hook that the licence classes call first; nothing here needs setting up.
    /// </summary>
    internal static class Startup2
    {
        internal static void Initialize()
        {
        }
    }
}

namespace App.Metadata
{
    internal static class HandleResolver
    {
        /// <summary>
        /// The handle of the type that the metadata token names in this module.
        /// </summary>
        internal static RuntimeTypeHandle GetTypeHandle(int token)
        {
            // A metadata token is valid only in its own module. A token that does not name a type
            // here makes ResolveType throw.
            return typeof(HandleResolver).Module.ResolveType(token).TypeHandle;
        }
    }
}
