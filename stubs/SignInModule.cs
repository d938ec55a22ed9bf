// Stand-in for the trading site's sign-in: no login screen; each new session gets the user that web.config names
// (appSettings UserId and UserUniqueId, connection strings PMSConString and PMS_ODINConString).
namespace Stubs
{
    using System;
    using System.Web;
    using System.Web.Configuration;
    using LORVETRO.TradingBL;

    public class SignInModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.PostAcquireRequestState += (sender, e) =>
            {
                if (HttpContext.Current.Session != null && SessionManager.GetLoggedinUser == null)
                {
                    SessionManager.GetLoggedinUser = new User
                    {
                        UserId = WebConfigurationManager.AppSettings["UserId"],
                        UserUniqueId = Convert.ToInt32(WebConfigurationManager.AppSettings["UserUniqueId"]),
                        UserInfo = new UserInfo
                        {
                            PMSConString = WebConfigurationManager.ConnectionStrings["PMSConString"].ConnectionString,
                            PMS_ODINConString = WebConfigurationManager.ConnectionStrings["PMS_ODINConString"].ConnectionString
                        }
                    };
                }
            };
        }

        public void Dispose()
        {
        }
    }
}
