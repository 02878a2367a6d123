/*
 * Builds bridges sharing the factory's DataLib. COMMON yields a new CommonLibBridge, which
 * implements ICommonLibBridge, on each call; any other value returns null.
 */
using System;
using Bralerio.Shared.DataAccess;

namespace Bralerio.AppServices.BridgeFactory.VMGold.MFWE
{
    public class MFWEBridgeFactory
    {
        private DataLib dataLib = null;

        public MFWEBridgeFactory(DataLib dataLib)
        {
            this.dataLib = dataLib;
        }

        public object GetBridgeObject(BridgeFactoryClassList className)
        {
            switch (className)
            {
                case BridgeFactoryClassList.COMMON:
                    return new CommonLibBridge(dataLib);
            }
            return null;
        }
    }
}
