/*
 * Looks up a remote host's hardware address over ARP through the Windows SendARP call and formats
 * it as text.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;


public class MacResolver
{

    [DllImport("Ws2_32.dll")]
    private static extern Int32 inet_addr(string ip);
    [DllImport("Iphlpapi.dll")]
    private static extern int SendARP(int DestIP, int SrcIP, ref Int64 MacAddr, ref int PhyAddrLen);

    /// <summary>
    /// Returns whatever SendARP left in lMac, which starts at 0, or 0 when the call throws.
    /// </summary>
    public static long getRemoteMAC(string localIP, string remoteIP)
    {
        Int32 lRemoteIPInt32 = inet_addr(remoteIP);
        Int32 lLocalIPInt32 = inet_addr(localIP);
        try
        {
            Int64 lMac = 0;
            int lMacLen = 6;
            // The source address passed is 0; SendARP writes up to six address bytes into lMac in
            // memory order.
            SendARP(lRemoteIPInt32, 0, ref lMac, ref lMacLen);
            return lMac;
        }
        catch (Exception)
        {
            return 0;
        }
    }

    public static string formatMac(long mac, char separator)
    {
        // 0 or a negative value prints as N/A.
        if (mac <= 0)
            return "N/A";
        // Pads to 12 hex digits and emits byte pairs from the lowest upward, because on a
        // little-endian machine the byte SendARP writes first is the lowest. For example,
        // 0x665544332211 with ':' gives 11:22:33:44:55:66.
        char[] v = Convert.ToString(mac, 16).PadLeft(12, '0').ToCharArray();
        if (v.Length < 12)
            return "Err";

        StringBuilder sb = new StringBuilder(17);
        sb.Append(v[10]);
        sb.Append(v[11]);
        sb.Append(separator);
        sb.Append(v[8]);
        sb.Append(v[9]);
        sb.Append(separator);
        sb.Append(v[6]);
        sb.Append(v[7]);
        sb.Append(separator);
        sb.Append(v[4]);
        sb.Append(v[5]);
        sb.Append(separator);
        sb.Append(v[2]);
        sb.Append(v[3]);
        sb.Append(separator);
        sb.Append(v[0]);
        sb.Append(v[1]);
        return sb.ToString();
    }
}
