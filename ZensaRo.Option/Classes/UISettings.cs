/*
 * Holds the saved front-end serving options: the DistPath folder, the IP address, and the HTTP and
 * HTTPS ports as text, defaulting to 3000 and 3443. Clone copies every property into a new object.
 */
using System;

namespace ZensaRo.Option.Classes
{
    [System.Serializable]
    public class UISettings
    {
        public string DistPath { get; set; } = string.Empty;
        public string Port { get; set; } = "3000";
        public string IPAddress { get; set; } = string.Empty;
        public string HttpsPort { get; set; } = "3443";
        
        public UISettings Clone()
        {
            return new UISettings
            {
                DistPath = DistPath,
                Port = Port,
                IPAddress = IPAddress,
                HttpsPort = HttpsPort
            };
        }
    }
}
