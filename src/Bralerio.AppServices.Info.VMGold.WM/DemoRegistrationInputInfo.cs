/*
 * Plain data holder for a demo registration request: name, e-mail, mobile, pin code, OTP, GSMId
 * and two dates. It has no logic or validation.
 */
using System;

namespace Bralerio.AppServices.Info.VMGold.WM
{
    public class DemoRegistrationInputInfo
    {
        public string FullName { get; set; }
        public string EmailID { get; set; }
        public string MobileNo { get; set; }
        public string PinCode { get; set; }
        public string OTP { get; set; }
        public string GSMId { get; set; }
        public DateTime ActivationDate { get; set; }
        public DateTime ShowInterestedDate { get; set; }
    }
}
