namespace LORVETRO
{
    #region Namespace Declaration Section
    using System;
    using System.Web.UI.WebControls;
    #endregion

    #region Class Declaration Section
    /// <summary>
    /// A date box: its Text is a date as dd-MM-yyyy, starting at today's date
    /// </summary>
    public class DateTimePicker : TextBox
    {
        public DateTimePicker()
        {
            // Uses server local time, in the dd-MM-yyyy form that ConvertToNormalDate parses.
            Text = DateTime.Now.ToString("dd-MM-yyyy");
        }
    }
    #endregion
}
