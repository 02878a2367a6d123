/*
 * Registers a demo user, then checks that the OTP saved with that registration validates only for
 * the same number and code.
 */
using System;
using Bralerio.AppServices.Info.VMGold.WM;
using Xunit;

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.WM.Tests
{
    public class DemoRegistrationTests
    {
        private readonly AuthenticationDAL dal = new AuthenticationDAL();

        [Fact]
        public void ARegistrationsOTPIsValidForItsNumberOnly()
        {
            // 97 plus eight random digits makes a ten-digit number that is very likely new, so
            // runs seldom collide with earlier registrations.
            string mobileNo = "97" + new Random().Next(10000000, 99999999);
            DemoRegistrationOutputInfo resp = dal.GetDemoRegistrationData(new DemoRegistrationInputInfo { FullName = "Kiran Rao", EmailID = "kiran@example.com", MobileNo = mobileNo, PinCode = "560001", OTP = "4821", GSMId = "gcm-kiran", ActivationDate = DateTime.Now, ShowInterestedDate = DateTime.Now });

            Assert.Equal("Registration saved", resp.ResponseMsg);
            Assert.Equal("4821", resp.OTP);
            // Each check changes one input: first the matching pair, then a wrong OTP, then the
            // right OTP with another number.
            Assert.True(dal.IsValidMyWealthOTP(new DemoRegistrationInputInfo { MobileNo = mobileNo, OTP = "4821" }).IsValidOTP);
            Assert.False(dal.IsValidMyWealthOTP(new DemoRegistrationInputInfo { MobileNo = mobileNo, OTP = "4822" }).IsValidOTP);
            Assert.False(dal.IsValidMyWealthOTP(new DemoRegistrationInputInfo { MobileNo = "9600000000", OTP = "4821" }).IsValidOTP);
        }
    }
}
