/*
 * Collects machine identifiers: the MAC address behind the local IPv4 address via ARP, the MAC of
 * the first active network adapter, and the Windows serial number via WMI. Login compares the
 * GetOsID result with the licence file, and GetMacAddress falls back to the computer name when the
 * ARP lookup fails.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Management;
using System.Net.NetworkInformation;

namespace ixderia
{
    class Mac
    {
        [DllImport("iphlpapi.dll", ExactSpelling = true)]
        public static extern int SendARP(int DestIP, int SrcIP, byte[] pMacAddr, ref uint PhyAddrLen);
        public static string GetMacUsingARP(string IPAddr)
        {
            IPAddress IP = IPAddress.Parse(IPAddr);
            byte[] macAddr = new byte[6];
            uint macAddrLen = (uint)macAddr.Length;

            // SendARP returns zero on success and sets macAddrLen to the bytes written, so only
            // that many bytes are formatted, each as two lowercase hex digits joined by colons,
            // like 0a:1b:2c:3d:4e:5f.
            if (SendARP((int)IP.Address, 0, macAddr, ref macAddrLen) != 0)
                throw new Exception("ARP command failed");
            string[] str = new string[(int)macAddrLen];
            for (int i = 0; i < macAddrLen; i++)
                str[i] = macAddr[i].ToString("x2");
            return string.Join(":", str);
        }
        public static string GetMacAddress3()
        {
            String sMacAddress = string.Empty;
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface adapter in nics)
            {
                // The break after the first adapter whose status is Up means at most one adapter's
                // address is returned; with none up the result is empty.
                if (sMacAddress == String.Empty)// only return MAC Address from first card
                {
                    if (adapter.OperationalStatus == OperationalStatus.Up)
                    {
                        sMacAddress += adapter.GetPhysicalAddress().ToString();
                        break;
                    }
                }
            }
            return sMacAddress;
        }
        public static string GetMacAddress()
        {
            string macAddresses = "";
            try
            {
                // Any failure, including GetLocalIP finding no IPv4 address and returning an empty
                // string that IPAddress.Parse rejects, makes the computer name the result instead.
                macAddresses = GetMacUsingARP(GetLocalIP());
            }
            catch (Exception)
            {
                macAddresses = System.Windows.Forms.SystemInformation.ComputerName;
            }
            return macAddresses;
        }
        public static string GetLocalIP()
        {
            IPHostEntry host;
            string localIP = string.Empty;
            host = Dns.GetHostEntry(Dns.GetHostName());
            for (int i = 0; i < host.AddressList.Length; i++)
            {
                if (host.AddressList[i].AddressFamily == AddressFamily.InterNetwork)
                {
                    localIP = host.AddressList[i].ToString();
                    break;
                }
            }
            return localIP;
        }


        public static string GetOsID()
        {
            string macAddresses = "";
            try
            {
                ManagementObjectSearcher mos = new ManagementObjectSearcher(new SelectQuery("Win32_OperatingSystem"));
                foreach (ManagementObject share in mos.Get())
                {
                    macAddresses = share["SerialNumber"].ToString();
                    // Keeps the first serial longer than 10 characters; otherwise the last one
                    // read stays, and any WMI error leaves whatever was read so far, possibly an
                    // empty string.
                    if (macAddresses.Length > 10)
                    {
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
            return macAddresses;
        }
    }
}
