/*
 * Starts the SQLite support and builds a fresh database, then creates records in dependency order.
 * The new application id feeds the partner, the seats and the role, and the partner and role ids
 * feed the user. The admin is passed as the acting user each time, and the run ends by reading
 * back the log of the user it changed.
 */
using System;
using System.IO;
using Melrinex.Logging.BC;
using Melrinex.Logging.Type;
using Melrinex.Logging.VEM;
using Melrinex.Security.BC;
using Melrinex.Security.VEM;
using SQLiteSupport;

namespace Melrinex.Example
{
    /// <summary>
    /// Creates a new database, then an application, a partner with seats, a role and a user through the Security BCs,
    /// logs the user in and records a change of the user in the log.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // Relative paths used later resolve against the program's folder, not against wherever
            // it was launched from.
            Directory.SetCurrentDirectory(baseDirectory);
            // This must run before the first entity context is created.
            SqliteHost.Start();
            // Deletes any earlier database file and runs every .sql script in the Database folder
            // in name order, so each run starts from the same data.
            SqliteHost.CreateDatabase("SecurityEntities", Path.Combine(baseDirectory, "Database"));

            // The system administrator that Security.sql creates.
            var admin = new LoggedInUserVem { UserId = 1, PartnerId = 1, AppId = 1, RoleId = 1, ELanguageId = 1 };
            long appId = new ApplicationBc().CreateApplication(new ApplicationVem { Name = "Store", Description = "Online store", MainPartnerId = 1, MaxHits = 100, EmailHits = 10 }, admin);
            Console.WriteLine("Application: {0}", appId);
            PartnerVem partner = new PartnerBc().CreateNewPartnerToZalvavexTech("Acme", false, appId, admin.UserId);
            Console.WriteLine("Partner: {0} {1}", partner.Id, partner.Name);
            new UsersApplicationBc().CreateOrUpdateUsersApplication(new UsersApplicationVem { NumberOfUsers = 5 }, appId, partner.Id, admin);
            // Reads the seat count back, and 5 shows that the call above stored it.
            Console.WriteLine("Seats: {0}", new UsersApplicationBc().GetUsersApplicationByAppAndPartner(appId, partner.Id, admin).NumberOfUsers);
            long roleId = new RoleBc().CreateRole(new RoleVem { Name = "Seller", CodeName = "SELLER", Description = "Sells", RoleLevel = 5 }, appId, partner.Id, admin);
            Console.WriteLine("Role: {0}", roleId);
            var user = new UserVem { UserName = "ana", Password = "Ana-2026", FirstName = "Ana", LastName = "Lopez", Email = "ana@example.com", CurrentPartnerId = partner.Id, CurrentRoleId = roleId };
            long userId = new UserBc().CreateNewUserWithPassword(user, admin);
            Console.WriteLine("User: {0} {1}", userId, user.UserName);

            UserVem loggedIn = new UserBc().AutenticateUser("ana", "Ana-2026");
            // A null result counts as a refused log-in.
            Console.WriteLine("Log in with the right password: {0}", loggedIn != null ? "accepted, user " + loggedIn.Id : "refused");
            Console.WriteLine("Log in with a wrong password: {0}", new UserBc().AutenticateUser("ana", "wrong") != null ? "accepted" : "refused");

            new UserBc().UpdateUserEmail(userId, "ana.lopez@example.com", admin);
            // Looks up the log by user id, the User entity type and the current month and year,
            // which is the period of the e-mail change just made.
            ObjectLogVem log = new ObjectLogBc().GetObjectLogByObjectId(userId, (long)EEntitiyType.User, DateTime.Now.Month, DateTime.Now.Year);
            foreach (var entry in log.CommentList.Values)
                Console.WriteLine("Change log of user {0}: {1} by user {2}", userId, entry["LogDescription"], entry["UserId"]);
        }
    }
}
