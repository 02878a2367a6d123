using System;
using Bralerio.Shared.DataAccess;

namespace Bralerio.AppServices.WebServiceBridge.VMGold.WM
{
    public class CommonBL
    {
        public DataLib GetDataConfigObject(string ifaDetails)
        {
            string ifaID = ifaDetails.Split('~')[0];
            return new DataLib(ifaID, System.Configuration.ConfigurationManager.AppSettings["ConfigFilePath"]);
        }
    }
}
