/*
 * Contract for reading support details of a group as a DataTable.
 */
using System;
using System.Data;

namespace Bralerio.AppServices.IBridge.VMGold.MFWE
{
    public interface ICommonLibBridge
    {
        DataTable GetSupportDetailByGroupID(string dbName, int groupID, int ifaID);
    }
}
