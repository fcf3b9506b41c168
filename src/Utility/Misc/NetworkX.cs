/*
 * Reports whether the network is usable: at least one interface must be up, and a ping to the
 * given host must succeed within 500 ms.
 */
using System.Net.NetworkInformation;


namespace Prideno.Source.Utility.Misc
{
    /// <summary>
    /// NetworkX
    /// </summary>
    public class NetworkX
    {

        /// <summary>
        /// CheckNetworkState
        /// </summary>
        public static bool CheckNetworkState(string pingUrl)
        {
            bool result = true;

            if (result)
            {
                result = result && System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
            }
            if (result)
            {
                Ping myPing = new Ping();
                // Ping.Send throws PingException rather than returning a failed reply when the
                // host name cannot be resolved.
                PingReply reply = myPing.Send(pingUrl, 500);
                result = result && (reply != null && reply.Status == IPStatus.Success);
            }

            return result;
        }


    }
}
