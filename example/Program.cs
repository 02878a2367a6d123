/*
 * Logs in twice through one AuthenticationDAL. The first call carries only the activation code,
 * and its IFADetails value identifies the advisor. That value is passed into the second call with
 * the client's e-mail and password. An empty IFADetails stops the run before the client call.
 */
using System;
using Bralerio.AppServices.Info.VMGold.WM;
using Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.WM;

namespace Bralerio.AppServices.Example
{
    // Activates the app with an advisor's mobile number, then logs a client in with e-mail and password.
    // Usage: dotnet run --project example -- MOBILENUMBER EMAIL PASSWORD
    class Program
    {
        static void Main(string[] args)
        {
            AuthenticationDAL authenticationDAL = new AuthenticationDAL();

            // Needs all three arguments: with fewer, args[0], args[1] or args[2] throws
            // IndexOutOfRangeException.
            LoginRespInfo advisor = authenticationDAL.AuthenticateUser(new LoginReqInfo { ActivationCode = args[0] });
            if (string.IsNullOrEmpty(advisor.IFADetails))
            {
                Console.WriteLine("No advisor has the mobile number " + args[0]);
                return;
            }
            Console.WriteLine("Advisor: " + advisor.IFAName + ", " + advisor.WebsiteLink + ", splash logo of " + advisor.SplashLogo.Length + " bytes, subscription until " + advisor.SubscriptionDetails.ToString("yyyy-MM-dd"));

            // The advisor's IFADetails ties this client login to the advisor found above.
            LoginRespInfo client = authenticationDAL.AuthenticateUser(new LoginReqInfo { IFADetails = advisor.IFADetails, EmailID = args[1], Password = args[2] });
            if (client.Valid)
            {
                Console.WriteLine("Client: group " + client.GrouID + ", RM " + client.RMName + " (" + client.RMMobile + ", " + client.RMEmail + ")");
            }
            else
            {
                Console.WriteLine("Client: login refused");
            }
        }
    }
}
