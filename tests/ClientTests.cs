/*
 * Exercises client-side AuthenticationDAL calls for groups under advisor 101: email and password
 * login, group validation with app versions, storing push IDs and reading support contacts. Every
 * call carries IFADetails from an activation of mobile number 9800000101 through
 * ActivationTests.Activate.
 */
using System;
using System.Data;
using Bralerio.AppServices.Info.VMGold.WM;
using Bralerio.Shared.DataAccess;
using Xunit;

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.WM.Tests
{
    public class ClientTests
    {
        private readonly AuthenticationDAL dal = new AuthenticationDAL();
        /// <summary>
        /// xUnit creates a new instance for each test, so this activation runs again before every
        /// test.
        /// </summary>
        private readonly string ifaDetails = ActivationTests.Activate("9800000101").IFADetails;

        [Theory]
        [InlineData("sharma@example.com", "Client@123", 5001, "Y", "Ravi Kumar")]
        [InlineData("iyer@example.com", "Family@456", 5002, "N", "Neha Iyer")]
        public void ClientLogsInAfterActivation(string emailID, string password, int grouID, string isAllow, string rmName)
        {
            // LoginType C marks a client login; both seeded clients share the RM mobile and email
            // but differ in group, permission flag and RM name.
            LoginRespInfo resp = dal.AuthenticateUser(new LoginReqInfo { IFADetails = ifaDetails, EmailID = emailID, Password = password, LoginType = "C" });

            Assert.True(resp.Valid);
            Assert.Equal("S", resp.Status);
            Assert.Equal(grouID, resp.GrouID);
            Assert.Equal(isAllow, resp.IsAllow);
            Assert.Equal("Y", resp.IsMobiAccess);
            Assert.Equal(rmName, resp.RMName);
            Assert.Equal("9811111111", resp.RMMobile);
            Assert.Equal("ravi.kumar@example.com", resp.RMEmail);
        }

        [Fact]
        public void AWrongPasswordIsRefused()
        {
            // A password one character off gives a zero group, Valid false and no RM details,
            // rather than an error.
            LoginRespInfo resp = dal.AuthenticateUser(new LoginReqInfo { IFADetails = ifaDetails, EmailID = "sharma@example.com", Password = "Client@124", LoginType = "C" });

            Assert.Equal(0, resp.GrouID);
            Assert.False(resp.Valid);
            Assert.Null(resp.RMName);
        }

        [Theory]
        [InlineData(null, "2.8.0", "2.8.4", "0")]
        [InlineData("Corporate", "3.1.0", "3.1.2", "1")]
        public void AValidGroupGetsTheAppVersions(string advisorflag, string androidVersion, string iosVersion, string addOnPerApp)
        {
            // For the same group 5001, the Corporate flag changes the reported Android and iOS
            // versions and AddOnPerApp.
            LoginRespInfo resp = dal.IsValidGroup(new LoginReqInfo { IFADetails = ifaDetails, GrouID = 5001, LoginType = "C", Advisorflag = advisorflag });

            Assert.True(resp.Valid);
            Assert.Equal("S", resp.Status);
            Assert.Equal(5001, resp.GrouID);
            Assert.Equal(new DateTime(2026, 11, 1, 8, 0, 0), resp.ModiOn);
            Assert.Equal("Y", resp.IsAllow);
            Assert.Equal(1, resp.WMPRO);
            Assert.Equal(androidVersion, resp.AndroidVersionNo);
            Assert.Equal(iosVersion, resp.IOSVersionNo);
            Assert.Equal(addOnPerApp, resp.AddOnPerApp);
        }

        [Fact]
        public void AnUnknownGroupIsInvalid()
        {
            // Group 4040 is not seeded; the reply uses status E, unlike the V given for missing
            // advisor details.
            LoginRespInfo resp = dal.IsValidGroup(new LoginReqInfo { IFADetails = ifaDetails, GrouID = 4040, LoginType = "C" });

            Assert.False(resp.Valid);
            Assert.Equal(0, resp.GrouID);
            Assert.Equal("E", resp.Status);
            Assert.Equal("Invalid Customer Details", resp.ResponseError);
        }

        [Fact]
        public void DevicePushIdsAreStoredForTheGroup()
        {
            // GUID suffixes make each run's IDs unique, so a value stored by an earlier run cannot
            // pass the check.
            string gcmID = "gcm-" + Guid.NewGuid();
            string apnsID = "apns-" + Guid.NewGuid();

            dal.UpdateDeviceGCMID(new LoginReqInfo { IFADetails = ifaDetails, GrouID = 5002, GCMID = gcmID, APNSID = apnsID });

            // The row is read directly from IFAID 101's database through a path relative to the
            // test output folder; it belongs to the returned DataSet, so it stays readable after
            // Close.
            DataLib dataLib = new DataLib("101", "../../../../db/DataSources.config");
            DataRow row = dataLib.ExecuteDataset(CommandType.Text, "SELECT GCMID, APNSID FROM ClientGroup WHERE groupID = 5002", new IDbDataParameter[0]).Tables[0].Rows[0];
            dataLib.Close();
            Assert.Equal(gcmID, row["GCMID"]);
            Assert.Equal(apnsID, row["APNSID"]);
        }

        [Fact]
        public void SupportContactOfAGroup()
        {
            // The arguments are group 5002, the value decrypted in the activation tests, IFAID 101
            // and the activated IFADetails.
            DataTable dt = dal.GetSupportDetailByGroupID(5002, "WMIFA101", 101, ifaDetails);

            Assert.Equal("Neha Iyer", dt.Rows[0]["AdvisorName"]);
            Assert.Equal("Ravi Kumar", dt.Rows[0]["RMName"]);
            Assert.Equal("9811111111", dt.Rows[0]["MobileNo"]);
        }
    }
}
