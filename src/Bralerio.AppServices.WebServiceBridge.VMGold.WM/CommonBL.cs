using System;
using System.Linq;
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
            if (!DataLib.FindSources(ifaID, configFilePath).Any())
                ifaID = System.Configuration.ConfigurationManager.AppSettings["DBSourceKey"];
            return new DataLib(ifaID, configFilePath);
        }
    }
}
