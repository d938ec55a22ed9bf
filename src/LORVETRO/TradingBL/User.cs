namespace LORVETRO.TradingBL
{
    #region Class Declaration Section
    /// <summary>
    /// The signed-in user of the trading site
    /// </summary>
    public class User
    {
        public string UserId { get; set; }
        public int UserUniqueId { get; set; }
        public UserInfo UserInfo { get; set; }
    }

    /// <summary>
    /// The user's settings: the connection strings of the PMS and ODIN databases
    /// </summary>
    public class UserInfo
    {
        /// <summary>
        /// Per-user connection strings, kept in the session together with the User.
        /// </summary>
        public string PMSConString { get; set; }
        public string PMS_ODINConString { get; set; }
    }
    #endregion
}
