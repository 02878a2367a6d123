/*
 * Builds the mobile app's activation and login responses from advisor, license, theme-image and
 * credential data held in SQL Server stored procedures, and writes text logs and XML snapshots of
 * requests to disk. AuthenticateUser is the hub: by the request it picks an advisor lookup
 * (GetIFAIDForMobile or GetIFAID) or a credential check (IsValidUser), then layers license data
 * from GetLicenseDetails and widget images from GetIFAHomepage onto one LoginRespInfo. The lookup
 * emits a tilde-joined IFADetails string which GetDBName, IsValidGroup and IsValidUser split to
 * find the advisor's ID and database. The class keeps no fields, so calls share only configuration
 * settings, and each database helper opens its own DataLib.
 */
using System;
using System.Linq;
using System.Data;
using System.IO;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.Info.VMGold.WM;
using System.Xml.Serialization;
using Bralerio.AppServices.WebServiceBridge.VMGold.WM;
using Bralerio.AppServices.BridgeFactory.VMGold.MFWE;
using Bralerio.AppServices.IBridge.VMGold.MFWE;

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.WM
{
    /// <summary>
    /// Has no fields, so every call is independent; its methods read connection, owner and log-path
    /// settings from AppSettings (DBObjectOwner, DBSourceKey, ConfigFilePath, ErrorLogPath and
    /// others) at call time rather than caching them.
    /// </summary>
    public class AuthenticationDAL
    {
        public AuthenticationDAL()
        {

        }
        /// <summary>
        /// AuthenticateUser
        /// </summary>
        /// <param name="loginReqInfo"></param>
        /// <returns></returns>
        public LoginRespInfo AuthenticateUser(LoginReqInfo loginReqInfo)
        {
            // Chooses one of three paths: Advisorflag "Corporate" looks the advisor up with
            // GetIFAIDForMobile, any other request with a non-empty ActivationCode uses GetIFAID,
            // and a request with neither checks email and password through IsValidUser. Both
            // lookup paths copy the advisor row field by field into the response and then add
            // license and theme-image data. Exceptions are logged with message and stack trace and
            // rethrown, and dataLib, created only on the credential path, is closed in finally.
            DataLib dataLib = null;
            DataTable dtIFADetails = null,dtIFAHomepage=null;
            LoginRespInfo objLoginResp = null;
            DataSet dslicinfo = null;
            try
            {
                // Created before any branch so the not-found branches can still return a response
                // carrying empty IFADetails instead of null.
                objLoginResp = new LoginRespInfo();

                // The comparison is case-sensitive and exact, so "corporate" or "Corporate " falls
                // through to the activation-code or credential path.
                if (loginReqInfo.Advisorflag == "Corporate")
                {
                    // GetIFAIDForMobile returns its first result table or throws, never null,
                    // which is why the table can be written to the log before the null test
                    // further down.
                    dtIFADetails = GetIFAIDForMobile(loginReqInfo.ActivationCode);
                    ErrorLogging("IFADetails"+dtIFADetails.ToString());
                    ErrorLogging("IFADetails Count :=>" + dtIFADetails.Rows.Count.ToString());
                    // Only the first row is ever read; extra rows returned by the procedure for
                    // the same code are ignored.
                    if (dtIFADetails != null && dtIFADetails.Rows.Count > 0)
                    {

                        // Joins IFAID, EmaiID and IFADBName with '~'. This is the layout that
                        // GetDBName and IsValidGroup split: field 0 is parsed as the integer
                        // advisor ID, and fields 1 and 2 are handed to Decrypt256 to obtain the
                        // database name. A tilde inside any field would shift those positions.
                        objLoginResp.IFADetails = Convert.ToString(dtIFADetails.Rows[0]["IFAID"]) + "~" + Convert.ToString(dtIFADetails.Rows[0]["EmaiID"]) + "~" + Convert.ToString(dtIFADetails.Rows[0]["IFADBName"]);
                        // Activation reports Status "S" but leaves Valid false; in this file Valid
                        // is set true only by IsValidGroup, IsValidUser and IsValidUserUpdate once
                        // their procedures return a group.
                        objLoginResp.Valid = false;
                        objLoginResp.Status = "S";
                        // Logo columns are cast directly to byte[], so any non-null value in these
                        // columns must be binary data or the cast throws and the whole call fails
                        // with no partial response.
                        if (dtIFADetails.Rows[0]["SplashLogo"] != null && dtIFADetails.Rows[0]["SplashLogo"] != DBNull.Value && !(dtIFADetails.Rows[0]["SplashLogo"] == ""))
                            objLoginResp.SplashLogo = (byte[])dtIFADetails.Rows[0]["SplashLogo"];
                        if (dtIFADetails.Rows[0]["HomeLogo"] != null && dtIFADetails.Rows[0]["HomeLogo"] != DBNull.Value && !(dtIFADetails.Rows[0]["HomeLogo"] == ""))
                            objLoginResp.HomeLogo = (byte[])dtIFADetails.Rows[0]["HomeLogo"];
                        if (dtIFADetails.Rows[0]["InnerLogo"] != null && dtIFADetails.Rows[0]["InnerLogo"] != DBNull.Value && !(dtIFADetails.Rows[0]["InnerLogo"] == ""))
                            objLoginResp.InnerPageLogo = (byte[])dtIFADetails.Rows[0]["InnerLogo"];
                        // MobiNumb and MobiNo fill two different properties, MobileNumber and
                        // SubMobiNo; a DBNull column leaves the property at its default.
                        if (dtIFADetails.Rows[0]["MobiNumb"] != null && dtIFADetails.Rows[0]["MobiNumb"] != DBNull.Value)
                            objLoginResp.MobileNumber = dtIFADetails.Rows[0]["MobiNumb"].ToString();
                        if (dtIFADetails.Rows[0]["MobiNo"] != null && dtIFADetails.Rows[0]["MobiNo"] != DBNull.Value)
                            objLoginResp.SubMobiNo = dtIFADetails.Rows[0]["MobiNo"].ToString();
                        if (dtIFADetails.Rows[0]["SubEmailID"] != null && dtIFADetails.Rows[0]["SubEmailID"] != DBNull.Value)
                            objLoginResp.EmailID = dtIFADetails.Rows[0]["SubEmailID"].ToString();
                        if (dtIFADetails.Rows[0]["MarqueeText"] != null && dtIFADetails.Rows[0]["MarqueeText"] != DBNull.Value)
                            objLoginResp.MarqueeText = dtIFADetails.Rows[0]["MarqueeText"].ToString();
                        // Columns guarded by Columns.Contains are optional in the procedure's
                        // result: when absent, isAdvanceNL and AllowRedeem default to "0" and
                        // IsCashFlow to "True". Columns read without such a guard must be present,
                        // or the indexer throws.
                        if (dtIFADetails.Columns.Contains("isAdvanceNL"))
                        {
                            objLoginResp.isAdvanceNL = dtIFADetails.Rows[0]["isAdvanceNL"].ToString();
                        }
                        else
                        {
                            objLoginResp.isAdvanceNL = "0";
                        }
                        if (dtIFADetails.Columns.Contains("AllowRedeem"))
                        {
                            objLoginResp.AllowRedeem = dtIFADetails.Rows[0]["AllowRedeem"].ToString();
                        }
                        else
                        {
                            objLoginResp.AllowRedeem = "0";
                        }

                        if (dtIFADetails.Columns.Contains("IsCashFlow"))
                        {
                            objLoginResp.IsCashFlow = dtIFADetails.Rows[0]["IsCashFlow"].ToString();
                        }
                        else
                        {
                            objLoginResp.IsCashFlow = "True";
                        }
                        // WebsiteLink prefers EcrMagiURL and falls back to WEDomaNameFUll when it
                        // is empty; a DBNull EcrMagiURL also counts as empty because
                        // DBNull.Value.ToString() returns "". In this corporate branch nothing is
                        // assigned when the EcrMagiURL column is missing, whereas the
                        // activation-code branch substitutes a fixed site.
                        if (dtIFADetails.Columns.Contains("EcrMagiURL"))
                        {
                            if (dtIFADetails.Rows[0]["EcrMagiURL"].ToString() == null || dtIFADetails.Rows[0]["EcrMagiURL"].ToString() == "")
                            {
                                objLoginResp.WebsiteLink = dtIFADetails.Rows[0]["WEDomaNameFUll"].ToString();
                            }
                            else
                            {
                                objLoginResp.WebsiteLink = dtIFADetails.Rows[0]["EcrMagiURL"].ToString();
                            }

                        }
                        // WEDomain is the raw WEDomaNameFUll value, separate from WebsiteLink; an
                        // absent column gives "".
                        if (dtIFADetails.Columns.Contains("WEDomaNameFUll"))
                        {
                            objLoginResp.WEDomain = dtIFADetails.Rows[0]["WEDomaNameFUll"].ToString();
                        }
                        else
                        {
                            objLoginResp.WEDomain = "";
                        }
                        // Parsed through its string form, so Convert.ToDateTime applies the
                        // current culture. The result is compared further down with the client's
                        // Modiondate to decide whether theme images are fetched again.
                        if (dtIFADetails.Rows[0]["ModiOn"] != null && dtIFADetails.Rows[0]["ModiOn"] != DBNull.Value)
                        {
                            objLoginResp.ModiOn = Convert.ToDateTime(dtIFADetails.Rows[0]["ModiOn"].ToString());
                        }
                        // IsInsurance is set only when the IsInsu column exists; otherwise it
                        // keeps its default. The snapshot call below passes the constant "true" as
                        // custID, so SerializeObject files every corporate snapshot under a
                        // subfolder named "true".
                        if (dtIFADetails.Columns.Contains("IsInsu"))
                        {
                            objLoginResp.IsInsurance = Convert.ToBoolean(dtIFADetails.Rows[0]["IsInsu"].ToString());
                        }
                        SerializeObject(loginReqInfo, "ActivateUser_IsInsurance", "true");
                        // ThemeType is copied here and re-read from the row later, where it
                        // decides whether GetIFAHomepage is called.
                        if (dtIFADetails.Rows[0]["ThemeType"] != null && dtIFADetails.Rows[0]["ThemeType"] != DBNull.Value)
                        {
                            objLoginResp.ThemeType = dtIFADetails.Rows[0]["ThemeType"].ToString();
                        }
                        if (dtIFADetails.Rows[0]["SIPCalcIDs"] != null && dtIFADetails.Rows[0]["SIPCalcIDs"] != DBNull.Value)
                        {
                            objLoginResp.SIPCalcIDs = dtIFADetails.Rows[0]["SIPCalcIDs"].ToString();
                        }

                        if (dtIFADetails.Rows[0]["HomePageHtml"] != null && dtIFADetails.Rows[0]["HomePageHtml"] != DBNull.Value)
                        {
                            objLoginResp.HomePageHtml = dtIFADetails.Rows[0]["HomePageHtml"].ToString();
                        }

                        // PassAuthencation is copied as text into PasswordAccess with no
                        // interpretation in this method.
                        if (dtIFADetails.Rows[0]["PassAuthencation"] != null && dtIFADetails.Rows[0]["PassAuthencation"] != DBNull.Value)
                        {
                            objLoginResp.PasswordAccess = dtIFADetails.Rows[0]["PassAuthencation"].ToString();
                        }

                        // Bannerlogo is cast to byte[] like the other logos, so a non-null value
                        // must be binary.
                        if (dtIFADetails.Rows[0]["bannerLogo"] != null && dtIFADetails.Rows[0]["bannerLogo"] != DBNull.Value)
                        {
                            objLoginResp.Bannerlogo = (byte[])dtIFADetails.Rows[0]["bannerlogo"];
                        }

                        if (dtIFADetails.Rows[0]["bannerLink"] != null && dtIFADetails.Rows[0]["bannerLink"] != DBNull.Value)
                        {
                            objLoginResp.BannerLink = dtIFADetails.Rows[0]["bannerLink"].ToString();
                        }

                        if (dtIFADetails.Rows[0]["MobiWidgIDs"] != null && dtIFADetails.Rows[0]["MobiWidgIDs"] != DBNull.Value)
                        {
                            objLoginResp.MobiWidgIDs = dtIFADetails.Rows[0]["MobiWidgIDs"].ToString();
                        }
                        // Missing store links fall back to generic store pages; the
                        // activation-code branch uses different, app-specific defaults.
                        if (dtIFADetails.Rows[0]["Playstorelink"] != null && dtIFADetails.Rows[0]["Playstorelink"] != DBNull.Value)
                        {
                            objLoginResp.PlayStoreLink = dtIFADetails.Rows[0]["Playstorelink"].ToString();
                        }
                        else
                        {
                            objLoginResp.PlayStoreLink = "https://play.google.com/store/apps";
                        }
                        if (dtIFADetails.Rows[0]["Appstorelink"] != null && dtIFADetails.Rows[0]["Appstorelink"] != DBNull.Value)
                        {
                            objLoginResp.AppStoreLink = dtIFADetails.Rows[0]["Appstorelink"].ToString();
                        }
                        else
                        {
                            objLoginResp.AppStoreLink = "https://itunes.apple.com/us/app";
                        }

                        if(dtIFADetails.Rows[0]["FullName"]!=null && dtIFADetails.Rows[0]["FullName"]!=DBNull.Value)
                        {
                            objLoginResp.IFAName = dtIFADetails.Rows[0]["FullName"].ToString();
                        }
                        // IsActiveOnboarding may be set here from the advisor row, but the add-on
                        // check below overwrites it whenever the license add-on table's first
                        // AddonID is non-null.
                        if (dtIFADetails.Columns.Contains("IsOnboarding"))
                        {
                            if(dtIFADetails.Rows[0]["IsOnboarding"]!=null && dtIFADetails.Rows[0]["IsOnboarding"]!=DBNull.Value)
                            {
                                objLoginResp.IsActiveOnboarding = dtIFADetails.Rows[0]["IsOnboarding"].ToString();
                            }
                        }
                        // Converted from the column object itself, so the value must be
                        // integer-compatible or Convert.ToInt32 throws.
                        if (dtIFADetails.Columns.Contains("IsEnterprise"))
                        {
                            if (dtIFADetails.Rows[0]["IsEnterprise"] != null && dtIFADetails.Rows[0]["IsEnterprise"] != DBNull.Value)
                            {
                                objLoginResp.ISEnterprise = Convert.ToInt32(dtIFADetails.Rows[0]["IsEnterprise"]);
                            }
                        }
                        
                        // IsBuyNow and WMPRO go through their string form, so each must read as a
                        // whole number; a decimal or text value throws FormatException.
                        if(dtIFADetails.Rows[0]["IsBuyNow"]!=null && dtIFADetails.Rows[0]["IsBuyNow"]!=DBNull.Value)
                        {
                            objLoginResp.BuyNow = Convert.ToInt32(dtIFADetails.Rows[0]["IsBuyNow"].ToString());
                        }
                        // WMPROMessage comes from configuration and is attached only when the row
                        // carries a WMPRO value, so the flag and its message travel together.
                        if (dtIFADetails.Rows[0]["WMPRO"] != null && dtIFADetails.Rows[0]["WMPRO"] != DBNull.Value)
                        {
                            objLoginResp.WMPRO = Convert.ToInt32(dtIFADetails.Rows[0]["WMPRO"].ToString());
                            objLoginResp.WMPROMessage = System.Configuration.ConfigurationManager.AppSettings["WMPROMessage"];
                        }

                        // In this branch StarDate is optional and guarded by a column check; the
                        // activation-code branch reads it unguarded.
                        if (dtIFADetails.Columns.Contains("StarDate"))
                        {
                            if (dtIFADetails.Rows[0]["StarDate"] != null && dtIFADetails.Rows[0]["StarDate"] != DBNull.Value)
                            {
                                objLoginResp.StartDate = Convert.ToDateTime(dtIFADetails.Rows[0]["StarDate"].ToString());
                            }
                        }

                        //Getting ActiveOnboarding
                        dslicinfo = GetLicenseDetails(dtIFADetails.Rows[0]["IFAID"].ToString());
                        // GetLicenseDetails returns the whole dataset; this code reads its third
                        // table for subscription dates and its second for add-ons, so the
                        // procedure must return at least three result sets or the table indexer
                        // throws.
                        if (dslicinfo != null && dslicinfo.Tables[2].Rows.Count > 0)
                        {
                            if (dslicinfo.Tables[2].Rows[0]["SubscriptionExpiry"] != null && dslicinfo.Tables[2].Rows[0]["SubscriptionExpiry"] != DBNull.Value)
                            {
                                // SubscriptionDetails is the expiry pushed forward by
                                // SubscriptionGraceDays; an expiry with 15 grace days yields the
                                // date 15 days later. Grace days must be a whole number: DBNull
                                // becomes "" and Convert.ToInt32("") throws FormatException.
                                DateTime d = Convert.ToDateTime(dslicinfo.Tables[2].Rows[0]["SubscriptionExpiry"].ToString()).AddDays(Convert.ToInt32(dslicinfo.Tables[2].Rows[0]["SubscriptionGraceDays"].ToString()));
                                objLoginResp.SubscriptionDetails = d;
                                // For this single IFAID value the computed date is also written
                                // through Log.
                                if(dtIFADetails.Rows[0]["IFAID"].ToString()=="187")
                                {
                                    Log("Subscription Date for IFAID 187" + objLoginResp.SubscriptionDetails.ToString());
                                }
                            }
                        }
                        // Tested independently of the subscription block above, so add-ons are
                        // read even when the subscription table is empty.
                        if (dslicinfo != null && dslicinfo.Tables[1].Rows.Count > 0)
                        {
                            if (dslicinfo.Tables[1].Rows[0]["AddonID"] != null && dslicinfo.Tables[1].Rows[0]["AddonID"] != DBNull.Value)
                            {
                                // Select filters the whole add-on table, not just its first row:
                                // any row whose AddonID is one of 29 to 35 makes
                                // IsActiveOnboarding "1", otherwise "0". The filter only runs when
                                // the first row's AddonID is non-null, so a null first AddonID
                                // leaves the earlier value.
                                DataRow[] drs = dslicinfo.Tables[1].Select("AddonID IN(29,30,31,32,33,34,35)");
                                if(drs.Length!=0)
                                {
                                    objLoginResp.IsActiveOnboarding = "1";
                                }
                                else
                                {
                                    objLoginResp.IsActiveOnboarding = "0";
                                }
                            }
                        }
                        // Server and client modification stamps, together with the theme type,
                        // decide whether the widget images are sent again.
                        DateTime strLastmodionServer = objLoginResp.ModiOn;
                        DateTime strLastmodionLocal = loginReqInfo.Modiondate;
                        if (dtIFADetails.Rows[0]["ThemeType"] != null && dtIFADetails.Rows[0]["ThemeType"] != DBNull.Value)
                        {
                            // A client theme of "A" skips the image fetch entirely, so none of the
                            // widget image properties are filled.
                            if (loginReqInfo.Themetype == "A")
                            {

                            }
                            else
                            {
                                // Images are fetched when the server theme differs from the
                                // client's and the stamps differ, or when the server stamp is
                                // newer. Example: client theme "2", server "3", equal stamps: not
                                // fetched; same theme but server stamp one minute later: fetched;
                                // same theme with an older server stamp: not fetched.
                                if ((dtIFADetails.Rows[0]["ThemeType"].ToString() != loginReqInfo.Themetype && strLastmodionServer != strLastmodionLocal) || strLastmodionServer > strLastmodionLocal)
                                {
                                    // SIPCalcIDs is passed as ToolsCal and MobiWidgIDs as WidID;
                                    // both are read with ToString, so a DBNull column is sent as
                                    // "".
                                    dtIFAHomepage = GetIFAHomepage(dtIFADetails.Rows[0]["ThemeType"].ToString(), dtIFADetails.Rows[0]["SIPCalcIDs"].ToString(), dtIFADetails.Rows[0]["MobiWidgIDs"].ToString());
                                    if (dtIFAHomepage != null && dtIFAHomepage.Rows.Count > 0)
                                    {
                                        // Each row is tested against every code rather than with
                                        // else-if, so one row can fill two properties: "wb4" sets
                                        // Transaction_MF and Transaction_MFbig, "ws4" sets
                                        // Transaction_MF and Transaction_MFsmall, and code 5
                                        // follows the same pattern. When both the "wb" and "ws"
                                        // form of a number appear, the later row in the table
                                        // decides the shared property.
                                        for (int i = 0; i < dtIFAHomepage.Rows.Count; i++)
                                        {
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb1" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws1")
                                            {
                                                objLoginResp.My_Wealth = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb2" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws2")
                                            {
                                                objLoginResp.My_Insurance = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb3" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws3")
                                            {
                                                objLoginResp.Explore_MF = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb4" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws4")
                                            {
                                                objLoginResp.Transaction_MF = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb5" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws5")
                                            {
                                                objLoginResp.Buy_MF = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if(dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb4")
                                            {
                                                objLoginResp.Transaction_MFbig = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if(dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb5")
                                            {
                                                objLoginResp.Buy_MFbig = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if(dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws4")
                                            {
                                                objLoginResp.Transaction_MFsmall = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if(dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws5")
                                            {
                                                objLoginResp.Buy_MFsmall = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb6" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws6")
                                            {
                                                objLoginResp.My_Document = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb7" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws7")
                                            {
                                                objLoginResp.Request_service = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb8" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws8")
                                            {
                                                objLoginResp.Intimate_claim = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb9" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws9")
                                            {
                                                objLoginResp.Health_Insurance = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb10" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws10")
                                            {
                                                objLoginResp.Motor_Insurance = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb11" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws11")
                                            {
                                                objLoginResp.Tools_cal = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb12" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws12")
                                            {
                                                objLoginResp.Banner = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb13" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws13")
                                            {
                                                objLoginResp.Recommended_Fund = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb14" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws14")
                                            {
                                                objLoginResp.Insurance_Summary = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb15" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws15")
                                            {
                                                objLoginResp.Cash_Flow = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb16" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws16")
                                            {
                                                objLoginResp.Premium_Calendar = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb17" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws17")
                                            {
                                                objLoginResp.Goal_Tracking = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb18" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws18")
                                            {
                                                objLoginResp.AlphaNiti = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb19" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws19")
                                            {
                                                objLoginResp.Stockal = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb20" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws20")
                                            {
                                                objLoginResp.HealthCheckUp = (byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            // Codes "tc1" to "tc10" fill the numbered Tools_cal
                                            // images and "tb1" to "tb3" fill Upcoming_Event,
                                            // OutStanding_Event and Messege; these have no
                                            // "wb"/"ws" pairing, and a row whose wid_id matches no
                                            // code is ignored.
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "tc1")
                                            {
                                                objLoginResp.Tools_cal_1 = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "tc2")
                                            {
                                                objLoginResp.Tools_cal_2 = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "tc3")
                                            {
                                                objLoginResp.Tools_cal_3 = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "tc4")
                                            {
                                                objLoginResp.Tools_cal_4 = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "tc5")
                                            {
                                                objLoginResp.Tools_cal_5 = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "tc6")
                                            {
                                                objLoginResp.Tools_cal_6 = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "tc7")
                                            {
                                                objLoginResp.Tools_cal_7 = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "tc8")
                                            {
                                                objLoginResp.Tools_cal_8 = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "tc9")
                                            {
                                                objLoginResp.Tools_cal_9 = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "tc10")
                                            {
                                                objLoginResp.Tools_cal_10 = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "tb1")
                                            {
                                                objLoginResp.Upcoming_Event = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "tb2")
                                            {
                                                objLoginResp.OutStanding_Event = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "tb3")
                                            {
                                                objLoginResp.Messege = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                        }
                                    }
                                }
                                else
                                {

                                }
                            }
                        }
                    }
                    else
                    {
                        // An unknown activation code returns a response with empty IFADetails and
                        // Valid false rather than throwing; Status is left unset here.
                        objLoginResp.IFADetails = "";
                        objLoginResp.Valid = false;
                    }
                }
                else
                {
                // Outside the corporate path, a non-empty activation code means an advisor lookup
                // and an empty one means a credential login.
                if (!string.IsNullOrEmpty(loginReqInfo.ActivationCode))
                {
                    // GetIFADetails - SP
                    dtIFADetails = GetIFAID(loginReqInfo.ActivationCode);
                    // GetIFAID returns Tables[0] or throws, so Rows.Count can be logged before the
                    // null test.
                    ErrorLogging(" Else IFADetails Count :=>"+dtIFADetails.Rows.Count.ToString());
                    
                    if (dtIFADetails != null && dtIFADetails.Rows.Count > 0)
                    {
                        // The request is snapshotted before the response is built; with an empty
                        // custID SerializeObject files it under "Unknown".
                        SerializeObject(loginReqInfo, "ActivateUser40", "");
                        objLoginResp.IFADetails = Convert.ToString(dtIFADetails.Rows[0]["IFAID"]) + "~" + Convert.ToString(dtIFADetails.Rows[0]["EmaiID"]) + "~" + Convert.ToString(dtIFADetails.Rows[0]["IFADBName"]);
                        objLoginResp.Valid = false;
                        objLoginResp.Status = "S";
                        // The logo and contact copying below mirrors the corporate branch; the
                        // differences are the WebsiteLink default, the unguarded IsInsu and
                        // StarDate reads, the store-link defaults and the extra log lines.
                        if (dtIFADetails.Rows[0]["SplashLogo"] != null && dtIFADetails.Rows[0]["SplashLogo"] != DBNull.Value && !(dtIFADetails.Rows[0]["SplashLogo"] == ""))
                            objLoginResp.SplashLogo = (byte[])dtIFADetails.Rows[0]["SplashLogo"];
                        if (dtIFADetails.Rows[0]["HomeLogo"] != null && dtIFADetails.Rows[0]["HomeLogo"] != DBNull.Value && !(dtIFADetails.Rows[0]["HomeLogo"] == ""))
                            objLoginResp.HomeLogo = (byte[])dtIFADetails.Rows[0]["HomeLogo"];
                        if (dtIFADetails.Rows[0]["InnerLogo"] != null && dtIFADetails.Rows[0]["InnerLogo"] != DBNull.Value && !(dtIFADetails.Rows[0]["InnerLogo"] == ""))
                            objLoginResp.InnerPageLogo = (byte[])dtIFADetails.Rows[0]["InnerLogo"];
                        if (dtIFADetails.Rows[0]["MobiNumb"] != null && dtIFADetails.Rows[0]["MobiNumb"] != DBNull.Value)
                            objLoginResp.MobileNumber = dtIFADetails.Rows[0]["MobiNumb"].ToString();
                        if (dtIFADetails.Rows[0]["MobiNo"] != null && dtIFADetails.Rows[0]["MobiNo"] != DBNull.Value)
                            objLoginResp.SubMobiNo = dtIFADetails.Rows[0]["MobiNo"].ToString();
                        if (dtIFADetails.Rows[0]["SubEmailID"] != null && dtIFADetails.Rows[0]["SubEmailID"] != DBNull.Value)
                            objLoginResp.EmailID = dtIFADetails.Rows[0]["SubEmailID"].ToString();
                        if (dtIFADetails.Rows[0]["MarqueeText"] != null && dtIFADetails.Rows[0]["MarqueeText"] != DBNull.Value)
                            objLoginResp.MarqueeText = dtIFADetails.Rows[0]["MarqueeText"].ToString();
                        if(dtIFADetails.Columns.Contains("isAdvanceNL"))
                        {
                            objLoginResp.isAdvanceNL = dtIFADetails.Rows[0]["isAdvanceNL"].ToString();
                        }
                        else
                        {
                            objLoginResp.isAdvanceNL = "0";
                        }
                        if (dtIFADetails.Columns.Contains("AllowRedeem"))
                        {
                            objLoginResp.AllowRedeem = dtIFADetails.Rows[0]["AllowRedeem"].ToString();
                        }
                        else
                        {
                            objLoginResp.AllowRedeem = "0";
                        }

                        if (dtIFADetails.Columns.Contains("IsCashFlow"))
                        {
                            objLoginResp.IsCashFlow = dtIFADetails.Rows[0]["IsCashFlow"].ToString();
                        }
                        else
                        {
                            objLoginResp.IsCashFlow = "True";
                        }
                        if (dtIFADetails.Columns.Contains("EcrMagiURL"))
                        {
                            if (dtIFADetails.Rows[0]["EcrMagiURL"].ToString() == null || dtIFADetails.Rows[0]["EcrMagiURL"].ToString() == "")
                            {
                                objLoginResp.WebsiteLink = dtIFADetails.Rows[0]["WEDomaNameFUll"].ToString();
                            }
                            else
                            {
                                objLoginResp.WebsiteLink = dtIFADetails.Rows[0]["EcrMagiURL"].ToString();
                            }

                        }
                        else
                        {
                            // Unlike the corporate branch, a missing EcrMagiURL column sets
                            // WebsiteLink to a fixed site.
                            objLoginResp.WebsiteLink = "advisorsite.example";
                        }
                        if (dtIFADetails.Columns.Contains("WEDomaNameFUll"))
                        {
                            objLoginResp.WEDomain = dtIFADetails.Rows[0]["WEDomaNameFUll"].ToString();
                        }
                        else
                        {
                            objLoginResp.WEDomain = "";
                        }
                        // ModiOn stays at its default when the column is DBNull, and that default
                        // is what the image-refresh comparison below then uses.
                        if (dtIFADetails.Rows[0]["ModiOn"] != null && dtIFADetails.Rows[0]["ModiOn"] != DBNull.Value)
                        {
                            objLoginResp.ModiOn = Convert.ToDateTime(dtIFADetails.Rows[0]["ModiOn"].ToString());
                        }
                        // Read without a column check, so spGetIFADetails must return IsInsu;
                        // DBNull becomes "" and Convert.ToBoolean("") throws FormatException. The
                        // resulting "True" or "False" then becomes the snapshot subfolder name in
                        // SerializeObject.
                        objLoginResp.IsInsurance = Convert.ToBoolean(dtIFADetails.Rows[0]["IsInsu"].ToString());
                        SerializeObject(loginReqInfo, "ActivateUser_IsInsurance", Convert.ToString(objLoginResp.IsInsurance));
                        if (dtIFADetails.Rows[0]["ThemeType"] != null && dtIFADetails.Rows[0]["ThemeType"] != DBNull.Value)
                        {
                            objLoginResp.ThemeType = dtIFADetails.Rows[0]["ThemeType"].ToString();
                        }
                        if (dtIFADetails.Rows[0]["SIPCalcIDs"] != null && dtIFADetails.Rows[0]["SIPCalcIDs"] != DBNull.Value)
                        {
                            objLoginResp.SIPCalcIDs = dtIFADetails.Rows[0]["SIPCalcIDs"].ToString();
                        }
                        
                        if (dtIFADetails.Rows[0]["HomePageHtml"] != null && dtIFADetails.Rows[0]["HomePageHtml"] != DBNull.Value)
                        {
                            objLoginResp.HomePageHtml = dtIFADetails.Rows[0]["HomePageHtml"].ToString();
                        }

                        if (dtIFADetails.Rows[0]["PassAuthencation"] != null && dtIFADetails.Rows[0]["PassAuthencation"] != DBNull.Value)
                        {
                            objLoginResp.PasswordAccess = dtIFADetails.Rows[0]["PassAuthencation"].ToString();
                        }
                
                        if (dtIFADetails.Rows[0]["bannerLogo"] != null && dtIFADetails.Rows[0]["bannerLogo"] != DBNull.Value)
                        {
                            objLoginResp.Bannerlogo = (byte[])dtIFADetails.Rows[0]["bannerlogo"];
                        }

                        if (dtIFADetails.Rows[0]["bannerLink"] != null && dtIFADetails.Rows[0]["bannerLink"] != DBNull.Value)
                        {
                            objLoginResp.BannerLink = dtIFADetails.Rows[0]["bannerLink"].ToString();
                        }

                        if (dtIFADetails.Rows[0]["MobiWidgIDs"] != null && dtIFADetails.Rows[0]["MobiWidgIDs"] != DBNull.Value)
                        {
                            objLoginResp.MobiWidgIDs = dtIFADetails.Rows[0]["MobiWidgIDs"].ToString();
                        }
                        if (dtIFADetails.Rows[0]["FullName"] != null && dtIFADetails.Rows[0]["FullName"] != DBNull.Value)
                        {
                            objLoginResp.IFAName = dtIFADetails.Rows[0]["FullName"].ToString();
                        }
                        // IsOnboarding, when present and non-null, seeds IsActiveOnboarding; the
                        // add-on check below can replace it.
                        if (dtIFADetails.Columns.Contains("IsOnboarding"))
                        {
                            if (dtIFADetails.Rows[0]["IsOnboarding"] != null && dtIFADetails.Rows[0]["IsOnboarding"] != DBNull.Value)
                            {
                                objLoginResp.IsActiveOnboarding = dtIFADetails.Rows[0]["IsOnboarding"].ToString();
                            }
                        }
                        if (dtIFADetails.Columns.Contains("IsEnterprise"))
                        {
                            if (dtIFADetails.Rows[0]["IsEnterprise"] != null && dtIFADetails.Rows[0]["IsEnterprise"] != DBNull.Value)
                            {
                                objLoginResp.ISEnterprise = Convert.ToInt32(dtIFADetails.Rows[0]["IsEnterprise"]);
                            }
                        }
                        if (dtIFADetails.Rows[0]["IsBuyNow"] != null && dtIFADetails.Rows[0]["IsBuyNow"] != DBNull.Value)
                        {
                            objLoginResp.BuyNow = Convert.ToInt32(dtIFADetails.Rows[0]["IsBuyNow"].ToString());
                        }
                        if (dtIFADetails.Rows[0]["WMPRO"] != null && dtIFADetails.Rows[0]["WMPRO"] != DBNull.Value)
                        {
                            objLoginResp.WMPRO = Convert.ToInt32(dtIFADetails.Rows[0]["WMPRO"].ToString());
                            objLoginResp.WMPROMessage = System.Configuration.ConfigurationManager.AppSettings["WMPROMessage"];
                        }

                        // Unlike the corporate branch, StarDate is read without a column check, so
                        // the column must exist in this procedure's result.
                        if (dtIFADetails.Rows[0]["StarDate"] != null && dtIFADetails.Rows[0]["StarDate"] != DBNull.Value)
                        {
                            objLoginResp.StartDate = Convert.ToDateTime(dtIFADetails.Rows[0]["StarDate"].ToString());
                        }
                        // Missing store links fall back to fixed app-specific pages rather than
                        // the generic ones used for corporate advisors.
                        if(dtIFADetails.Rows[0]["Playstorelink"]!=null && dtIFADetails.Rows[0]["Playstorelink"]!=DBNull.Value)
                        {
                            objLoginResp.PlayStoreLink = dtIFADetails.Rows[0]["Playstorelink"].ToString();
                        }
                        else
                        {
                            objLoginResp.PlayStoreLink = "https://play.google.com/store/apps/details?id=com.example.app&hl=en";
                        }
                        if(dtIFADetails.Rows[0]["Appstorelink"]!=null && dtIFADetails.Rows[0]["Appstorelink"]!=DBNull.Value)
                        {
                            objLoginResp.AppStoreLink = dtIFADetails.Rows[0]["Appstorelink"].ToString();
                        }
                        else
                        {
                            objLoginResp.AppStoreLink = "https://itunes.apple.com/us/app/example-app/id0000000000";
                        }
                        //Getting ActiveOnboarding
                        dslicinfo = GetLicenseDetails(dtIFADetails.Rows[0]["IFAID"].ToString());
                        // dslicinfo is dereferenced here before the null test below;
                        // GetLicenseDetails returns its dataset or throws.
                        ErrorLogging("Subscription Details"+dslicinfo.ToString());
                        ErrorLogging("Subscription Details"+dslicinfo.Tables.Count.ToString());
                        // Same rule as the corporate branch: expiry plus grace days from the third
                        // table.
                        if (dslicinfo != null && dslicinfo.Tables[2].Rows.Count > 0)
                        {
                            ErrorLogging("Subscription table 2"+dslicinfo.Tables.Count.ToString());
                            if (dslicinfo.Tables[2].Rows[0]["SubscriptionExpiry"] != null && dslicinfo.Tables[2].Rows[0]["SubscriptionExpiry"] != DBNull.Value)
                            {
                                DateTime d = Convert.ToDateTime(dslicinfo.Tables[2].Rows[0]["SubscriptionExpiry"].ToString()).AddDays(Convert.ToInt32(dslicinfo.Tables[2].Rows[0]["SubscriptionGraceDays"].ToString()));
                                objLoginResp.SubscriptionDetails = d;
                                if(dtIFADetails.Rows[0]["IFAID"].ToString()=="187")
                                {
                                    Log("Subscription Date details for IFAID 187" + objLoginResp.SubscriptionDetails.ToString());
                                }
                            }
                        }
                        // Add-on IDs 29 to 35 anywhere in the second table set IsActiveOnboarding
                        // to "1", others to "0".
                        if (dslicinfo != null && dslicinfo.Tables[1].Rows.Count > 0)
                        {
                            ErrorLogging("Subscription table 1"+dslicinfo.Tables.Count.ToString());                          

                            if (dslicinfo.Tables[1].Rows[0]["AddonID"] != null && dslicinfo.Tables[1].Rows[0]["AddonID"] != DBNull.Value)
                            {
                                DataRow[] drs = dslicinfo.Tables[1].Select("AddonID IN(29,30,31,32,33,34,35)");
                                if (drs.Length != 0)
                                {
                                    objLoginResp.IsActiveOnboarding = "1";
                                }
                                else
                                {
                                    objLoginResp.IsActiveOnboarding = "0";
                                }
                            }

                        }
                        DateTime strLastmodionServer = objLoginResp.ModiOn;
                        DateTime strLastmodionLocal = loginReqInfo.Modiondate;
                        // Convert.ToString maps DBNull to "", so this log line runs even when
                        // ThemeType is null.
                        ErrorLogging("ThemeType :=>" + Convert.ToString(dtIFADetails.Rows[0]["ThemeType"]));
                        if (dtIFADetails.Rows[0]["ThemeType"] != null && dtIFADetails.Rows[0]["ThemeType"] != DBNull.Value)
                        {
                            if(loginReqInfo.Themetype=="A")
                            {

                            }
                            else
                            {
                                // Same refresh rule as the corporate branch: a different theme
                                // with differing stamps, or a newer server stamp, triggers
                                // GetIFAHomepage.
                                if ((dtIFADetails.Rows[0]["ThemeType"].ToString() != loginReqInfo.Themetype && strLastmodionServer != strLastmodionLocal) || strLastmodionServer > strLastmodionLocal)
                                {
                                    ErrorLogging("Calling GetIFAHomepage"+Convert.ToString(dtIFADetails.Rows[0]["ThemeType"]));
                                    dtIFAHomepage = GetIFAHomepage(dtIFADetails.Rows[0]["ThemeType"].ToString(), dtIFADetails.Rows[0]["SIPCalcIDs"].ToString(), dtIFADetails.Rows[0]["MobiWidgIDs"].ToString());
                                    if (dtIFAHomepage != null && dtIFAHomepage.Rows.Count > 0)
                                    {
                                        for (int i = 0; i < dtIFAHomepage.Rows.Count; i++)
                                        {
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb1" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws1")
                                            {
                                                objLoginResp.My_Wealth = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb2" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws2")
                                            {
                                                objLoginResp.My_Insurance = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb3" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws3")
                                            {
                                                objLoginResp.Explore_MF = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb4" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws4")
                                            {
                                                objLoginResp.Transaction_MF = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb5" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws5")
                                            {
                                                objLoginResp.Buy_MF = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb4")
                                            {
                                                objLoginResp.Transaction_MFbig = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb5")
                                            {
                                                objLoginResp.Buy_MFbig = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws4")
                                            {
                                                objLoginResp.Transaction_MFsmall = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws5")
                                            {
                                                objLoginResp.Buy_MFsmall = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb6" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws6")
                                            {
                                                objLoginResp.My_Document = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb7" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws7")
                                            {
                                                objLoginResp.Request_service = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb8" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws8")
                                            {
                                                objLoginResp.Intimate_claim = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb9" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws9")
                                            {
                                                objLoginResp.Health_Insurance = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb10" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws10")
                                            {
                                                objLoginResp.Motor_Insurance = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb11" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws11")
                                            {
                                                objLoginResp.Tools_cal = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb12" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws12")
                                            {
                                                objLoginResp.Banner = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb13" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws13")
                                            {
                                                objLoginResp.Recommended_Fund = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb14" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws14")
                                            {
                                                objLoginResp.Insurance_Summary = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb15" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws15")
                                            {
                                                // In this branch the Cash_Flow and Premium_Calendar
                                                // matches also snapshot the request, once per
                                                // matching row.
                                                SerializeObject(loginReqInfo, "Cash_Flow", "");
                                                objLoginResp.Cash_Flow = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb16" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws16")
                                            {
                                                SerializeObject(loginReqInfo, "Premium_Calendar", "");
                                                objLoginResp.Premium_Calendar = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb17" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws17")
                                            {
                                                objLoginResp.Goal_Tracking = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb18" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws18")
                                            {
                                                objLoginResp.AlphaNiti = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb19" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws19")
                                            {
                                                objLoginResp.Stockal = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "wb20" || dtIFAHomepage.Rows[i]["wid_id"].ToString() == "ws20")
                                            {
                                                objLoginResp.HealthCheckUp = (byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "tc1")
                                            {
                                                objLoginResp.Tools_cal_1 = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "tc2")
                                            {
                                                objLoginResp.Tools_cal_2 = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "tc3")
                                            {
                                                objLoginResp.Tools_cal_3 = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "tc4")
                                            {
                                                objLoginResp.Tools_cal_4 = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "tc5")
                                            {
                                                objLoginResp.Tools_cal_5 = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "tc6")
                                            {
                                                objLoginResp.Tools_cal_6 = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "tc7")
                                            {
                                                objLoginResp.Tools_cal_7 = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "tc8")
                                            {
                                                objLoginResp.Tools_cal_8 = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "tc9")
                                            {
                                                objLoginResp.Tools_cal_9 = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "tc10")
                                            {
                                                objLoginResp.Tools_cal_10 = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "tb1")
                                            {
                                                objLoginResp.Upcoming_Event = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "tb2")
                                            {
                                                objLoginResp.OutStanding_Event = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                            if (dtIFAHomepage.Rows[i]["wid_id"].ToString() == "tb3")
                                            {
                                                objLoginResp.Messege = (Byte[])dtIFAHomepage.Rows[i]["wid_image"];
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Reached when the theme matches or the stamps do not call for
                                    // a refresh, so the client keeps the images it already has.
                                    ErrorLogging("Empty Else Statement");
                                }
                            }
                        }
                    }
                    else
                    {
                        objLoginResp.IFADetails = "";
                        objLoginResp.Valid = false;
                    }
                }
                else
                {
                    // Opened only on the credential path and released by the finally block.
                    dataLib = new DataLib(System.Configuration.ConfigurationManager.AppSettings["DBSourceKey"], System.Configuration.ConfigurationManager.AppSettings["ConfigFilePath"]);
                    // An empty IFADetails cannot be split into ID and database name, so the
                    // request is rejected with Status "V" before IsValidUser runs.
                    if (string.IsNullOrEmpty(loginReqInfo.IFADetails))
                    {
                        objLoginResp.Status = "V";
                        objLoginResp.ResponseError = "Invalid Advisor Details";
                    }
                    else
                    {
                        // IsValidUser builds a fresh response, replacing the one created at the
                        // top of the method.
                        objLoginResp = IsValidUser(loginReqInfo);
                        ErrorLogging(objLoginResp.ToString());
                    }
                }




            }
                // Returning inside try still runs finally, which closes dataLib when this call
                // created one.
                return objLoginResp;
            }
            catch (Exception ex)
            {
                ErrorLogging("Error in AuthenticateUser DAL" + ex.Message + ex.StackTrace);
                throw ex;
            }
            finally
            {
                if (dataLib != null)
                {
                    dataLib.Close();
                    dataLib = null;
                }
            }
        }
        /// <summary>
        /// Appends an entry carrying the DataLib's ToString text to the day's SerializationError
        /// file under ErrorLogPath and returns "". If that write throws, the catch writes the
        /// exception message to the same file; an exception raised by that second write reaches the
        /// caller.
        /// </summary>
        public string SerializeObject3(DataLib str, string methodName, string custID)
        {
            string returnValue = string.Empty;
            string newFolder = string.Empty;
            string folderName = string.Empty;
            string strExceptionFilePath = string.Empty;
            StreamWriter sw = null;
            XmlSerializer Serializer = null;
            DirectoryInfo dirInfo = null;
            FileInfo txtFile = null;
            StreamWriter sr = null;
            try
            {
                returnValue = "";
                folderName = System.Configuration.ConfigurationManager.AppSettings["ErrorLogPath"];
                // Day, month and year are joined without padding: day 3 of month 11 gives
                // "SerializationError311" followed by the four-digit year and ".txt".
                strExceptionFilePath = folderName + "\\" + "SerializationError" + DateTime.Now.Day.ToString() +
                        DateTime.Now.Month.ToString() + DateTime.Now.Year.ToString() + ".txt";

                txtFile = new FileInfo(strExceptionFilePath);
                // FileInfo.AppendText creates the file when absent but not its folder, so
                // ErrorLogPath must already exist.
                sr = txtFile.AppendText();
                sr.WriteLine("Error Time: " + DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss tt") + Environment.NewLine);
                sr.WriteLine("Method Name: " + methodName + Environment.NewLine + Environment.NewLine);
                sr.WriteLine("Error Message: " + str + Environment.NewLine + Environment.NewLine);
                sr.WriteLine(Environment.NewLine + Environment.NewLine);
                sr.Flush();
                sr.Close();

            }
            catch (Exception exHandle)
            {
                returnValue = "";
                folderName = System.Configuration.ConfigurationManager.AppSettings["ErrorLogPath"];
                strExceptionFilePath = folderName + "\\" + "SerializationError" + DateTime.Now.Day.ToString() +
                       DateTime.Now.Month.ToString() + DateTime.Now.Year.ToString() + ".txt";

                txtFile = new FileInfo(strExceptionFilePath);
                sr = txtFile.AppendText();
                sr.WriteLine("Error Time: " + DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss tt") + Environment.NewLine);
                sr.WriteLine("Method Name: " + methodName + Environment.NewLine + Environment.NewLine);
                sr.WriteLine("Error Message: " + exHandle.Message + Environment.NewLine + Environment.NewLine);
                sr.WriteLine(Environment.NewLine + Environment.NewLine);
                sr.Flush();
                sr.Close();
            }
            finally
            {
                sw = null;
                Serializer = null;
                dirInfo = null;
                txtFile = null;
            }
            return returnValue;
        }
        /// <summary>
        /// Same as SerializeObject3 but logs a plain string; GetIFAID uses it to record exception
        /// messages before rethrowing. Always returns "".
        /// </summary>
        public string SerializeObject1(string str, string methodName, string custID)
        {
            string returnValue = string.Empty;
            string newFolder = string.Empty;
            string folderName = string.Empty;
            string strExceptionFilePath = string.Empty;
            StreamWriter sw = null;
            XmlSerializer Serializer = null;
            DirectoryInfo dirInfo = null;
            FileInfo txtFile = null;
            StreamWriter sr = null;
            try
            {
                returnValue = "";

                folderName = System.Configuration.ConfigurationManager.AppSettings["ErrorLogPath"];
                strExceptionFilePath = folderName + "\\" + "SerializationError" + DateTime.Now.Day.ToString() +
                        DateTime.Now.Month.ToString() + DateTime.Now.Year.ToString() + ".txt";

                txtFile = new FileInfo(strExceptionFilePath);
                sr = txtFile.AppendText();
                sr.WriteLine("Error Time: " + DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss tt") + Environment.NewLine);
                sr.WriteLine("Method Name: " + methodName + Environment.NewLine + Environment.NewLine);
                sr.WriteLine("Error Message: " + str + Environment.NewLine + Environment.NewLine);
                sr.WriteLine(Environment.NewLine + Environment.NewLine);
                sr.Flush();
                sr.Close();
            }
            catch (Exception exHandle)
            {
                returnValue = "";
                folderName = System.Configuration.ConfigurationManager.AppSettings["ErrorLogPath"];
                strExceptionFilePath = folderName + "\\" + "SerializationError" + DateTime.Now.Day.ToString() +
                       DateTime.Now.Month.ToString() + DateTime.Now.Year.ToString() + ".txt";

                txtFile = new FileInfo(strExceptionFilePath);
                sr = txtFile.AppendText();
                sr.WriteLine("Error Time: " + DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss tt") + Environment.NewLine);
                sr.WriteLine("Method Name: " + methodName + Environment.NewLine + Environment.NewLine);
                sr.WriteLine("Error Message: " + exHandle.Message + Environment.NewLine + Environment.NewLine);
                sr.WriteLine(Environment.NewLine + Environment.NewLine);
                sr.Flush();
                sr.Close();
            }
            finally
            {
                sw = null;
                Serializer = null;
                dirInfo = null;
                txtFile = null;
            }
            return returnValue;
        }
        /// <summary>
        /// Appends a framed entry to log.txt in the ErrorLog folder under ApplicationFolder.
        /// File.AppendText creates the file but not the folder, and the using block disposes the
        /// writer even if a write throws; there is no catch, so failures reach the caller.
        /// </summary>
        public static void Log(string logMessage)
        {
            string m_exePath = System.Configuration.ConfigurationManager.AppSettings["ApplicationFolder"] + "\\" + "ErrorLog\\";
            using (StreamWriter w = File.AppendText(m_exePath + "log.txt"))
            {
                w.Write("\r\nLog Entry  : ");
                // '0' is not a date specifier, so the timestamp starts with a literal "0-" before
                // the day, month, year and time with milliseconds.
                w.WriteLine("{0} {1}", ("start " + DateTime.Now.ToString("0-d-M-yyyy HH-mm-ss-fff") + "End"), DateTime.Now.ToLongDateString());
                w.WriteLine("  :");
                w.WriteLine("  :{0}", logMessage);
                w.WriteLine("-------------------------------");
            }
        }
       

        /// <summary>
        /// Writes an XML copy of a request to disk when LogKey is "1", in a subfolder of
        /// SerializeObjectPath named after custID, or "Unknown" when custID is empty. Returns the
        /// file path, or "" when logging is off or fails. Failures are caught and written to the
        /// SerializationError file, so callers in AuthenticateUser continue unless that log write
        /// also fails.
        /// </summary>
        public string SerializeObject(BaseInfo baseInfo, string methodName, string custID)
        {
            string returnValue = string.Empty;
            string newFolder = string.Empty;
            string folderName = string.Empty;
            string strExceptionFilePath = string.Empty;
            StreamWriter sw = null;
            XmlSerializer Serializer = null;
            DirectoryInfo dirInfo = null;
            FileInfo txtFile = null;
            StreamWriter sr = null;
            try
            {
                string logKey = System.Configuration.ConfigurationManager.AppSettings["LogKey"];
                
                folderName = System.Configuration.ConfigurationManager.AppSettings["SerializeObjectPath"];
                // A missing LogKey setting makes Trim throw inside the try, which lands in the
                // catch and is logged as a serialization error.
                if (logKey.Trim() == "1")
                {
                    if (!string.IsNullOrEmpty(custID))
                    {
                        folderName = folderName + "\\" + custID + "\\";
                    }
                    else
                    {
                        folderName = folderName + "\\" + "Unknown" + "\\";
                    }
                    // DirectoryInfo.Create also creates missing parent folders, so the custID
                    // subfolder appears on first use.
                    dirInfo = new DirectoryInfo(folderName);

                    if (!dirInfo.Exists)
                    {
                        dirInfo.Create();
                    }
                    DateTime dt = DateTime.Now;
                    // With methodName "ActivateUser40" and a LoginReqInfo request the name is
                    // "ActivateUser40_LoginReqInfo_strat0-" plus day, month, year and time to
                    // milliseconds, then "end_", Ticks, "_", a random number and ".xml". Ticks and
                    // the random number follow the millisecond stamp to separate files written
                    // close together.
                    returnValue = folderName + methodName + "_" + baseInfo.GetType().Name + "_strat" + DateTime.Now.ToString("0-d-M-yyyy HH-mm-ss-fff") + "end_" + DateTime.Now.Ticks.ToString() + "_" + this.GetRandomNo() + ".xml";
                    // Built for the runtime type, so a derived request type is written with its
                    // own properties; XmlSerializer needs that type to be public with a
                    // parameterless constructor.
                    Serializer = new XmlSerializer(baseInfo.GetType());
                    sw = new StreamWriter(returnValue);
                    Serializer.Serialize(sw, baseInfo);
                    sw.Close();
                }
                else
                {
                    
                }
            }
            catch (Exception exHandle)
            {
                returnValue = "";
                folderName = System.Configuration.ConfigurationManager.AppSettings["ErrorLogPath"];
                strExceptionFilePath = folderName + "\\" + "SerializationError" + DateTime.Now.Day.ToString() +
                       DateTime.Now.Month.ToString() + DateTime.Now.Year.ToString() + ".txt";

                txtFile = new FileInfo(strExceptionFilePath);
                sr = txtFile.AppendText();
                sr.WriteLine("Error Time: " + DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss tt") + Environment.NewLine);
                sr.WriteLine("Method Name: " + methodName + Environment.NewLine + Environment.NewLine);
                sr.WriteLine("Error Message: " + exHandle.Message + Environment.NewLine + Environment.NewLine);
                sr.WriteLine(Environment.NewLine + Environment.NewLine);
                sr.Flush();
                sr.Close();


            }
            finally
            {
                sw = null;
                Serializer = null;
                dirInfo = null;
                txtFile = null;
            }
            return returnValue;
        }
       
        /// <summary>
        /// Creates a new clock-seeded Random on each call and returns a non-negative integer as
        /// text; SerializeObject appends it to snapshot file names.
        /// </summary>
        public string GetRandomNo()
        {
            System.Random randNum = new System.Random();
            return randNum.Next().ToString();
        }       
       
        private DataTable GetIFAIDForMobile(string IFAID)
        {
            CommonBL objCommon = null;
            DataLib dataLib = null;
            IDbDataParameter[] arrParams = null;
            // The three-part name targets the WMAdmin database whatever the connection's default
            // database is.
            string strCallSP = "WMAdmin." + System.Configuration.ConfigurationManager.AppSettings["DBObjectOwner"]
                + ".spGetIFADetailsForMobile";
            DataSet ds = null;
            try
            {
                objCommon = new CommonBL();

                arrParams = new IDbDataParameter[1];

                // SqlParameter sends at most Size characters for VarChar, so codes longer than 20
                // characters are truncated.
                arrParams[0] = new System.Data.SqlClient.SqlParameter("@IFAID", SqlDbType.VarChar, 20);
                arrParams[0].Value = IFAID;

                dataLib = objCommon.GetDataConfigObject(IFAID);

                ds = dataLib.ExecuteDataset(CommandType.StoredProcedure, strCallSP, arrParams);

                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dataLib != null)
                {
                    dataLib.Close();
                    dataLib = null;
                }
            }
        }
        /// <summary>
        /// Stores a device's GCM and APNS identifiers for a group in the advisor database named by
        /// IFADetails, through spUpdateMobiAppGCMID. Returns nothing; errors are rethrown and the
        /// connection is closed in finally.
        /// </summary>
        public void UpdateDeviceGCMID(LoginReqInfo loginReqInfo)
        {
            CommonBL objCommon = null;
            DataLib dataLib = null;
            IDbDataParameter[] arrParams = null;
            string strCallSP = System.Configuration.ConfigurationManager.AppSettings["DBObjectOwner"]+".spUpdateMobiAppGCMID";
            string dbName = "";
            try
            {
                objCommon = new CommonBL();
                // The decrypted database name prefixes the procedure, giving
                // "<db>.<owner>.spUpdateMobiAppGCMID".
                dbName = GetDBName(loginReqInfo.IFADetails);

                arrParams = new IDbDataParameter[3];

                arrParams[0] = new System.Data.SqlClient.SqlParameter("@grouID", SqlDbType.Int);
                arrParams[0].Value = loginReqInfo.GrouID;

                arrParams[1] = new System.Data.SqlClient.SqlParameter("@gcmID", SqlDbType.VarChar, 200);
                arrParams[1].Value = loginReqInfo.GCMID;

                arrParams[2] = new System.Data.SqlClient.SqlParameter("@apnsID", SqlDbType.VarChar, 200);
                arrParams[2].Value = loginReqInfo.APNSID;

                // The connection is chosen from the same IFADetails string, so database name and
                // connection come from one source.
                dataLib = objCommon.GetDataConfigObject(loginReqInfo.IFADetails);

                dataLib.ExecuteNonQuery(CommandType.StoredProcedure, dbName + "." + strCallSP, arrParams);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dataLib != null)
                {
                    dataLib.Close();
                    dataLib = null;
                }
            }
        }
        public LoginRespInfo GetLogoChunkData(LoginReqInfo loginReqInfo)
        {
            string[] logoPartDetails = new string[2];
            
            DataLib dataLib = null;
            IDbDataParameter[] arrParams = null;
            LoginRespInfo objLoginRespInfo = null;
            string strCallSP = "WMAdmin." + System.Configuration.ConfigurationManager.AppSettings["DBObjectOwner"] + ".spGetIFADetails";
            DataSet ds = null;
            DataTable dt = null;
            byte[] logoBytes = null;
            string chunkData = "";
            int ChunkStart = 0;
            int ChunkEnd = 0;
            int TotalLogoLength = 0;
            // Slice length in Base64 characters, not bytes.
            int ChunkSize = 2000;
            
            try
            {
                
                objLoginRespInfo = new LoginRespInfo();

                arrParams = new IDbDataParameter[1];

                arrParams[0] = new System.Data.SqlClient.SqlParameter("@mobilNo", SqlDbType.VarChar, 20);
                arrParams[0].Value = loginReqInfo.ActivationCode;

                dataLib = new DataLib(System.Configuration.ConfigurationManager.AppSettings["DBSourceKey"], System.Configuration.ConfigurationManager.AppSettings["ConfigFilePath"]);

                ds = dataLib.ExecuteDataset(CommandType.StoredProcedure, strCallSP, arrParams);
                dt = ds.Tables[0];
                // LogoPart is 1-based: part 1 starts at offset 0.
                int iPart = loginReqInfo.LogoPart;

                if (dt.Rows.Count > 0)
                {
                    // LogoType picks the column: "SPLASH" SplashLogo, "TITLE" HomeLogo, "ICON"
                    // InnerLogo. Any other value, a null logo, or no advisor row leaves logoBytes
                    // null and returns a response with no chunk fields set.
                    switch(loginReqInfo.LogoType)
                    {
                        case "SPLASH":
                            if (dt.Rows[0]["SplashLogo"] != null && dt.Rows[0]["SplashLogo"] != DBNull.Value && !(dt.Rows[0]["SplashLogo"] == ""))
                                logoBytes = (byte[])dt.Rows[0]["SplashLogo"];
                            break;
                        case "TITLE":
                            if (dt.Rows[0]["HomeLogo"] != null && dt.Rows[0]["HomeLogo"] != DBNull.Value && !(dt.Rows[0]["HomeLogo"] == ""))
                                logoBytes = (byte[])dt.Rows[0]["HomeLogo"];
                            break;
                        case "ICON":
                            if (dt.Rows[0]["InnerLogo"] != null && dt.Rows[0]["InnerLogo"] != DBNull.Value && !(dt.Rows[0]["InnerLogo"] == ""))
                                logoBytes = (byte[])dt.Rows[0]["InnerLogo"];
                            break; 
                    }
                    if (logoBytes != null)
                    {
                        // The whole logo is encoded on every call and only the requested slice is
                        // returned.
                        chunkData = Convert.ToBase64String(logoBytes);

                        TotalLogoLength = chunkData.Length;

                        // Example: Base64 length 4500 gives LogoBatchSize 4500/2000+1 = 3; part 2
                        // covers offsets 2000 to 3999; part 3 starts at 4000 and takes
                        // min(6000,4500)-4000 = 500 characters. Part 0, or a part starting past
                        // the end, makes Substring throw ArgumentOutOfRangeException.
                        ChunkStart = ChunkSize * (iPart - 1);
                        ChunkEnd = ChunkStart + ChunkSize;

                        objLoginRespInfo.LogoChunkData = chunkData.Substring(ChunkStart, Math.Min(ChunkEnd, TotalLogoLength) - ChunkStart);
                        objLoginRespInfo.LogoBatchSize = TotalLogoLength / ChunkSize + 1;
                        objLoginRespInfo.LogoPart = loginReqInfo.LogoPart;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dataLib != null)
                {
                    dataLib.Close();
                    dataLib = null;
                }
            }
            return objLoginRespInfo;
        }
        public LoginRespInfo IsValidGroup(LoginReqInfo loginReqInfo)
        {
            CommonBL objCommon = null;
            DataLib dataLib = null;
            IDbDataParameter[] arrParams = null;
            IDbDataParameter[] arrParams1 = null;
            string strCallSP = System.Configuration.ConfigurationManager.AppSettings["DBObjectOwner"] + ".spWEValidateGroup";
            string strCallSP1 = System.Configuration.ConfigurationManager.AppSettings["DBObjectOwner"] + ".spAppVersion";
            string dbName = "";
            string customerName = "";
            string email = "";
            int ifaID = 0;
            string[] custom = null;
            DataSet ds = null;
            DataTable dt = null;
            LoginRespInfo objLoginRespInfo = null;
            string DBNameForInveLogin = "";
            try
            {
                objCommon = new CommonBL();
                dbName = GetDBName(loginReqInfo.IFADetails);
                
                // Field 0 must be an integer advisor ID and at least three fields must exist;
                // otherwise Convert.ToInt32 or the array index throws and the exception is
                // rethrown.
                custom = loginReqInfo.IFADetails.Split('~');
                ifaID = Convert.ToInt32(custom[0]);
                customerName = custom[2];
                email = custom[1];
                objLoginRespInfo = new LoginRespInfo();

                if (string.IsNullOrEmpty(dbName))
                {
                    objLoginRespInfo.Status = "V";
                    objLoginRespInfo.ResponseError = "Invalid Advisor Details";
                }
                arrParams = new IDbDataParameter[9];

                arrParams[0] = new System.Data.SqlClient.SqlParameter("@groupID", SqlDbType.Int);
                arrParams[0].Value = loginReqInfo.GrouID;

                arrParams[1] = new System.Data.SqlClient.SqlParameter("@ifaID", SqlDbType.Int);
                arrParams[1].Value = ifaID;

                arrParams[2] = new System.Data.SqlClient.SqlParameter("@isValid", SqlDbType.Bit);
                arrParams[2].Direction = ParameterDirection.Output;

                arrParams[3] = new System.Data.SqlClient.SqlParameter("@isdate", SqlDbType.DateTime);
                arrParams[3].Direction = ParameterDirection.Output;

                arrParams[4] = new System.Data.SqlClient.SqlParameter("@LogiType", SqlDbType.VarChar, 1);
                arrParams[4].Value = loginReqInfo.LoginType;

                arrParams[5] = new System.Data.SqlClient.SqlParameter("@IsAllow", SqlDbType.VarChar, 1);
                arrParams[5].Direction = ParameterDirection.Output;

                arrParams[6] = new System.Data.SqlClient.SqlParameter("@IsMobiAccess", SqlDbType.VarChar, 1);
                arrParams[6].Direction = System.Data.ParameterDirection.Output;

                arrParams[7] = new System.Data.SqlClient.SqlParameter("@WMPRO", SqlDbType.VarChar, 1);
                arrParams[7].Direction = System.Data.ParameterDirection.Output;

                arrParams[8] = new System.Data.SqlClient.SqlParameter("@StartDate", SqlDbType.DateTime);
                arrParams[8].Direction = System.Data.ParameterDirection.Output;
                // The connection is chosen by the advisor ID, while the procedure name is prefixed
                // with the decrypted database name.
                dataLib = objCommon.GetDataConfigObject(ifaID.ToString());

                // Output parameters hold values only after this call, which is why they are read
                // afterwards.
                dataLib.ExecuteNonQuery(CommandType.StoredProcedure, dbName + "." + strCallSP, arrParams);

                string Lastlogindate = loginReqInfo.Lastlogininput.ToString("dd/MMM/yyyy");
                string Dateafter30days = DateTime.Now.ToString("dd/MMM/yyyy");
                if (loginReqInfo.Advisorflag == "Corporate")
                {
                    arrParams1 = new IDbDataParameter[2];
                    arrParams1[0] = new System.Data.SqlClient.SqlParameter("@ifaID", SqlDbType.Int);
                    arrParams1[0].Value = ifaID;
                    arrParams1[1] = new System.Data.SqlClient.SqlParameter("@type", SqlDbType.Int);
                    arrParams1[1].Value = 1;
                }
                else
                {
                    arrParams1 = new IDbDataParameter[2];
                    arrParams1[0] = new System.Data.SqlClient.SqlParameter("@ifaID", SqlDbType.Int);
                    arrParams1[0].Value = ifaID;
                    arrParams1[1] = new System.Data.SqlClient.SqlParameter("@type", SqlDbType.Int);
                    arrParams1[1].Value = 2;
                }
                // The second procedure reuses the same open DataLib, closed once in finally.
                ds = dataLib.ExecuteDataset(CommandType.StoredProcedure, dbName + "." + strCallSP1, arrParams1);
                ErrorLogging("IFAID :=>" + Convert.ToString(arrParams1[0].Value) + "Type :=>" + Convert.ToString(arrParams1[1].Value));
                dt = ds.Tables[0];

                if (Convert.ToBoolean(arrParams[2].Value))
                {
                    objLoginRespInfo.GrouID = Convert.ToInt32(arrParams[0].Value);
                    objLoginRespInfo.ModiOn = Convert.ToDateTime(arrParams[3].Value);
                    // A null output arrives as DBNull, whose ToString is "", so these tests treat
                    // null and empty alike and store "".
                    if(arrParams[6].Value.ToString()!="" && arrParams[6].Value.ToString()!=null)
                    {
                        objLoginRespInfo.IsMobiAccess = arrParams[6].Value.ToString();
                    }
                    else
                    {
                        objLoginRespInfo.IsMobiAccess = "";
                    }
                    if (arrParams[5].Value.ToString() != "" && arrParams[5].Value.ToString() != null)
                    {
                        objLoginRespInfo.IsAllow = arrParams[5].Value.ToString();
                    }
                    else
                    {
                        objLoginRespInfo.IsAllow = "";
                    }
                    if(arrParams[7].Value.ToString()!="" && arrParams[7].Value.ToString()!=null)
                    {
                        // WMPRO must be a single digit, the parameter being VarChar(1), and is
                        // paired with the configured WMPROMessage.
                        objLoginRespInfo.WMPRO = Convert.ToInt32(arrParams[7].Value.ToString());
                        objLoginRespInfo.WMPROMessage = System.Configuration.ConfigurationManager.AppSettings["WMPROMessage"];
                    }
                    if(arrParams[8].Value.ToString()!="" && arrParams[8].Value.ToString()!=null)
                    {
                        objLoginRespInfo.StartDate = Convert.ToDateTime(arrParams[8].Value.ToString());
                    }
                    else
                    {
                        objLoginRespInfo.WMPRO = 0;
                    }
                    objLoginRespInfo.Valid = true;
                    objLoginRespInfo.Status = "S";
                    if (loginReqInfo.Advisorflag == "Corporate")
                    {
                        // For this single advisor ID the Android version is fixed in code, chosen
                        // by whether LogoType is empty; the iOS version still comes from
                        // spAppVersion. All other advisors take both versions from its first row,
                        // so it must return at least one row.
                        if (ifaID == 187)
                        {
                            if (loginReqInfo.LogoType == "" || loginReqInfo.LogoType == null)
                            {
                                objLoginRespInfo.AndroidVersionNo = "1.2.2";
                                objLoginRespInfo.IOSVersionNo = dt.Rows[0]["IOSVersion"].ToString();
                            }
                            else
                            {
                                objLoginRespInfo.AndroidVersionNo = "1.2.7";
                                objLoginRespInfo.IOSVersionNo = dt.Rows[0]["IOSVersion"].ToString();
                            }

                        }
                        else
                        {
                            objLoginRespInfo.AndroidVersionNo = dt.Rows[0]["AndroidVersion"].ToString();
                            objLoginRespInfo.IOSVersionNo = dt.Rows[0]["IOSVersion"].ToString();
                        }
                    }
                    else
                    {
                        objLoginRespInfo.AndroidVersionNo = dt.Rows[0]["AndroidVersion"].ToString();
                        objLoginRespInfo.IOSVersionNo = dt.Rows[0]["IOSVersion"].ToString();

                    }

                    // AddOnPerApp is "1" for corporate requests and "0" otherwise.
                    if (loginReqInfo.Advisorflag == "Corporate")
                    {
                        objLoginRespInfo.AddOnPerApp = "1";
                    }
                    else
                    {
                        objLoginRespInfo.AddOnPerApp = "0";
                    }
                }
                else
                {
                    objLoginRespInfo.GrouID = 0;
                    objLoginRespInfo.Status = "E";
                    objLoginRespInfo.ResponseError = "Invalid Customer Details";
                }

                ErrorLogging("Android Version :=>" + objLoginRespInfo.AndroidVersionNo + "IOS Version :=>" + objLoginRespInfo.IOSVersionNo);
                return objLoginRespInfo;


            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dataLib != null)
                {
                    dataLib.Close();
                    dataLib = null;
                }
            }
        }
        /// <summary>
        /// Looks up a group ID by login ID and login type through spWEValidateLoginUpdate, without
        /// a password. A DBNull group leaves GrouID 0 and Valid false; otherwise the response is
        /// valid with Status "S" and LastLoginDate set to the server's current time.
        /// </summary>
        private LoginRespInfo IsValidUserUpdate(LoginReqInfo loginReqInfo, string emailid)
        {
            CommonBL objCommon = null;
            DataLib dataLib = null;
            IDbDataParameter[] arrParams = null;
            string strCallSP = System.Configuration.ConfigurationManager.AppSettings["DBObjectOwner"] + ".spWEValidateLoginUpdate";
            DataTable dt = null;
            string dbName = "";
            LoginRespInfo objLoginRespInfo = null;
            try
            {

                objCommon = new CommonBL();
                dbName = GetDBName(loginReqInfo.IFADetails);
                objLoginRespInfo = new LoginRespInfo();
                if (string.IsNullOrEmpty(dbName))
                {
                    objLoginRespInfo.Status = "V";
                    objLoginRespInfo.ResponseError = "Invalid Advisor Details";
                }
                arrParams = new IDbDataParameter[3];

                // VarChar(30): login IDs longer than 30 characters are truncated when sent.
                arrParams[0] = new System.Data.SqlClient.SqlParameter("@loginID", SqlDbType.VarChar, 30);
                arrParams[0].Value = emailid;

                arrParams[1] = new System.Data.SqlClient.SqlParameter("@groupID", SqlDbType.BigInt);
                arrParams[1].Direction = ParameterDirection.Output;

                arrParams[2] = new System.Data.SqlClient.SqlParameter("@LoginType", SqlDbType.VarChar, 1);
                arrParams[2].Value = loginReqInfo.LoginType;

                dataLib = objCommon.GetDataConfigObject(loginReqInfo.IFADetails);
                dataLib.ExecuteNonQuery(CommandType.StoredProcedure, dbName + "." + strCallSP, arrParams);

                if (arrParams[1].Value == DBNull.Value)
                {
                    objLoginRespInfo.GrouID = 0;
                }
                else
                {
                    objLoginRespInfo.GrouID = Convert.ToInt32(arrParams[1].Value);
                    objLoginRespInfo.Valid = true;
                    objLoginRespInfo.Status = "S";
                    objLoginRespInfo.LastLoginDate =DateTime.Now;
                }
                return objLoginRespInfo;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dataLib != null)
                {
                    dataLib.Close();
                    dataLib = null;
                }
            }
        }

        private LoginRespInfo IsValidUser(LoginReqInfo loginReqInfo)
        {
            CommonBL objCommon = null;
            DataLib dataLib = null;
            IDbDataParameter[] arrParams = null;
            string strCallSP = System.Configuration.ConfigurationManager.AppSettings["DBObjectOwner"] + ".spWEValidateLogin";
            DataTable dt = null, dtSupportDetails = null;            
            string dbName = "";            
            LoginRespInfo objLoginRespInfo = null;            
            string[] custom = null;
            int ifaID;
            string RMName=string.Empty, AdvisorName= string.Empty;

            try
            {
                objCommon = new CommonBL();
                dbName = GetDBName(loginReqInfo.IFADetails);
                custom = loginReqInfo.IFADetails.Split('~');
                ifaID = Convert.ToInt32(custom[0]);
                objLoginRespInfo = new LoginRespInfo();
                if (string.IsNullOrEmpty(dbName))
                {
                    objLoginRespInfo.Status = "V";
                    objLoginRespInfo.ResponseError = "Invalid Advisor Details";
                }
                arrParams = new IDbDataParameter[6];

                arrParams[0] = new System.Data.SqlClient.SqlParameter("@loginID", SqlDbType.VarChar, 75);
                arrParams[0].Value = loginReqInfo.EmailID;

                arrParams[1] = new System.Data.SqlClient.SqlParameter("@password", SqlDbType.VarChar, 50);
                // The password goes to the procedure in the form EncryptPassword returns; if
                // encryption throws, "" is sent.
                arrParams[1].Value = EncryptPassword(loginReqInfo.Password);

                arrParams[2] = new System.Data.SqlClient.SqlParameter("@groupID", SqlDbType.BigInt);
                arrParams[2].Direction = ParameterDirection.Output;

                arrParams[3] = new System.Data.SqlClient.SqlParameter("@LoginType", SqlDbType.VarChar, 1);
                arrParams[3].Value = loginReqInfo.LoginType;

                arrParams[4] = new System.Data.SqlClient.SqlParameter("@ISAllow", SqlDbType.VarChar, 1);
                arrParams[4].Direction = ParameterDirection.Output;

                arrParams[5] = new System.Data.SqlClient.SqlParameter("@IsMobiAccess", SqlDbType.VarChar, 1);
                arrParams[5].Direction = ParameterDirection.Output;

                // Connection and database name both come from IFADetails, the same string split
                // above for the advisor ID.
                dataLib = objCommon.GetDataConfigObject(loginReqInfo.IFADetails);
                dataLib.ExecuteNonQuery(CommandType.StoredProcedure, dbName + "." + strCallSP, arrParams);

                if (arrParams[2].Value == DBNull.Value)
                {
                    objLoginRespInfo.GrouID = 0;
                }
                else
                {
                    objLoginRespInfo.GrouID = Convert.ToInt32(arrParams[2].Value);
                    objLoginRespInfo.IsAllow = Convert.ToString(arrParams[4].Value);
                    objLoginRespInfo.IsMobiAccess = Convert.ToString(arrParams[5].Value);
                    objLoginRespInfo.Valid = true;
                    objLoginRespInfo.Status = "S";
                }
                // DBNull.Value.ToString() is "", so both tests are false for a DBNull group and
                // true otherwise; support details are fetched only when a group ID came back.
                if (arrParams[2].Value != DBNull.Value || arrParams[2].Value.ToString()!="")
                {

                    dtSupportDetails = GetSupportDetailByGroupID(Convert.ToInt32(arrParams[2].Value), dbName, ifaID,loginReqInfo.IFADetails);                    
                }


                // No support table, or an empty one, leaves RMName, RMMobile and RMEmail unset
                // without failing the login.
                if (dtSupportDetails != null)
                {
                    if (dtSupportDetails.Rows.Count > 0)
                    {
                        AdvisorName = dtSupportDetails.Rows[0]["AdvisorName"].ToString();
                        RMName = dtSupportDetails.Rows[0]["RMName"].ToString();
                        objLoginRespInfo.RMMobile = dtSupportDetails.Rows[0]["MobileNo"].ToString();
                        objLoginRespInfo.RMEmail = dtSupportDetails.Rows[0]["EmailID"].ToString();

                       // AdvisorName wins whenever it is non-empty; RMName is used only when
                       // AdvisorName is empty. Advisor "P" with RM "Q" gives "P"; advisor "" with
                       // RM "Q" gives "Q"; both empty leaves RMName unset.
                       if (RMName == "")
                        {
                            if (AdvisorName != "")
                            {
                                objLoginRespInfo.RMName = AdvisorName;
                            }
                        }
                        else if (AdvisorName != "" && RMName != "")
                        {
                            objLoginRespInfo.RMName = AdvisorName;
                            
                        }
                        else
                        {
                            objLoginRespInfo.RMName = RMName ;
                        }
                    }
                }
                ErrorLogging("IsValidUser login response :" + objLoginRespInfo.ToString());
                return objLoginRespInfo;

            }
            catch(Exception ex)
            {
                ErrorLogging("Exception :" + ex.Message+ex.StackTrace );
                throw ex;
            }
            finally
            {
                if (dataLib != null)
                {
                    dataLib.Close();
                    dataLib = null;
                }
            }
        }

        /// <summary>
        /// Obtains the COMMON bridge from an MFWEBridgeFactory built over a DataLib chosen by
        /// IFADetails, and returns the table its GetSupportDetailByGroupID produces for the
        /// database name, group and advisor. The bare throw rethrows while keeping the original
        /// stack trace.
        /// </summary>
        public DataTable GetSupportDetailByGroupID(int groupID, string dbname, int ifaid, string IFADetails)
        {
            ICommonLibBridge refLibBridge = null;
            MFWEBridgeFactory bridgeFactory = null;
            DataTable dt = null;
            CommonBL common = null;
            DataLib dataLib = null;
            try
            {
                common = new CommonBL();
                dataLib = common.GetDataConfigObject(IFADetails);
                bridgeFactory = new MFWEBridgeFactory(dataLib);
                refLibBridge = (ICommonLibBridge)bridgeFactory.GetBridgeObject(BridgeFactoryClassList.COMMON);
                dt = refLibBridge.GetSupportDetailByGroupID(dbname, groupID, ifaid);
            }
            catch
            {
                throw;
            }
            finally
            {

            }
            return dt;

        }

        /// <summary>
        /// Splits IFADetails on '~' and passes fields 1 and 2 to Decrypt256 to obtain the database
        /// name. Any exception, such as null input, fewer than three fields or a decryption
        /// failure, yields "", which callers test with IsNullOrEmpty.
        /// </summary>
        private string GetDBName(string ifadetails)
        {
            string dbName = "";
            try
            {
                string[] custom = ifadetails.Split('~');
                Bralerio.Shared.Security security = new Bralerio.Shared.Security();
                ErrorLogging("GetDbname 1st String Value :" + custom[1]);
                ErrorLogging("GetDbname 2nd String Value :" + custom[2]);
                dbName = security.Decrypt256(custom[1], custom[2]);
            }
            catch
            {
                dbName = "";
            }
            return dbName;
        }
        /// <summary>
        /// Encrypts the password with Encrypt256 and a fixed key literal; any exception yields "".
        /// </summary>
        private string EncryptPassword(string password)
        {
            string pwd = "";
            try
            {
                Bralerio.Shared.Security security = new Bralerio.Shared.Security();
                pwd = security.Encrypt256("PASSWORD_KEY_PLACEHOLDER", password);
            }
            catch
            {
                pwd = "";
            }
            return pwd;
        }
       
        private DataTable GetIFAID(string mobilNo)
        {
            CommonBL objCommon = null;
            DataLib dataLib = null;
            IDbDataParameter[] arrParams = null;
            string strCallSP = "WMAdmin." + System.Configuration.ConfigurationManager.AppSettings["DBObjectOwner"]
                + ".spGetIFADetails";
            DataSet ds = null;
            try
            {
                objCommon = new CommonBL();

                arrParams = new IDbDataParameter[1];

                arrParams[0] = new System.Data.SqlClient.SqlParameter("@mobilNo", SqlDbType.VarChar, 20);
                arrParams[0].Value = mobilNo;

                dataLib = new DataLib(System.Configuration.ConfigurationManager.AppSettings["DBSourceKey"], System.Configuration.ConfigurationManager.AppSettings["ConfigFilePath"]);

                ds = dataLib.ExecuteDataset(CommandType.StoredProcedure, strCallSP, arrParams);

                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                SerializeObject1(ex.Message, "GetIFADetail", "");
                throw ex;
            }
            finally
            {
                if (dataLib != null)
                {
                    dataLib.Close();
                    dataLib = null;
                }
            }
        }

        /// <summary>
        /// Runs spgetLicenseDetails for the advisor ID and returns the whole dataset;
        /// AuthenticateUser reads table 1 for add-ons and table 2 for subscription expiry and grace
        /// days.
        /// </summary>
        private DataSet GetLicenseDetails(string ifaid)
        {
            CommonBL objCommon = null;
            DataLib dataLib = null;
            IDbDataParameter[] arrParams = null;
            string strCallSP = "WMAdmin." + System.Configuration.ConfigurationManager.AppSettings["DBObjectOwner"]
                + ".spgetLicenseDetails";
            DataSet ds = null;
            try
            {
                objCommon = new CommonBL();

                arrParams = new IDbDataParameter[1];

                
                arrParams[0] = new System.Data.SqlClient.SqlParameter("@Ifaid", SqlDbType.VarChar, 100);
                arrParams[0].Value = ifaid;
                // Written on every call before execution, so the log shows which advisor ID
                // preceded any failure.
                ErrorLogging("GetLicenseDetails Exception IFAID :=>" + ifaid);
                dataLib = new DataLib(System.Configuration.ConfigurationManager.AppSettings["DBSourceKey"], System.Configuration.ConfigurationManager.AppSettings["ConfigFilePath"]);

                ds = dataLib.ExecuteDataset(CommandType.StoredProcedure, strCallSP, arrParams);

                return ds;
            }
            catch (Exception ex)
            {
                ErrorLogging("GetLicenseDetails Exception :=>" + ex.Message + "Stacktrace :=>" + ex.StackTrace);
                throw ex;
            }
            finally
            {
                if (dataLib != null)
                {
                    dataLib.Close();
                    dataLib = null;
                }
            }
        }

        /// <summary>
        /// Fetches widget images for a theme, widget ID list and calculator ID list through
        /// spGetThemeImages and returns the first table, whose wid_id and wid_image columns feed
        /// AuthenticateUser's mapping loops. The call parameters and row count are logged.
        /// </summary>
        private DataTable GetIFAHomepage(string ThemeType, string ToolsCal, string WidID)
        {
            DataLib dataLib = null;
            IDbDataParameter[] arrParams = null;
            string strCallSP = "WMAdmin." + System.Configuration.ConfigurationManager.AppSettings["DBObjectOwner"]
                + ".spGetThemeImages";
            DataSet ds = null;
            string profileName = "";
            DataTable dt = null;
            try
            {
                ErrorLogging(" GetIFAHomepage Started  SP Name:=>" + strCallSP + "@theme_id :=>" + ThemeType + "@wid_id :=>" + WidID + "@Cal_id" + ToolsCal);
                arrParams = new IDbDataParameter[3];

                // Declared Int but given the ThemeType string; the value is converted when the
                // command executes, so a non-numeric theme type fails at that point.
                arrParams[0] = new System.Data.SqlClient.SqlParameter("@theme_id", SqlDbType.Int);
                arrParams[0].Value = ThemeType;

                arrParams[1] = new System.Data.SqlClient.SqlParameter("@wid_id", SqlDbType.VarChar, 500);
                arrParams[1].Value = WidID;

                arrParams[2] = new System.Data.SqlClient.SqlParameter("@Cal_id", SqlDbType.VarChar, 500);
                arrParams[2].Value = ToolsCal;

                dataLib = new DataLib(System.Configuration.ConfigurationManager.AppSettings["DBSourceKey"], System.Configuration.ConfigurationManager.AppSettings["ConfigFilePath"]);

                ds = dataLib.ExecuteDataset(CommandType.StoredProcedure, strCallSP, arrParams);
                dt = ds.Tables[0];
                ErrorLogging(" GetIFAHomepage IFAImgData Count:=>" + Convert.ToString(dt.Rows.Count));
                return dt;
            }
            catch (Exception ex)
            {
                ErrorLogging(" GetIFAHomepage Exception :=>" + ex.Message + "Stacktrace :" + ex.StackTrace);
                throw ex;
            }
            finally
            {
                if (dataLib != null)
                {
                    dataLib.Close();
                    dataLib = null;
                }
            }
        }

        public DemoRegistrationOutputInfo GetDemoRegistrationData(DemoRegistrationInputInfo inputInfo)
        {
            DataLib dataLib = null;
            IDbDataParameter[] arrParams = null;
            string strCallSP = System.Configuration.ConfigurationManager.AppSettings["DBObjectOwner"]
                + ".spMyWealthDemoRegiLogSave";
            string dbName = "WMADMIN";
            DemoRegistrationOutputInfo objDemoRegResp = null;
            try
            {
                arrParams = new IDbDataParameter[9];

                arrParams[0] = new System.Data.SqlClient.SqlParameter("@fullName", SqlDbType.VarChar, 200);
                arrParams[0].Value = inputInfo.FullName;

                arrParams[1] = new System.Data.SqlClient.SqlParameter("@emaiID", SqlDbType.VarChar, 70);
                arrParams[1].Value = inputInfo.EmailID;

                arrParams[2] = new System.Data.SqlClient.SqlParameter("@MobiNo", SqlDbType.VarChar, 25);
                arrParams[2].Value = inputInfo.MobileNo;

                arrParams[3] = new System.Data.SqlClient.SqlParameter("@PinCode", SqlDbType.VarChar, 10);
                arrParams[3].Value = inputInfo.PinCode;

                arrParams[4] = new System.Data.SqlClient.SqlParameter("@OTP", SqlDbType.VarChar, 10);
                arrParams[4].Value = inputInfo.OTP;

                arrParams[5] = new System.Data.SqlClient.SqlParameter("@ActiDate", SqlDbType.DateTime);
                arrParams[5].Value = inputInfo.ActivationDate;

                arrParams[6] = new System.Data.SqlClient.SqlParameter("@GCMID", SqlDbType.VarChar, 200);
                arrParams[6].Value = inputInfo.GSMId;

                arrParams[7] = new System.Data.SqlClient.SqlParameter("@ShowInteDate", SqlDbType.DateTime);
                arrParams[7].Value = inputInfo.ShowInterestedDate;

                arrParams[8] = new System.Data.SqlClient.SqlParameter("@ResponseMSG", SqlDbType.VarChar, 100);
                arrParams[8].Direction = ParameterDirection.Output;

                dataLib = new DataLib(System.Configuration.ConfigurationManager.AppSettings["DBSourceKey"], System.Configuration.ConfigurationManager.AppSettings["ConfigFilePath"]);

                dataLib.ExecuteNonQuery(CommandType.StoredProcedure, dbName + "." + strCallSP, arrParams);
                objDemoRegResp = new DemoRegistrationOutputInfo();

                // Convert.ToString maps a DBNull output to "".
                objDemoRegResp.ResponseMsg = Convert.ToString(arrParams[8].Value);
                objDemoRegResp.OTP = inputInfo.OTP;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dataLib != null)
                {
                    dataLib.Close();
                    dataLib = null;
                }
            }
            return objDemoRegResp;
        }

        /// <summary>
        /// Checks a mobile number and OTP pair through spMyWealthValidateOTP in the fixed WMADMIN
        /// database and returns the procedure's bit output as IsValidOTP.
        /// </summary>
        public DemoRegistrationOutputInfo IsValidMyWealthOTP(DemoRegistrationInputInfo inputInfo)
        {
            DataLib dataLib = null;
            IDbDataParameter[] arrParams = null;
            string strCallSP = System.Configuration.ConfigurationManager.AppSettings["DBObjectOwner"]
                + ".spMyWealthValidateOTP";
            string dbName = "WMADMIN";
            DemoRegistrationOutputInfo objDemoRegResp = null;
            try
            {
                arrParams = new IDbDataParameter[3];

                arrParams[0] = new System.Data.SqlClient.SqlParameter("@MobiNo", SqlDbType.VarChar, 25);
                arrParams[0].Value = inputInfo.MobileNo;

                arrParams[1] = new System.Data.SqlClient.SqlParameter("@OTP", SqlDbType.VarChar, 10);
                arrParams[1].Value = inputInfo.OTP;

                arrParams[2] = new System.Data.SqlClient.SqlParameter("@IsValidOTP", SqlDbType.Bit);
                arrParams[2].Direction = ParameterDirection.Output;

                dataLib = new DataLib(System.Configuration.ConfigurationManager.AppSettings["DBSourceKey"], System.Configuration.ConfigurationManager.AppSettings["ConfigFilePath"]);

                dataLib.ExecuteNonQuery(CommandType.StoredProcedure, dbName + "." + strCallSP, arrParams);
                objDemoRegResp = new DemoRegistrationOutputInfo();
                objDemoRegResp.IsValidOTP = Convert.ToBoolean(arrParams[2].Value);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dataLib != null)
                {
                    dataLib.Close();
                    dataLib = null;
                }
            }
            return objDemoRegResp;
        }

        /// <summary>
        /// Appends a timestamped message to a daily file Error\Error123DAL-MMddyy.log under the
        /// application base directory, creating the Error folder when needed. It has no catch, so
        /// an I/O failure propagates to the caller.
        /// </summary>
        public void ErrorLogging(string logMessage)
        {
            string m_exePath = "Error\\Error123DAL-" + DateTime.Now.ToString("MMddyy") + ".log";
            m_exePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, m_exePath);
            m_exePath = System.IO.Path.GetFullPath(m_exePath);

            string filepath = System.IO.Path.GetDirectoryName(m_exePath);
            // The DebugMode setting must exist: a missing key returns null and ToString throws
            // NullReferenceException before anything is written.
            string Message = System.Configuration.ConfigurationManager.AppSettings["DebugMode"].ToString();
                if (!Directory.Exists(filepath)) Directory.CreateDirectory(filepath);


                // FileMode.Append creates the file when absent and writes at its end;
                // FileShare.ReadWrite lets several writers and readers hold the file open at once.
                using (FileStream fsLock = new FileStream(m_exePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                {
                    using (StreamWriter w = new StreamWriter(fsLock))
                    {
                        w.WriteLine(DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + logMessage);
                        w.WriteLine("---------------------");
                        w.Flush();
                    }
                }
        }

       
    }
}
