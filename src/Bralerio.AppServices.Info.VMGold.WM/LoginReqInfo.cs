/*
 * Request data for AuthenticateUser, with no logic of its own. The example sets only
 * ActivationCode first, then IFADetails, EmailID and Password. Unset strings stay null, ints zero
 * and dates DateTime.MinValue.
 */
using System;

namespace Bralerio.AppServices.Info.VMGold.WM
{
    public class LoginReqInfo : BaseInfo
    {
        public string Advisorflag { get; set; }
        public string ActivationCode { get; set; }
        public string Themetype { get; set; }
        public string IFADetails { get; set; }
        public string GCMID { get; set; }
        public string APNSID { get; set; }
        public string LogoType { get; set; }
        public string LoginType { get; set; }
        public string EmailID { get; set; }
        public string Password { get; set; }
        public int GrouID { get; set; }
        public int LogoPart { get; set; }
        public DateTime Modiondate { get; set; }
        public DateTime Lastlogininput { get; set; }
    }
}
