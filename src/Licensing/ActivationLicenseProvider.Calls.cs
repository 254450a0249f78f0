/*
 * Static wrappers that each take loosely typed object arguments, cast them to one concrete type
 * and forward to a single framework or project call. Most are marked NoInlining, so each stays a
 * separate call on the stack. The helpers fall into groups: symmetric encryption and Base64 round
 * trips, LicenseContext saved keys, AppDomain and assembly discovery, non-generic collections,
 * process and clock queries, and setters on NotificationHub. A wrong runtime type fails with
 * InvalidCastException at the cast, before any work is done. The only state shared across callers
 * is AppHost.SharedBytesStore, reached through GetSharedResource and StoreBytes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using Licensing.Callbacks;

namespace Licensing;

internal partial class ActivationLicenseProvider : LicenseProvider
{
    /// <summary>
    /// Returns whatever ComputeFingerprint yields for the six flags. BuildFromSixFlags forwards the
    /// same arguments in the same order, so the two can be swapped.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object InvokeWithSixFlags(bool first, bool second, bool third, bool fourth, bool fifth, bool sixth)
    {
        return ComputeFingerprint(first, second, third, fourth, fifth, sixth);
    }

    /// <summary>
    /// FlushFinalBlock writes the last padded block into the stream underneath. It must run before
    /// the backing MemoryStream is read with ToArray, or the output is one block short.
    /// FinishCryptoStreamBlock does the same thing.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void FinishCryptoStream(object stream)
    {
        ((CryptoStream)stream).FlushFinalBlock();
    }

    /// <summary>
    /// ToArray copies the whole buffer no matter where the stream's position is, so no rewind is
    /// needed. MemoryStreamToBytes is identical.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object MemoryStreamToArray(object stream)
    {
        return ((MemoryStream)stream).ToArray();
    }

    /// <summary>
    /// Every 3 input bytes become 4 characters, with '=' padding at the end. For example, 5 bytes
    /// encode to 8 characters ending in one '='.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ToBase64Text(object data)
    {
        return Convert.ToBase64String((byte[])data);
    }

    /// <summary>
    /// Throws FormatException if the text has a bad length or characters outside the Base64
    /// alphabet.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object FromBase64Text(object text)
    {
        return Convert.FromBase64String((string)text);
    }

    /// <summary>
    /// The algorithm's Mode must already be set, as in SetCipherMode, because the transform takes
    /// the mode when it is created. A key length the algorithm does not support makes this call
    /// throw.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object CreateDecryptorFor(object algorithm, object key, object iv)
    {
        return ((SymmetricAlgorithm)algorithm).CreateDecryptor((byte[])key, (byte[])iv);
    }

    /// <summary>
    /// Decodes count bytes starting at index. For example, index 2 and count 4 on a 10-byte array
    /// reads bytes 2 through 5. A range past the end throws ArgumentOutOfRangeException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object DecodeBytes(object encoding, object data, int index, int count)
    {
        return ((Encoding)encoding).GetString((byte[])data, index, count);
    }

    /// <summary>
    /// Returns -1 when value does not occur and 0 when value is empty. The string overload of
    /// IndexOf compares using the current culture.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int FindSubstring(object text, object value)
    {
        return ((string)text).IndexOf((string)value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CloseReader(object reader)
    {
        ((BinaryReader)reader).Close();
    }

    /// <summary>
    /// ProbeBytesMatch calls Match and ProbeBytesValid calls Parse on the same probe, so the two
    /// helpers can return different answers for the same bytes.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool ProbeBytesMatch(object probe, object data)
    {
        return ((BytesProbe)probe).Match((byte[])data);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool ProbeBytesValid(object probe, object data)
    {
        return ((BytesProbe)probe).Parse((byte[])data);
    }

    /// <summary>
    /// Reads 4 bytes as a little-endian integer: bytes 01 00 00 00 give 1. Throws
    /// EndOfStreamException if fewer than 4 bytes remain.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int ReadInt32Value(object reader)
    {
        return ((BinaryReader)reader).ReadInt32();
    }

    /// <summary>
    /// The indexer replaces the value of an existing key and adds a new key otherwise.
    /// AddSortedEntry instead throws on a duplicate key. A null key throws in both.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetSortedValue(object list, object key, object value)
    {
        ((SortedList)list)[key] = value;
    }

    /// <summary>
    /// Reads from the static AppHost.SharedBytesStore, so every caller in the process sees the same
    /// store that StoreBytes writes to.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetSharedResource()
    {
        return AppHost.SharedBytesStore.GetShared();
    }

    /// <summary>
    /// These four hub helpers only pass the delegate through. What happens to earlier registrations
    /// is decided inside NotificationHub.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void RegisterCallback(object hub, CallbackSink callback)
    {
        ((NotificationHub)hub).RegisterCallback(callback);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void AttachListener(object hub, ConnectionState.ListenerSink listener)
    {
        ((NotificationHub)hub).SetListenerState(listener);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void DetachListener(object hub, ConnectionState.ListenerSink listener)
    {
        ((NotificationHub)hub).DetachListener(listener);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void NotifyListener(object hub, ConnectionState.ListenerSink listener)
    {
        ((NotificationHub)hub).NotifyListener(listener);
    }

    /// <summary>
    /// Designtime means the component is being hosted by a designer, and Runtime means normal
    /// execution.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static LicenseUsageMode GetLicenseUsageMode(object context)
    {
        return ((LicenseContext)context).UsageMode;
    }

    /// <summary>
    /// The base LicenseContext returns null here, so a non-null key comes only from a subclass
    /// context that keeps saved keys.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetSavedLicenseKeyFor(object context, Type type, object assembly)
    {
        return ((LicenseContext)context).GetSavedLicenseKey(type, (Assembly)assembly);
    }

    /// <summary>
    /// Together with GetLoadedAssemblies, this gives a snapshot array of the assemblies loaded at
    /// the moment of the call. Assemblies loaded later are not included.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetCurrentDomain()
    {
        return AppDomain.CurrentDomain;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetLoadedAssemblies(object domain)
    {
        return ((AppDomain)domain).GetAssemblies();
    }

    /// <summary>
    /// The three Lookup helpers cast the text to string and forward it to ResolveFirst,
    /// ResolveSecond and ResolveThird.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object LookupFirst(object text)
    {
        return ResolveFirst((string)text);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object LookupSecond(object text)
    {
        return ResolveSecond((string)text);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object LookupThird(object text)
    {
        return ResolveThird((string)text);
    }

    /// <summary>
    /// The base LicenseContext ignores this call, so the key is kept only if the context is a
    /// subclass that overrides it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void StoreSavedLicenseKey(object context, Type type, object key)
    {
        ((LicenseContext)context).SetSavedLicenseKey(type, (string)key);
    }

    /// <summary>
    /// Throws ArgumentOutOfRangeException when startIndex plus length goes past the end. For
    /// example, start 3 and length 5 on a 6-character string throws.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ExtractSubstring(object text, int startIndex, int length)
    {
        return ((string)text).Substring(startIndex, length);
    }

    /// <summary>
    /// The comparison is ordinal and case-sensitive, and null counts as different from the empty
    /// string.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsStringNotEqual(object left, object right)
    {
        return (string)left != (string)right;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object BuildFromSixFlags(bool first, bool second, bool third, bool fourth, bool fifth, bool sixth)
    {
        return ComputeFingerprint(first, second, third, fourth, fifth, sixth);
    }

    /// <summary>
    /// MoveEnumeratorNext must return true before GetEnumeratorKey or GetEnumeratorValue are read.
    /// Reading them before the first move or after the end throws InvalidOperationException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetHashtableEnumerator(object table)
    {
        return ((Hashtable)table).GetEnumerator();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetEnumeratorKey(object enumerator)
    {
        return ((IDictionaryEnumerator)enumerator).Key;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetEnumeratorValue(object enumerator)
    {
        return ((IDictionaryEnumerator)enumerator).Value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool MoveEnumeratorNext(object enumerator)
    {
        return ((IEnumerator)enumerator).MoveNext();
    }

    /// <summary>
    /// Overwrites every element of the buffer, whatever its length.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void FillRandomBytes(object random, object buffer)
    {
        ((Random)random).NextBytes((byte[])buffer);
    }

    /// <summary>
    /// Overlapping ranges within the same array are copied as if through a temporary buffer. For
    /// example, source index 0 and destination index 1 with length 3 shift the elements right by
    /// one.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void CopyArrayRange(object source, int sourceIndex, object destination, int destinationIndex, int length)
    {
        Array.Copy((Array)source, sourceIndex, (Array)destination, destinationIndex, length);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object TransformBytes(object transformer, object data)
    {
        return ((ByteTransformer)transformer).Activate2((byte[])data);
    }

    /// <summary>
    /// Encodes only the given slice: offset 2 and length 3 turn bytes 2 to 4 into 4 characters.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ToBase64Segment(object data, int offset, int length)
    {
        return Convert.ToBase64String((byte[])data, offset, length);
    }

    /// <summary>
    /// Reports the assembly of the method that called this helper. NoInlining keeps that frame in
    /// place, because inlining could change which assembly is reported.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetCallingAssemblyRef()
    {
        return Assembly.GetCallingAssembly();
    }

    /// <summary>
    /// Returns the index of the new item, so the first Add to an empty list returns 0.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int AddToList(object list, object value)
    {
        return ((ArrayList)list).Add(value);
    }

    /// <summary>
    /// GetEntryAssembly can be null, for example when managed code is started from an unmanaged
    /// host. GetExecutingAssembly is never null and gives the assembly that holds this class.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetEntryAssemblyRef()
    {
        return Assembly.GetEntryAssembly();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetExecutingAssemblyRef()
    {
        return Assembly.GetExecutingAssembly();
    }

    /// <summary>
    /// Replaces all ordinal matches. An empty oldValue throws ArgumentException, and a null
    /// newValue deletes the matches.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ReplaceText(object text, object oldValue, object newValue)
    {
        return ((string)text).Replace((string)oldValue, (string)newValue);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetListItem(object list, int index)
    {
        return ((ArrayList)list)[index];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetResourceNames(object assembly)
    {
        return ((Assembly)assembly).GetManifestResourceNames();
    }

    /// <summary>
    /// Uses the current culture, so the result for letters such as 'i' depends on the machine's
    /// settings.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ToUpperText(object text)
    {
        return ((string)text).ToUpper();
    }

    /// <summary>
    /// Returns how many bytes were actually read, which can be fewer than count. A result of 0
    /// means the end of the stream.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int ReadStreamBytes(object stream, object buffer, int offset, int count)
    {
        return ((Stream)stream).Read((byte[])buffer, offset, count);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int GetListCount(object list)
    {
        return ((ArrayList)list).Count;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object DelegateToChi()
    {
        return GetDelegateTarget();
    }

    /// <summary>
    /// BaseDirectory, PrivateBinPath and GetData can each be null. GetData returns null for a name
    /// that was never set.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetBaseDirectory(object domain)
    {
        return ((AppDomain)domain).BaseDirectory;
    }

    /// <summary>
    /// Returns false instead of throwing for null, empty or invalid paths. That lets it guard
    /// GetDirectoryFiles, which throws DirectoryNotFoundException for a missing folder.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool DirectoryExists(object path)
    {
        return Directory.Exists((string)path);
    }

    /// <summary>
    /// Matching uses Equals, and -1 means not found.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int FindListIndex(object list, object value)
    {
        return ((ArrayList)list).IndexOf(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetSetupInformation(object domain)
    {
        return ((AppDomain)domain).SetupInformation;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetPrivateBinPath(object setup)
    {
        return ((AppDomainSetup)setup).PrivateBinPath;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetDomainData(object domain, object name)
    {
        return ((AppDomain)domain).GetData((string)name);
    }

    /// <summary>
    /// The pattern uses * and ? wildcards and searches only the top folder. Full file paths are
    /// returned.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetDirectoryFiles(object path, object searchPattern)
    {
        return Directory.GetFiles((string)path, (string)searchPattern);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetCurrentLicenseContext()
    {
        return LicenseManager.CurrentContext;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static LicenseUsageMode GetLicenseManagerUsageMode()
    {
        return LicenseManager.UsageMode;
    }

    /// <summary>
    /// Writes into the shared AppHost store that GetSharedResource reads.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void StoreBytes(object data)
    {
        AppHost.SharedBytesStore.Store((byte[])data);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetCurrentProcessRef()
    {
        return Process.GetCurrentProcess();
    }

    /// <summary>
    /// Gives IntPtr.Zero when the process has no main window, for example a console or service
    /// process.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static IntPtr GetMainWindowHandle(object process)
    {
        return ((Process)process).MainWindowHandle;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void DisplayMessage(object message)
    {
        ShowMessage((string)message);
    }

    /// <summary>
    /// Returns local time. Comparisons below use ticks only and ignore DateTimeKind.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static DateTime GetCurrentTime()
    {
        return DateTime.Now;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static CallbackSink GetRegisteredCallback(object hub)
    {
        return ((NotificationHub)hub).GetCallbackState();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static ConnectionState.ListenerSink GetRegisteredListener(object hub)
    {
        return ((NotificationHub)hub).GetRegisteredListener();
    }

    /// <summary>
    /// The setters from here on forward a single value to the matching NotificationHub method.
    /// Their effect depends on NotificationHub, not on this class.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetIsEnabled(object hub, bool value)
    {
        ((NotificationHub)hub).SetIsEnabled(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetIsVisible(object hub, bool value)
    {
        ((NotificationHub)hub).SetIsVisible(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetWidthValue(object hub, int value)
    {
        ((NotificationHub)hub).SetWidth(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetHeightValue(object hub, int value)
    {
        ((NotificationHub)hub).SetHeight(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetIsLocked(object hub, bool value)
    {
        ((NotificationHub)hub).SetIsLocked(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetTimestampValue(object hub, DateTime value)
    {
        ((NotificationHub)hub).SetTimestamp(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetIsReadOnly(object hub, bool value)
    {
        ((NotificationHub)hub).SetIsReadOnly(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetOffsetValue(object hub, int value)
    {
        ((NotificationHub)hub).SetOffset(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetLimitValue(object hub, int value)
    {
        ((NotificationHub)hub).SetLimit(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetIsRunning(object hub, bool value)
    {
        ((NotificationHub)hub).SetIsRunning(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetCapacityValue(object hub, int value)
    {
        ((NotificationHub)hub).SetCapacity(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetTimeoutValue(object hub, int value)
    {
        ((NotificationHub)hub).SetTimeout(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetIsBusy(object hub, bool value)
    {
        ((NotificationHub)hub).SetIsBusy(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetRetryCount(object hub, int value)
    {
        ((NotificationHub)hub).SetRetryCount(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetIsOpen(object hub, bool value)
    {
        ((NotificationHub)hub).SetIsOpen(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetPriorityLevel(object hub, int value)
    {
        ((NotificationHub)hub).SetPriorityLevel(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetCurrentValue(object hub)
    {
        return ((NotificationHub)hub).GetCurrentValue();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ClearSortedList(object list)
    {
        ((SortedList)list).Clear();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void AddSortedEntry(object list, object key, object value)
    {
        ((SortedList)list).Add(key, value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetIsValid(object hub, bool value)
    {
        ((NotificationHub)hub).SetIsValid(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetTitleText(object hub, object text)
    {
        ((NotificationHub)hub).SetTitleText((string)text);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetNameText(object hub, object text)
    {
        ((NotificationHub)hub).SetNameText((string)text);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetIsChecked(object hub, bool value)
    {
        ((NotificationHub)hub).SetIsChecked(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetIsHidden(object hub, bool value)
    {
        ((NotificationHub)hub).SetIsHidden(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetIsSelected(object hub, bool value)
    {
        ((NotificationHub)hub).SetIsSelected(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetIsFocused(object hub, bool value)
    {
        ((NotificationHub)hub).SetIsFocused(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetIsExpanded(object hub, bool value)
    {
        ((NotificationHub)hub).SetIsExpanded(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetIsDirty(object hub, bool value)
    {
        ((NotificationHub)hub).SetIsDirty(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetIsActive(object hub, bool value)
    {
        ((NotificationHub)hub).SetIsActive(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetSizeValue(object hub, int value)
    {
        ((NotificationHub)hub).SetSize(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetIsPaused(object hub, bool value)
    {
        ((NotificationHub)hub).SetIsPaused(value);
    }

    /// <summary>
    /// ReleaseStream and ReleaseBuffer both call ExpiryChecker.Reset. ReleaseCache calls
    /// DayCountChecker.Release.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ReleaseResource(object resource)
    {
        ((ReleasableResource)resource).Release();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ReleaseStream(object checker)
    {
        ((ExpiryChecker)checker).Reset();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ReleaseBuffer(object checker)
    {
        ((ExpiryChecker)checker).Reset();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ReleaseCache(object checker)
    {
        ((DayCountChecker)checker).Release();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetProcessName(object process)
    {
        return ((Process)process).ProcessName;
    }

    /// <summary>
    /// The name is given without the ".exe" extension. An empty array means no process of that name
    /// is running.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetProcessesByName(object name)
    {
        return Process.GetProcessesByName((string)name);
    }

    /// <summary>
    /// Math.Abs throws OverflowException for int.MinValue, because +2147483648 does not fit in an
    /// int.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int GetAbsoluteValue(int value)
    {
        return Math.Abs(value);
    }

    /// <summary>
    /// Returns a negative number, zero or a positive number. For example, it gives a negative
    /// result when first is one day earlier than second.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int CompareDateTimes(DateTime first, DateTime second)
    {
        return DateTime.Compare(first, second);
    }

    /// <summary>
    /// True when the two times are equal as well as when first is later.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsDateAtOrAfter(DateTime first, DateTime second)
    {
        return first >= second;
    }

    /// <summary>
    /// Returns a constant, and unlike the helpers around it carries no NoInlining attribute.
    /// </summary>
    internal static bool AlwaysTrue()
    {
        return true;
    }

    internal static bool AlwaysFalse()
    {
        return false;
    }

    /// <summary>
    /// Must be set before CreateEncryptorFor or CreateDecryptorFor, because transforms created
    /// earlier keep the previous mode.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetCipherMode(object algorithm, CipherMode mode)
    {
        ((SymmetricAlgorithm)algorithm).Mode = mode;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object CreateEncryptorFor(object algorithm, object key, object iv)
    {
        return ((SymmetricAlgorithm)algorithm).CreateEncryptor((byte[])key, (byte[])iv);
    }

    /// <summary>
    /// UTF-16 little-endian, two bytes per character: "ab" encodes to 61 00 62 00.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetUnicodeEncoding()
    {
        return Encoding.Unicode;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object EncodeString(object encoding, object text)
    {
        return ((Encoding)encoding).GetBytes((string)text);
    }

    /// <summary>
    /// When the stream is a CryptoStream, bytes written here are transformed, and the last partial
    /// block is held until FlushFinalBlock.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void WriteStreamBytes(object stream, object buffer, int offset, int count)
    {
        ((Stream)stream).Write((byte[])buffer, offset, count);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void FinishCryptoStreamBlock(object stream)
    {
        ((CryptoStream)stream).FlushFinalBlock();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object MemoryStreamToBytes(object stream)
    {
        return ((MemoryStream)stream).ToArray();
    }
}
