using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Bralerio.Shared.DataAccess;

namespace Bralerio.AppServices.WebServiceBridge.VMGold.WM
{
    public class CommonBL
    {
        public DataLib GetDataConfigObject(string ifaDetails)
        {
            string ifaID = ifaDetails.Split('~')[0];
            string configFilePath = System.Configuration.ConfigurationManager.AppSettings["ConfigFilePath"];
            // An IFAID with no data source of its own is looked up in the admin database, which then answers no row.
            if (!XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, configFilePath)).Root.Elements("add").Any(e => (string)e.Attribute("key") == ifaID))
                ifaID = System.Configuration.ConfigurationManager.AppSettings["DBSourceKey"];
            return new DataLib(ifaID, configFilePath);
        }
    }
}
