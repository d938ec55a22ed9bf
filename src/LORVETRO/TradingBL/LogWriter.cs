/*
 * Appends one line per call holding the time, page, function and message; the App_Data folder and
 * the module's file are created on first use, so each module name gets a file of its own.
 */
namespace LORVETRO.TradingBL
{
    #region Namespace Declaration Section
    using System;
    using System.IO;
    using System.Web;
    #endregion

    #region Class Declaration Section
    /// <summary>
    /// Writes the errors the pages catch to App_Data/{module}.log
    /// </summary>
    public static class LogWriter
    {
        public static void WriteLog(string strPage, string strFunction, string strMessage, string strModule)
        {
            string strDir = Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data");
            // CreateDirectory does nothing when App_Data already exists, so it is safe to call on
            // every write.
            Directory.CreateDirectory(strDir);
            File.AppendAllText(Path.Combine(strDir, strModule + ".log"),
                DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + " " + strPage + " " + strFunction + ": " + strMessage + Environment.NewLine);
        }
    }
    #endregion
}
