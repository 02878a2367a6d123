/*
 * Lists the bridge kinds MFWEBridgeFactory can build; only COMMON exists.
 */
using System;

namespace Bralerio.AppServices.BridgeFactory.VMGold.MFWE
{
    public enum BridgeFactoryClassList
    {
        COMMON
    }
}
