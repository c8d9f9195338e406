/*
 * Reads settings from the application's appSettings section through ConfigurationManager on every
 * call, with no caching. Numeric settings go through Convert.ToInt32, so a missing key gives 0 and
 * non-numeric text throws FormatException. Path and secret settings are returned as stored, or
 * null when absent. GetAppAuthorizationConfiguration combines five private id getters into one
 * UserLiteVm.
 */
using System;
using System.Configuration;
using Melrinex.Agent.Common.Security;

namespace Melrinex.Agent.Common
{
    public class AppConfiguration
    {
        public static int GetSleepingTime()
        {
            var appSettings = ConfigurationManager.AppSettings;
            // An absent SleepingTime gives 0.
            return Convert.ToInt32(appSettings["SleepingTime"]);
        }

        public static int GetAgentId()
        {
            var appSettings = ConfigurationManager.AppSettings;
            return Convert.ToInt32(appSettings["PoolServiceAgentId"]);
        }

        /// <summary>
        /// Any of the five reads can throw FormatException on bad text, in which case no object is
        /// returned.
        /// </summary>
        public static UserLiteVm GetAppAuthorizationConfiguration()
        {
            var userLiteVm = new UserLiteVm();
            userLiteVm.AppId = GetApplicationId();
            userLiteVm.PartnerId = GetPartnerId();
            userLiteVm.UserId = GetAppUserId();
            userLiteVm.RoleId = GetAppUserRoleId();
            userLiteVm.BranchId = GetBranchId();
            return userLiteVm;
        }

        public static string GetMessageProcessorPath()
        {
            var appSettings = ConfigurationManager.AppSettings;
            return appSettings["MessageProcessorPath"];
        }

        public static string GetEmailSenderPath()
        {
            var appSettings = ConfigurationManager.AppSettings;
            return appSettings["EmailSenderPath"];
        }

        /// <summary>
        /// Only the exact lowercase text "true" enables demo agents; "True", other text or a
        /// missing key give false.
        /// </summary>
        public static bool RunDemoAgents()
        {
            bool runDemoAgents = false;
            var appSettings = ConfigurationManager.AppSettings;

            if (appSettings["RunDemoAgents"] != null)
            {
                if (appSettings["RunDemoAgents"] == "true")
                    runDemoAgents = true;
            }

            return runDemoAgents;
        }

        public static string GetMessageProcessorPath_DemoInstance()
        {
            var appSettings = ConfigurationManager.AppSettings;
            return appSettings["MessageProcessorPath_DemoInstance"];
        }

        public static string GetEmailSenderPath_DemoInstance()
        {
            var appSettings = ConfigurationManager.AppSettings;
            return appSettings["EmailSenderPath_DemoInstance"];
        }

        public static string GetProductsNStockProcessorPath()
        {
            var appSettings = ConfigurationManager.AppSettings;
            return appSettings["ProductsNStockProcessorPath"];
        }

        public static string GetContractEdocCreatorPath()
        {
            var appSettings = ConfigurationManager.AppSettings;
            return appSettings["ContractEdocCreatorPath"];
        }

        /// <summary>
        /// The key read here is the method's own name, including its Get prefix.
        /// </summary>
        public static string GetContractEdocCreatorPath_DemoInstance()
        {
            var appSettings = ConfigurationManager.AppSettings;
            return appSettings["GetContractEdocCreatorPath_DemoInstance"];
        }

        /// <summary>
        /// The key and vector strings are returned exactly as stored. Nothing here decodes or
        /// checks them.
        /// </summary>
        public static string GetApplicationSecretKey()
        {
            var appSettings = ConfigurationManager.AppSettings;
            return appSettings["AppSecretKey"];
        }

        public static string GetApplicationSecretVector()
        {
            var appSettings = ConfigurationManager.AppSettings;
            return appSettings["AppSecretVector"];
        }

        /// Exclusive methods ///
        private static int GetApplicationId()
        {
            // The private getters below are used only by GetAppAuthorizationConfiguration, and
            // each turns a missing key into 0.
            var appSettings = ConfigurationManager.AppSettings;
            return Convert.ToInt32(appSettings["ApplicationID"]);
        }

        private static int GetAppUserId()
        {
            var appSettings = ConfigurationManager.AppSettings;
            return Convert.ToInt32(appSettings["AppUserID"]);
        }

        private static int GetPartnerId()
        {
            var appSettings = ConfigurationManager.AppSettings;
            return Convert.ToInt32(appSettings["PartnerID"]);
        }

        private static int GetAppUserRoleId()
        {
            var appSettings = ConfigurationManager.AppSettings;
            return Convert.ToInt32(appSettings["AppUserRoleID"]);
        }

        private static int GetBranchId()
        {
            var appSettings = ConfigurationManager.AppSettings;
            return Convert.ToInt32(appSettings["BranchID"]);
        }
    }
}
