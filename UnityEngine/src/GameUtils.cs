/*
 * Finds and caches the machine's first IPv4 unicast address.
 */
using UnityEngine;

public class GameUtils
{
    private static string myIp;
    
    public static string GetMyIp()
    {
        if (!string.IsNullOrEmpty(myIp))
        {
            return myIp;
        }

        // Nothing filters out loopback or inactive interfaces, so the result is whichever IPv4
        // address is enumerated first.
        var netInterfaces = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
        
        foreach (var netInterface in netInterfaces)
        {
            if (netInterface.Supports(System.Net.NetworkInformation.NetworkInterfaceComponent.IPv4))
            {
                var addrCol = netInterface.GetIPProperties().UnicastAddresses;
                if (addrCol.Count > 0)
                {
                    foreach (var addr in addrCol)
                    {
                        if (addr.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            myIp = addr.Address.ToString();
                            return myIp;
                        }
                    }
                }
            }
        }

        // An empty result is not cached, so the next call scans the interfaces again.
        return string.Empty;
    }
}
