/*
 * Checks internet reachability by sending one ping to a fixed public host; a Success reply gives
 * true and a PingException gives false.
 */
using System;
using System.Net.NetworkInformation;

namespace Solletia.Basic.NET {
    public class InternetChecker {
        public static bool IsInternetAvailable() {
            try {
                using Ping myPing = new Ping();
                String host = "www.google.com";
                PingReply reply = myPing.Send(host);
                return (reply.Status == IPStatus.Success);
            }
            catch (PingException e) {
                return (false);
            }
        }
    }
}
