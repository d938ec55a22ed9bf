/*
 * Holds the signed-in User in the current request's session under one fixed key, so it needs a
 * request that has session state.
 */
namespace LORVETRO.TradingBL
{
    #region Namespace Declaration Section
    using System.Web;
    #endregion

    #region Class Declaration Section
    /// <summary>
    /// Keeps the signed-in user in the session
    /// </summary>
    public static class SessionManager
    {
        private const string strLoggedinUserKey = "LoggedinUser";

        public static User GetLoggedinUser
        {
            // Gives null until a user is stored.
            get { return (User)HttpContext.Current.Session[strLoggedinUserKey]; }
            set { HttpContext.Current.Session[strLoggedinUserKey] = value; }
        }
    }
    #endregion
}
