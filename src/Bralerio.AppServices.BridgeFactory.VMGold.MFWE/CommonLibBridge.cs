/*
 * Runs one stored procedure through the shared DataLib. It builds a three-part name from dbName
 * and the DBObjectOwner setting, and passes groupID and ifaID as integers. It returns the first
 * result table. The finally block closes the connection even on failure, so the next call opens a
 * fresh one.
 */
using System;
using System.Data;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.IBridge.VMGold.MFWE;

namespace Bralerio.AppServices.BridgeFactory.VMGold.MFWE
{
    public class CommonLibBridge : ICommonLibBridge
    {
        private DataLib dataLib = null;

        public CommonLibBridge(DataLib dataLib)
        {
            this.dataLib = dataLib;
        }

        public DataTable GetSupportDetailByGroupID(string dbName, int groupID, int ifaID)
        {
            IDbDataParameter[] arrParams = null;
            // For example, dbName "sales" with owner "dbo" gives
            // "sales.dbo.spGetSupportDetailByGroupID".
            string strCallSP = dbName + "." + System.Configuration.ConfigurationManager.AppSettings["DBObjectOwner"] + ".spGetSupportDetailByGroupID";
            DataSet ds = null;
            try
            {
                arrParams = new IDbDataParameter[2];

                arrParams[0] = new System.Data.SqlClient.SqlParameter("@groupID", SqlDbType.Int);
                arrParams[0].Value = groupID;

                arrParams[1] = new System.Data.SqlClient.SqlParameter("@ifaID", SqlDbType.Int);
                arrParams[1].Value = ifaID;

                ds = dataLib.ExecuteDataset(CommandType.StoredProcedure, strCallSP, arrParams);

                return ds.Tables[0];
            }
            finally
            {
                dataLib.Close();
            }
        }
    }
}
