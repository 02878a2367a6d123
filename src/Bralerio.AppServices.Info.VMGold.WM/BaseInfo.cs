/*
 * Empty base class for request data; LoginReqInfo derives from it.
 */
using System;

namespace Bralerio.AppServices.Info.VMGold.WM
{
    public class BaseInfo
    {
        public BaseInfo()
        {

        }
    }
}
