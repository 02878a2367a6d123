/*
 * Plain result data for a demo registration: message, OTP and an OTP-valid flag.
 */
using System;

namespace Bralerio.AppServices.Info.VMGold.WM
{
    public class DemoRegistrationOutputInfo
    {
        public string ResponseMsg { get; set; }
        public string OTP { get; set; }
        public bool IsValidOTP { get; set; }
    }
}
