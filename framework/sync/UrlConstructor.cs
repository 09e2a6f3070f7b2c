using System;
using JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.Framework.manager
{
    /// <summary>
    /// Builds the addresses of the steps: proto://host:port[/path]/suffix?belmevelNr=…&amp;armNr=…&amp;type=…
    /// It starts at the i.cod's address over http; Update switches to a cdbCfg entry.
    /// </summary>
    public class UrlConstructor
    {
        private string proto = "http";
        private string host;
        private int port;
        private string path;
        private readonly string query;

        public UrlConstructor(IcodInfo info)
        {
            host = info.serverAddr;
            port = info.serverPort;
            query = "belmevelNr=" + info.belmevelNr + "&armNr=" + info.armNr + "&type=" + Uri.EscapeDataString(info.sertType ?? "");
        }

        /// <summary>"http" or "https", lower case.</summary>
        public string Cdbproto
        {
            get { return proto; }
        }

        public void Update(ProtoCfgInfo cfg)
        {
            proto = string.IsNullOrEmpty(cfg.proto) ? "http" : cfg.proto.Trim().ToLowerInvariant();
            host = cfg.host;
            port = cfg.port;
            path = cfg.path;
        }

        /// <summary>
        /// The step's address with the workstation's numbers; null when no host is known.
        /// </summary>
        public string Construct(string stepSuffix)
        {
            if (string.IsNullOrEmpty(host))
            {
                return null;
            }
            string folder = string.IsNullOrEmpty(path) || path.Trim('/').Length == 0 ? "" : path.Trim('/') + "/";
            return proto + "://" + host + (port > 0 ? ":" + port : "") + "/" + folder + stepSuffix + "?" + query;
        }
    }
}
