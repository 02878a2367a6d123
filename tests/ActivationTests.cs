/*
 * Drives AuthenticationDAL's activation and logo chunk calls against seeded data and checks what
 * each call maps into LoginRespInfo. Activate is the shared entry point. It sends only an
 * activation code and optional advisor flag, theme type and modified date. Without the Corporate
 * flag the code is matched as a mobile number; with it, as an IFAID. Image fields are compared as
 * ASCII text, and the last test looks for the request XML written during activation.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Bralerio.AppServices.Info.VMGold.WM;
using Xunit;

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.WM.Tests
{
    public class ActivationTests
    {
        private readonly AuthenticationDAL dal = new AuthenticationDAL();

        /// <summary>
        /// Internal and static so ClientTests can reuse it to get an activated advisor's
        /// IFADetails; modiondate stays default(DateTime) unless a test passes one.
        /// </summary>
        internal static LoginRespInfo Activate(string activationCode, string advisorflag = null, string themetype = null, DateTime modiondate = default)
        {
            return new AuthenticationDAL().AuthenticateUser(new LoginReqInfo { ActivationCode = activationCode, Advisorflag = advisorflag, Themetype = themetype, Modiondate = modiondate });
        }

        /// <summary>
        /// Null passes through so Assert.Null can check empty slots, and the seeded images are
        /// short ASCII markers that compare as text once decoded.
        /// </summary>
        private static string Image(byte[] image)
        {
            return image == null ? null : Encoding.ASCII.GetString(image);
        }

        [Fact]
        public void LoginWithoutAdvisorDetailsIsRefused()
        {
            // With an empty IFADetails and no activation code, the call answers with status V and
            // this error text instead of throwing.
            LoginRespInfo resp = dal.AuthenticateUser(new LoginReqInfo { IFADetails = "" });

            Assert.Equal("V", resp.Status);
            Assert.Equal("Invalid Advisor Details", resp.ResponseError);
        }

        [Fact]
        public void ActivationByMobileNumberReturnsTheAdvisor()
        {
            LoginRespInfo resp = Activate("9800000101");

            // IFADetails is tilde-separated: IFAID, email, then a third field; Decrypt256 over the
            // second and third fields must give back the advisor's stored value.
            string[] details = resp.IFADetails.Split('~');
            Assert.Equal(new[] { "101", "advisor101@example.com" }, details.Take(2));
            Assert.Equal("WMIFA101", new Bralerio.Shared.Security().Decrypt256(details[1], details[2]));
            Assert.Equal("S", resp.Status);
            Assert.False(resp.Valid);
            Assert.Equal("Asha Mehta Wealth", resp.IFAName);
            Assert.Equal("ashamehta.example", resp.WebsiteLink);
            Assert.Equal("https://play.google.com/store/apps/details?id=com.example.app&hl=en", resp.PlayStoreLink);
            Assert.Equal("https://apps.example/asha", resp.AppStoreLink);
            Assert.Equal(5000, resp.SplashLogo.Length);
            Assert.Null(resp.InnerPageLogo);
            Assert.True(resp.IsInsurance);
            Assert.Equal(1, resp.WMPRO);
            Assert.Equal("WM PRO is active for your account", resp.WMPROMessage);
            Assert.Equal(new DateTime(2027, 4, 15), resp.SubscriptionDetails);
            Assert.Equal("1", resp.IsActiveOnboarding);
            // With no theme type and a default date the theme images are returned, and slots with
            // no seeded image stay null.
            Assert.Equal("wb1-image", Image(resp.My_Wealth));
            Assert.Equal("wb4-image", Image(resp.Transaction_MFbig));
            Assert.Equal("ws5-image", Image(resp.Buy_MFsmall));
            Assert.Equal("tc3-image", Image(resp.Tools_cal_3));
            Assert.Equal("tb1-image", Image(resp.Upcoming_Event));
            Assert.Null(resp.My_Insurance);
            Assert.Null(resp.Tools_cal_4);
        }

        [Fact]
        public void ActivationWithoutAnOnboardingAddonAndWithItsOwnSiteLink()
        {
            LoginRespInfo resp = Activate("9800000102");

            Assert.Equal("0", resp.IsActiveOnboarding);
            Assert.Equal("https://northwind.example/app", resp.WebsiteLink);
            Assert.Equal(new DateTime(2027, 6, 30), resp.SubscriptionDetails);
            Assert.False(resp.IsInsurance);
        }

        [Theory]
        [InlineData("1", "2026-11-20 10:00:00")]
        [InlineData("A", "2020-01-01")]
        public void ThemeImagesAreNotReadWhenTheAppHasThemOrAsksForNone(string themetype, string modiondate)
        {
            // Theme type 1 with a recent date, or A with an old one, still returns the advisor but
            // leaves the theme image fields null.
            LoginRespInfo resp = Activate("9800000101", themetype: themetype, modiondate: DateTime.Parse(modiondate));

            Assert.Equal("Asha Mehta Wealth", resp.IFAName);
            Assert.Null(resp.My_Wealth);
            Assert.Null(resp.Tools_cal_1);
        }

        [Theory]
        [InlineData("9899999999", null)]
        [InlineData("999", "Corporate")]
        public void AnUnknownMobileNumberOrIFAIDIsNotActivated(string activationCode, string advisorflag)
        {
            // Both lookup paths answer an unmatched code with an empty IFADetails rather than
            // null.
            LoginRespInfo resp = Activate(activationCode, advisorflag);

            Assert.Equal("", resp.IFADetails);
            Assert.False(resp.Valid);
        }

        [Theory]
        [InlineData("9800000103", null)]
        [InlineData("103", "Corporate")]
        public void AnAdvisorWithoutAModifiedDateIsActivated(string activationCode, string advisorflag)
        {
            LoginRespInfo resp = Activate(activationCode, advisorflag);

            Assert.Equal("S", resp.Status);
            Assert.Equal("Kiran Rao Finance", resp.IFAName);
            Assert.Equal(default, resp.ModiOn);
        }

        [Fact]
        public void CorporateActivationByIFAID()
        {
            LoginRespInfo resp = Activate("102", "Corporate");

            // The Corporate path builds the same tilde format for IFAID 102, sets ISEnterprise and
            // returns a different seeded image set than advisor 101's.
            Assert.StartsWith("102~corporate102@example.com~", resp.IFADetails);
            Assert.Equal("S", resp.Status);
            Assert.Equal("Northwind Advisory", resp.IFAName);
            Assert.Equal("https://northwind.example/app", resp.WebsiteLink);
            Assert.Equal(1, resp.ISEnterprise);
            Assert.Equal("0", resp.IsActiveOnboarding);
            Assert.Equal("ws1-image-2", Image(resp.My_Wealth));
            Assert.Equal("tc2-image-2", Image(resp.Tools_cal_2));
        }

        [Fact]
        public void LogoChunksJoinToTheWholeLogo()
        {
            string logo = Convert.ToBase64String(Activate("9800000101").SplashLogo);
            LoginReqInfo req = new LoginReqInfo { ActivationCode = "9800000101", LogoType = "SPLASH", LogoPart = 1 };
            LoginRespInfo first = dal.GetLogoChunkData(req);
            StringBuilder joined = new StringBuilder(first.LogoChunkData);
            // The request object is reused with LogoPart raised on each pass, and each reply must
            // echo the part it answered.
            for (req.LogoPart = 2; req.LogoPart <= first.LogoBatchSize; req.LogoPart++)
            {
                LoginRespInfo part = dal.GetLogoChunkData(req);
                Assert.Equal(req.LogoPart, part.LogoPart);
                joined.Append(part.LogoChunkData);
            }

            // The 5000-byte logo encodes to 6668 Base64 characters (1667 groups of four), so
            // 2000-character chunks split as 2000, 2000, 2000 and 668, giving four parts.
            Assert.Equal(2000, first.LogoChunkData.Length);
            Assert.Equal(4, first.LogoBatchSize);
            Assert.Equal(logo, joined.ToString());
        }

        [Fact]
        public void ALogoTypeWithoutALogoGivesNoChunk()
        {
            // ICON has no logo for this advisor, so the reply has a null chunk and a batch size of
            // zero.
            LoginRespInfo resp = dal.GetLogoChunkData(new LoginReqInfo { ActivationCode = "9800000101", LogoType = "ICON", LogoPart = 1 });

            Assert.Null(resp.LogoChunkData);
            Assert.Equal(0, resp.LogoBatchSize);
        }

        [Fact]
        public void ActivationWritesTheRequestAsXml()
        {
            // Start is taken a second early so coarse file timestamps still match, and the GUID
            // theme type picks out this call's XML from files left by other activations.
            DateTime start = DateTime.Now.AddSeconds(-1);
            string themetype = "T" + Guid.NewGuid().ToString("N");
            Activate("9800000101", themetype: themetype);

            Assert.Contains(Directory.GetFiles(".", "*ActivateUser40_LoginReqInfo_*.xml", SearchOption.AllDirectories)
                .Where(f => File.GetLastWriteTime(f) >= start).Select(File.ReadAllText),
                xml => xml.Contains("<ActivationCode>9800000101</ActivationCode>") && xml.Contains("<Themetype>" + themetype + "</Themetype>"));
        }
    }
}
