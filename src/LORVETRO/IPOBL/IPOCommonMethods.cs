namespace LORVETRO.IPOBL
{
    #region Namespace Declaration Section
    using System;
    using System.Globalization;
    #endregion

    #region Class Declaration Section
    /// <summary>
    /// Methods shared by the IPO and PMS pages
    /// </summary>
    public static class IPOCommonMethods
    {
        /// <summary>
        /// Converts a date given as dd-MM-yyyy to MM/dd/yyyy
        /// </summary>
        public static string ConvertToNormalDate(string strDate)
        {
            // Invariant culture keeps "/" literal. Day 07, month 04 gives 04/07/yyyy; input in any
            // other form throws FormatException.
            return DateTime.ParseExact(strDate, "dd-MM-yyyy", CultureInfo.InvariantCulture).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
        }
    }
    #endregion
}
