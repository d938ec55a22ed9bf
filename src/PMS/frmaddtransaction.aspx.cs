/*
 * Lets the logged-in user look up equity scrips by exchange, token, symbol, series or company
 * name, and add up to five buy or sell transactions to portfolios. A search in btnSymbol_Click
 * fills dgSymbol and keeps the result in ViewState so paging can rebind it. Picking a result in
 * dgSymbol_ItemCommand copies its scrip, market segment and token into the first empty row of the
 * five-row gvTransactions grid that CreateTransactionTable builds. PopulateRow binds the portfolio
 * list that FillPortfolioDetails saved in ViewState. btnSubmit_Click saves all filled rows in one
 * TransactionScope, skips sells larger than the held quantity, and then rebuilds an empty grid.
 */
namespace LORVETRO.PMS
{
    #region Namespace Declaration Section
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Transactions;
using System.Web;
using System.Web.Configuration;
using System.Web.Mail;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.OleDb;
using System.Data.Common;
using LORVETRO.TradingBL;
using LORVETRO.IPOBL;
    #endregion

    #region Class Declaration Section
    /// <summary>
    /// This is the Form used to add Transactions to Portfolios
    /// </summary>
    public partial class frmAddTransaction : BasePage
    {
        /// <summary>
        /// Today's date as dd-MM-yyyy. Page_Load sets it on every request and also sends it to the
        /// client as the hidden field hdDate.
        /// </summary>
        protected string dDate = "";

        #region Constants
         //Grid Column Indexes
        private const int nDeleteIndex = 0;
        /// <summary>
        /// Cell positions in gvTransactions. btnSubmit_Click, PopulateRow and the row events read
        /// and write cells and controls by these indexes, so they must follow the column order in
        /// the markup.
        /// </summary>
        private const int nPortfolioIndex = 1;
        private const int nScripIndex = 2;
        private const int nScripQtyIndex = 3;
        private const int nScripPriceIndex = 4;
        private const int nScripDateIndex = 5;
        private const int nScripCategoryIndex = 6;
        private const int nScripBrokerIndex = 7;
        private const int nScripMktSegIndex = 8;
        private const int nScripTokenIndex = 9;
        private const int nScripHiddenIndex = 10;
        private const int nScripOtherBrokerIndex = 11;
        private const int nScripTransTypeIndex = 12;
        #endregion Constants
        #region Variables
        String strBroker = "";
        #endregion


        #region Web Controls / HTML Controls


        protected HtmlInputHidden hdnMarketSegmentId;


        protected HtmlInputHidden hdnTokenNo;
        protected HtmlInputHidden hdnScripSeries;
        protected FTWebControl.FTWebLiteral litExchange;
        protected FTWebControl.FTWebLiteral litInstrument;
        protected FTWebControl.FTWebLiteral litSymbol;

        protected FTWebControl.FTWebLiteral litSeries;
        protected FTWebControl.FTWebLiteral litScripCode;
        protected FTWebControl.FTWebLiteral litCompany;

        protected HtmlSelect ddlExch;
        protected HtmlSelect ddlInstru;
        protected HtmlInputText txtSymbol;
        protected HtmlInputText txtSeries;
        protected HtmlInputText txtTokenNo;
        protected HtmlInputText txtSecurityName;


        protected Button btnSymbol;
        protected Label lblError;
        protected DataGrid dgSymbol;
        protected HtmlTable tblGrd;
        protected HtmlTable tbl;
        protected Panel pnlSymbol;
        protected Label lblTranError;


        protected System.Web.UI.WebControls.GridView gvTransactions;
        protected Button btnSubmit;

        protected Button btnClear;

        protected HtmlTableCell tdTransSubmit;
        #endregion

        #region Private and Protected Members Section
        /// <summary>
        /// Set to 1 after a submit that found rows in the grid. It is not read anywhere in this
        /// class.
        /// </summary>
        protected int intPnl;
        /// <summary>
        /// Starts at 0 on each request and is set to 1 only by a Delete command.
        /// gvTransactions_RowDataBound uses it to choose between hiding and showing the bound data
        /// rows.
        /// </summary>
        int flag = 0;
        #endregion

        #region Events
        /*******************************************************************************************************
       *Function Name:         Page_Load
       *Create Date:           17-Nov-2010
       *Arguments:             sender and EventArgs e
       *Output arguments:      void
       *Function Returns:      void
       *Description:           Page load  and controls configuration
       ******************************************************************************************************/
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {

                // The date is read on every request, including postbacks, so hdDate holds the
                // server date of the latest response.
                dDate = DateTime.Now.ToString("dd-MM-yyyy");
                ClientScript.RegisterHiddenField("hdDate", dDate);

                this.Page.MaintainScrollPositionOnPostBack = true;

                dgSymbol.Visible = true;
                lblError.Visible = false;

                // The Submit cell starts hidden on every request. Only the handlers that fill,
                // page or delete rows show it again.
                tdTransSubmit.Visible = false;

                txtSymbol.Attributes.Add("onKeyPress", "javascript:return ValidateScrip();");
                txtSeries.Attributes.Add("onKeyPress", "javascript:AlphaNumeric();");
                txtTokenNo.Attributes.Add("onKeyPress", "javascript:IntegerOnly(event,this);");
                txtSecurityName.Attributes.Add("onKeyPress", "javascript:return ValidateScrip();");

              
                int i;
                // The grid and the portfolio list are built only on the first GET. After that, the
                // grid rows and the ViewState copy of the portfolios come back with each postback.
                if (!IsPostBack)
                {
                    gvTransactions.Visible = false;
                    
                   
                    // Binds five blank rows. gvTransactions_RowDataBound hides them because flag
                    // is still 0.
                    CreateTransactionTable();

                    // If this call throws, the exception is rethrown, then caught and logged by
                    // this handler's catch block, and the rest of the first-load setup is skipped.
                    FillPortfolioDetails();

                    ddlExch.Focus();

                    // Adds client-side key filters to the quantity and price boxes of each blank
                    // row. The token box gets the same handler again on each pass.
                    for (i = 0; i < gvTransactions.Rows.Count; i++)
                    {
                        TextBox txtTradeQty = (TextBox)gvTransactions.Rows[i].FindControl("txtTradeQty");
                        TextBox txtTradePrice = (TextBox)gvTransactions.Rows[i].FindControl("txtTradePrice");
                        txtTradeQty.Attributes.Add("onkeypress", "javascript:return Text_NumKeyPressIPO(event);");
                        txtTradePrice.Attributes.Add("onkeypress", "javascript:return NumDeciKeyPressIPO(event, '2');");
                        txtTokenNo.Attributes.Add("onkeypress", "javascript:return Text_NumKeyPressIPO(event);");
                    }
                }
                lblError.Text = "";
                lblTranError.Text = "";

             
            }
            catch (Exception Ex)
            {
                LogWriter.WriteLog("PMS/frmAddTransaction.aspx", "Page_Load", Ex.ToString(), "PMS");
            }
        }



        protected void btnSymbol_Click(object sender, EventArgs e)
        {
            try
            {
                tblGrd.Visible = true;

                gvTransactions.Visible = false;

                String strExch = ddlExch.Value.ToString();
                Int32 iMarketSegmentId = 0;

                String sInstrument = "EQUITIES";

                // A blank token is sent as 0. Non-numeric text makes Convert throw, and the catch
                // below logs it with no message shown to the user.
                int iTokenNo = txtTokenNo.Value.Trim() == "" ? 0 : Convert.ToInt32(txtTokenNo.Value);
                String strSymbol = txtSymbol.Value.ToUpper();
                String strSeries = txtSeries.Value.ToUpper();
                String strCompany = txtSecurityName.Value.ToUpper();


                // Exchange codes map to market segment ids: NSE becomes 1 and BSE becomes 8. Any
                // other value leaves the id at 0. dgSymbol_ItemDataBound turns 1 and 8 back into
                // names.
                if (strExch.Trim().ToUpper() == "NSE")
                {
                    iMarketSegmentId = 1;
                }
                if (strExch.Trim().ToUpper() == "BSE")
                {
                    iMarketSegmentId = 8;
                }
              
              

           
                    User loggedInUser = SessionManager.GetLoggedinUser;
                    DataSet dsMktData = new DataSet();
                    
                    // The lookup uses the market-data connection string. Saving transactions uses
                    // PMSConString.
                    Database PMShub = DatabaseFactory.CreateDatabase(loggedInUser.UserInfo.PMS_ODINConString, true);
                  
                    dsMktData = PMShub.ExecuteDataSet("stp_PMS_SymbolLookup", iMarketSegmentId, sInstrument.Trim(), iTokenNo, strSymbol.Trim(), strSeries.Trim(), strCompany.Trim());

                  
                    DataTable dtblSymbol = dsMktData.Tables[0];

                  
                 
                    // Paging is turned on only when there are more than ten rows. With 25 matches
                    // paging is on; with 7 the grid shows them all on one page.
                    if (dtblSymbol.Rows.Count > 10)
                    {
                        dgSymbol.AllowPaging = true;

                    }
                    else
                    {
                        dgSymbol.AllowPaging = false;

                    }
                    dgSymbol.CurrentPageIndex = 0;

                    if (dtblSymbol.Rows.Count > 0)
                    {
                        dgSymbol.DataSource = dtblSymbol;
                        dgSymbol.DataBind();
                        // This cached table is what dgSymbol_PageIndexChanged rebinds. Each new
                        // search replaces it.
                        this.ViewState.Add("dtblSymbol", dtblSymbol);

                    }
                    else
                    {
                        // An empty result clears any earlier grid contents and shows a message.
                        // The ViewState copy from the earlier search is left in place.
                        lblError.Visible = true;

                        lblError.Text = "No records found";
                        dgSymbol.DataSource = null;
                        dgSymbol.DataBind();
                    }
              

            }
            catch (Exception Ex)
            {
                LogWriter.WriteLog("PMS/frmAddTransaction.aspx", "btnSymbol_Click", Ex.ToString(), "PMS");
            }
        }
        
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
             
                User loggedInUser = SessionManager.GetLoggedinUser;
              
               
                // Transactions are written through PMSConString, the same database
                // FillPortfolioDetails reads portfolios from.
                Database PMShub = DatabaseFactory.CreateDatabase(loggedInUser.UserInfo.PMSConString, true);
                int intCount = 0;
                bool isSubmit = false;
                StringBuilder strbuilder = new StringBuilder();
               
                // All rows are saved together or, when one fails, none
                using (TransactionScope tsSubmit = new TransactionScope())
                {
                // Walks all five grid rows, including hidden ones. A deleted row is still walked,
                // but its scrip box was cleared, so the check below skips it.
                foreach (GridViewRow item in gvTransactions.Rows)
                {
                   

                    // Any row in the grid counts as a submit, even when every row is blank. That
                    // is enough for the grid and search boxes to be reset below.
                    isSubmit = true;
                   
                    
                    DropDownList ddlPortfolioName = (DropDownList)item.Cells[nPortfolioIndex].FindControl("ddlPortfolioName");
                    TextBox txtScrip = (TextBox)item.Cells[nScripIndex].FindControl("txtScrip");
                    TextBox txtTradeQty = (TextBox)item.Cells[nScripQtyIndex].FindControl("txtTradeQty");
                    TextBox txtTradePrice = (TextBox)item.Cells[nScripPriceIndex].FindControl("txtTradePrice");
               
                    DropDownList ddlCategory = (DropDownList)item.Cells[nScripCategoryIndex].FindControl("ddlCategory");
                    DropDownList ddlTransactionType = (DropDownList)item.Cells[nScripTransTypeIndex].FindControl("ddlTransactionType");
                    

                   
                   if (txtScrip.Text != "")
                   {
                       DateTimePicker dtDate = (DateTimePicker)item.Cells[nScripDateIndex].FindControl("dtDate");

                       // The market segment and token come from cell text that PopulateRow wrote
                       // when the scrip was picked. Empty text makes Convert throw, which rolls
                       // back the whole batch.
                       int intMktSegId = Convert.ToInt32(item.Cells[nScripMktSegIndex].Text);
                       int intToken = Convert.ToInt32(item.Cells[nScripTokenIndex].Text);


                       // The transaction type is read from the row's dropdown. The value 2 is
                       // treated as a sell and gets the quantity check below. Any other value is
                       // saved without a check.
                       short intTransType = Convert.ToInt16(ddlTransactionType.SelectedValue);
                       int intPortfolioId = Convert.ToInt32(ddlPortfolioName.SelectedValue);
                       int intBuySell = 1;
                       int intPrincipleAgency = 1;
                       int intTurnoverInd = 1;
                       // The picker text is expected as dd-MM-yyyy: index 2 gives the year, index
                       // 1 the month and index 0 the day. A badly formed or impossible date makes
                       // the DateTime constructor throw. The scope is then disposed without
                       // Complete, so no row is saved.
                       String[] strArrDate = dtDate.Text.Split('-');
                       String strDate = IPOCommonMethods.ConvertToNormalDate(dtDate.Text);
                       DateTime dttmDate = new DateTime(Convert.ToInt16(strArrDate[2]), Convert.ToInt16(strArrDate[1]), Convert.ToInt16(strArrDate[0]));
                       int intTotalQty = Convert.ToInt32(txtTradeQty.Text);
                       double dblPrice = Convert.ToDouble(txtTradePrice.Text);
                      
                       // This local flag hides the class field of the same name, so marking a
                       // rejected sell does not change how the grid rows are shown.
                       int flag = 0;
                       if (intTransType == 2)
                       {
                           object obj;
                           int nSellQty;

                           // Asks for the quantity this portfolio holds of the scrip. A null
                           // result converts to 0, so any positive sell of a scrip not held is
                           // rejected.
                           obj = PMShub.ExecuteScalar("stp_PMSGetBuyQuantity", intPortfolioId, intMktSegId, intToken);
                           nSellQty = Convert.ToInt32(obj);
                          
                           // Example: with 100 held, selling 150 sets flag to 1. The row is not
                           // saved and its scrip goes into the alert text. Selling 100 passes.
                           if (intTotalQty > nSellQty)
                           {
                               flag = 1;
                              
                           }

                       }
                       if (flag == 0)
                       {
                           // Each accepted row is written inside the ambient transaction opened by
                           // the using block. Nothing is committed until Complete runs.
                           PMShub.ExecuteNonQuery("stp_PMSAddUpdateTransaction", intPortfolioId, intBuySell, intPrincipleAgency, intMktSegId, strDate, intToken, intTransType, intTotalQty, dblPrice, intTurnoverInd,
                            loggedInUser.UserId, txtScrip.Text);
                           intCount++;
                       }
                       else
                       {
                           if (string.IsNullOrEmpty(strbuilder.ToString()))
                           {
                               // The doubled backslash leaves a literal \n in the text. Inside the
                               // JavaScript alert string that becomes a line break.
                               strbuilder.Append("Sell quantity greater than available Quantity for:\\n");
                            
                           }
                            // Encoding the scrip text keeps quotes or backslashes in it from
                            // ending the alert's string literal early.
                            strbuilder.Append(HttpUtility.JavaScriptStringEncode(txtScrip.Text) + "\\n");
                           
                           
                       }
                    
                      
                   }

                    
                }
                // Complete runs only after the loop ends without an exception. Rejected sells do
                // not stop it, so the accepted rows still commit.
                tsSubmit.Complete();
                }

               
                

               


                if (!string.IsNullOrEmpty(strbuilder.ToString()))
                {
                   
                  
                    // The alert is registered only when at least one sell was rejected. It lists
                    // each rejected scrip on its own line.
                    ClientScript.RegisterStartupScript(typeof(frmAddTransaction), "KEY", "alert('" + strbuilder + "');", true);
                  
                }

              
              

                if (isSubmit)
                {
                    if (intCount != 0)
                    {
                        String stCon = "";
                        // Chooses singular or plural: a count of 1 gives "1 Transaction", and 3
                        // gives "3 Transactions".
                        if (intCount < 2)
                        {
                            stCon = intCount.ToString() + " Transaction";

                        }
                        else
                        {
                            stCon = intCount.ToString() + " Transactions";

                        }

                        lblTranError.Text = stCon + " added successfully.";
                    }
                    else
                    {
                        // If every filled row was a rejected sell, or the grid had no filled rows,
                        // no success text is shown.
                        lblTranError.Text = "";
                    }
                    
                    // Rebinds five blank rows. With the flag field at 0, RowDataBound hides them
                    // and hides tblGrd too.
                    CreateTransactionTable();
                    gvTransactions.Visible = false;

                    dgSymbol.DataSource = null;
                    dgSymbol.DataBind();
                    pnlSymbol.Visible = true;
                    intPnl = 1;
                 

                    #region clear Search Options section
                    txtSymbol.Value = "";

                    txtSeries.Value = "";
                    txtTokenNo.Value = "";
                    txtSecurityName.Value = "";


                    #endregion
                }

             
            }

            catch (Exception Ex)
            {

                // None of the rows was saved: they stay, with Submit, to be corrected
                lblTranError.Text = "Transactions could not be added.";
                // A failure anywhere in the loop, or in committing, brings the user here. The rows
                // stay filled, and Submit is shown again so they can be corrected and resent.
                tdTransSubmit.Visible = true;
                LogWriter.WriteLog("PMS/frmAddTransaction.aspx", "btnSubmit_Click", Ex.ToString(), "PMS");
            }
        }
       
        /// <summary>
        /// Adjusts each search-result row as it binds: hides the token and market-segment columns
        /// and writes the exchange name into the first cell.
        /// </summary>
        protected void dgSymbol_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            try
            {

                // The market segment cell is not rendered, and the token cell is hidden only by
                // CSS. dgSymbol_ItemCommand still reads both from the item's cells when a result
                // is picked.
                e.Item.Cells[6].Visible = false;
                e.Item.Cells[4].Style.Add("display", "none");
               

                if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
                {
                    // A token that is not an integer throws here. The exception is logged and the
                    // exchange name for that item is not set.
                    if (e.Item.Cells[4].Text.Trim() != "")
                        int.Parse(e.Item.Cells[4].Text.Trim());

                    // Only EQUITIES rows get a name: segment 1 is shown as NSE and segment 8 as
                    // BSE. Other segments keep whatever the first cell was bound to.
                    if (e.Item.Cells[1].Text.Trim() == "EQUITIES" && Convert.ToInt32(e.Item.Cells[6].Text) == 1)
                    {
                        e.Item.Cells[0].Text = "NSE";
                    }
                    else if (e.Item.Cells[1].Text.Trim() == "EQUITIES" && Convert.ToInt32(e.Item.Cells[6].Text) == 8)
                    {
                        e.Item.Cells[0].Text = "BSE";
                    }
                }
            }
            catch (Exception Ex)
            {
                LogWriter.WriteLog("PMS/frmAddTransaction.aspx", "dgSymbol_ItemDataBound", Ex.ToString(), "PMS");
            }
        }

        protected void dgSymbol_PageIndexChanged(Object source, DataGridPageChangedEventArgs e)
        {
            try
            {
                // Rebinds from the table cached by btnSymbol_Click. If ViewState has no table, an
                // empty one is bound and the grid shows nothing.
                dgSymbol.CurrentPageIndex = e.NewPageIndex;
                DataTable dtblSymbol = new DataTable();
                if (this.ViewState["dtblSymbol"] != null)
                {
                    dtblSymbol = (DataTable)this.ViewState["dtblSymbol"];
                }

                if (dtblSymbol.Rows.Count > 10)
                {
                    dgSymbol.AllowPaging = true;

                }
                else
                {
                    dgSymbol.AllowPaging = false;

                }

                dgSymbol.DataSource = dtblSymbol;
                dgSymbol.DataBind();

                tdTransSubmit.Visible = true;


                int len = 0;

                // Counts the transaction rows still visible, so a page change neither hides rows
                // the user has filled nor shows Submit when there is nothing to send.
                for (int i = 0; i < gvTransactions.Rows.Count; i++)
                {
                    if (gvTransactions.Rows[i].Visible == true)
                    {
                        len = len + 1;
                    }

                }

                if (len == 0)
                {
                    gvTransactions.Visible = false;

                    tdTransSubmit.Visible = false;

                }

                else
                {
                    gvTransactions.Visible = true;
                }

            }
            catch (Exception Ex)
            {
                LogWriter.WriteLog("PMS/frmAddTransaction.aspx", "dgSymbol_PageIndexChanged", Ex.ToString(), "PMS");
            }
        }


        protected void gvTransactions_RowDeleting(object sender, DataGridCommandEventArgs e)
        {
            

        }

        protected void dgSymbol_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            try
            {

                // The command fires when a result's symbol link is clicked. The description shown
                // in the transaction row is the symbol, a space, and the series from the fourth
                // cell.
                if (e.CommandName == "cnSymbol")
                {
                    LinkButton lnkGrdSymbol = (LinkButton)e.Item.FindControl("lnkGrdSymbol");
                    String strScripDesc = lnkGrdSymbol.Text.Trim() + " " + e.Item.Cells[3].Text;
                    pnlSymbol.Visible = true;

                    gvTransactions.Visible = true;

                    // The hidden fields keep the picked scrip's segment, token and series, and
                    // PopulateRow copies the segment and token into the transaction row's cells.
                    hdnMarketSegmentId.Value = e.Item.Cells[6].Text;
                    hdnTokenNo.Value = e.Item.Cells[4].Text;
                    hdnScripSeries.Value = e.Item.Cells[3].Text;

                    PopulateRow(strScripDesc, hdnMarketSegmentId.Value, hdnTokenNo.Value);



                }
            }
            catch (Exception Ex)
            {
                LogWriter.WriteLog("PMS/frmAddTransaction.aspx", "dgSymbol_ItemCommand", Ex.ToString(), "PMS");
            }
        }

        protected void gvTransactions_RowCommand(Object source, GridViewCommandEventArgs e)
        {
           
            try
            {
                if (e.CommandName == "Delete")
                {
               
                    // The argument is the row index that gvTransactions_RowCreated put on the
                    // delete button.
                    int rowIndex = Convert.ToInt32(e.CommandArgument.ToString());

                    flag = 1;
                    gvTransactions.Visible = true;
                    // The row is only hidden, not removed. The grid keeps five rows, so the column
                    // and row indexes used elsewhere stay valid.
                    gvTransactions.Rows[rowIndex].Visible = false;


                    TextBox txtScrip;
                    TextBox txtTradeQty;
                    TextBox txtTradePrice;

               
                    txtScrip = (TextBox)gvTransactions.Rows[rowIndex].FindControl("txtScrip");
                    txtTradeQty = (TextBox)gvTransactions.Rows[rowIndex].FindControl("txtTradeQty");
                    txtTradePrice = (TextBox)gvTransactions.Rows[rowIndex].FindControl("txtTradePrice");

                    // Clearing the scrip lets PopulateRow fill this row again and makes
                    // btnSubmit_Click skip it.
                    txtScrip.Text = "";
                    txtTradeQty.Text = "";
                    txtTradePrice.Text = "";

                    tdTransSubmit.Visible = true;


                    int len = 0;

                    for (int i = 0; i < gvTransactions.Rows.Count; i++)
                    {
                        if (gvTransactions.Rows[i].Visible == true)
                        {
                            len = len + 1;
                        }

                    }

                    // When the last visible row is deleted, the grid and Submit are hidden so an
                    // empty batch cannot be sent.
                    if (len == 0)
                    {
                        gvTransactions.Visible = false;

                        tdTransSubmit.Visible = false;

                    }

                }
            }
            catch (Exception Ex)
            {
                LogWriter.WriteLog("PMS/frmAddTransaction.aspx", "dgSymbol_ItemCommand", Ex.ToString(), "PMS");
            }
        }

        /// <summary>
        /// Fills the first row whose scrip box is empty with the picked scrip, segment and token,
        /// binds the portfolio list into it, and then stops.
        /// </summary>
        protected void PopulateRow(string strScripDesc, string strMktId, string strToken)
        {
            try
            {
                lblError.Visible = true;

                lblError.Text = "";



                // i counts the rows checked before an empty one is found. If rows one and two are
                // filled, the loop breaks at the third row with i = 3. If all five are filled, the
                // loop ends with i = 6.
                int i = 1;

                foreach (GridViewRow item in gvTransactions.Rows)
                {

                   
                    TextBox txtScrip = (TextBox)item.Cells[nScripIndex].FindControl("txtScrip");


                    if (txtScrip.Text.Trim() == "")
                    {
                        
                        item.Visible = true;
                        // These cell texts are read back by btnSubmit_Click as the row's market
                        // segment and token.
                        item.Cells[nScripMktSegIndex].Text = strMktId;
                        item.Cells[nScripTokenIndex].Text = strToken;
                        txtScrip.Text = strScripDesc;

                        DropDownList ddlPortfolioName = (DropDownList)item.Cells[nPortfolioIndex].FindControl("ddlPortfolioName");

                        ddlPortfolioName.Focus();

                        // Binds the portfolios that FillPortfolioDetails stored on the first load.
                        // If none are stored, the dropdown stays as the markup left it.
                        if (this.ViewState["PortfolioDetails"] != null)
                        {
                            DataSet dsPortfolioDetails = (DataSet)this.ViewState["PortfolioDetails"];

                            ddlPortfolioName.DataSource = dsPortfolioDetails.Tables[0];
                            ddlPortfolioName.DataValueField = "nPortfolioID";

                            ddlPortfolioName.DataTextField = "sPortfolioName";

                            ddlPortfolioName.DataBind();
                            // The dropdown is disabled right after binding, so the row is saved
                            // against the portfolio that is selected after binding.
                            ddlPortfolioName.Enabled = false;
                        }


                        break;
                    }

                    i++;
                }
                // This is reached only when no row was empty, so the pick is dropped and the
                // five-row limit is reported.
                if (i > 5)
                {
                    lblTranError.Text = "Cannot add more than 5 transactions";
                }


                // Submit is shown even when the pick was dropped, so the rows already filled can
                // still be sent.
                tdTransSubmit.Visible = true;
            }
            catch (Exception ex)
            {
                LogWriter.WriteLog("PMS/frmAddTransaction.aspx", "PopulateRow", ex.ToString(), "PMS");
            }

        }
        /// <summary>
        /// The number of rows bound here is the batch limit that PopulateRow enforces. Each rebind
        /// replaces every row, which clears any data already entered.
        /// </summary>
        protected void CreateTransactionTable()
        {
            try
            {
                DataTable dtblTransation = new DataTable();

                dtblTransation.Columns.Add("Hidden", typeof(string));

                // Each placeholder row holds only the Hidden column. The grid's own controls carry
                // the real entry fields.
                for (int i = 0; i < 5; i++)
                {
                    DataRow dr = dtblTransation.NewRow();
                    dr["Hidden"] = "hidden";

                    dtblTransation.Rows.Add(dr);
                }
                gvTransactions.Width = Unit.Pixel(600);
                gvTransactions.DataSource = dtblTransation;
                gvTransactions.DataBind();

                // These columns are hidden after the bind on every rebuild.
                gvTransactions.Columns[nScripCategoryIndex].Visible = false;
                gvTransactions.Columns[nScripBrokerIndex].Visible = false;
                     
                gvTransactions.Columns[nScripOtherBrokerIndex].Visible = false;

                
             
            }
            catch (Exception Ex)
            {
                LogWriter.WriteLog("PMS/frmAddTransaction.aspx", "CreateTransactionTable", Ex.ToString(), "PMS");
            }
        }

        protected void gvTransactions_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            try
            {
                // The portfolio header cell is hidden only through CSS, so the cell is still
                // rendered.
                if ((e.Row.RowType == DataControlRowType.Header))
                {
                    e.Row.Cells[nPortfolioIndex].Style.Add("display", "none");
                    
                }
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    TextBox txtScrip = (TextBox)e.Row.Cells[nScripIndex].FindControl("txtScrip");
                    // The scrip box is read-only on the client, so a scrip can come only from a
                    // search pick.
                    txtScrip.Attributes.Add("ReadOnly", "true");
                    DropDownList ddlPortfolioName = (DropDownList)e.Row.Cells[nPortfolioIndex].FindControl("ddlPortfolioName");
                    this.Page.SetFocus(ddlPortfolioName);
                    // While flag is 0, each bound data row also hides the search-result table
                    // tblGrd.
                    if (flag == 0)
                    {
                        tblGrd.Visible = false;
                    }



                    e.Row.Cells[nPortfolioIndex].Style.Add("display", "none");
                    TextBox txtTradeQty = (TextBox)e.Row.Cells[nScripQtyIndex].FindControl("txtTradeQty");
                    txtTradeQty.Attributes.Add("onKeyPress", "javascript:IntegerOnly(event,this);");

                    TextBox txtTradePrice = (TextBox)e.Row.Cells[nScripPriceIndex].FindControl("txtTradePrice");
                    txtTradePrice.Attributes.Add("onKeyPress", "javascript:validatePrice(event,this);");

                    


                }

                // With flag at 0, each bound data row is hidden. With flag at 1, data rows are
                // shown, while the header and footer, whose RowIndex is -1, are hidden.
                if (flag == 0)
                {
                    if (e.Row.RowIndex >= 0)
                    {
                        e.Row.Visible = false;
                    }
                }


                else if (flag == 1)
                {
                    if (e.Row.RowIndex >= 0)
                    {
                        e.Row.Visible = true;
                    }
                    else
                    {
                        e.Row.Visible = false;
                    }
                }
            }
            catch (Exception Ex)
            {
                LogWriter.WriteLog("PMS/frmAddTransaction.aspx", "gvTransactions_RowDataBound", Ex.ToString(), "PMS");
            }
        }

        protected void btnClear_Click(object sender, EventArgs e)
        {
            // Redirecting to the same page starts a new GET, so IsPostBack is false and every
            // control and ViewState value is rebuilt. Passing false ends the request without
            // aborting the thread.
            Response.Redirect("frmAddTransaction.aspx",false);
        }
        #endregion Events

        #region Member functions

       
       
       
        /// <summary>
        /// This method is used to fill the Portfolio Details
        /// </summary>
        private void FillPortfolioDetails()
        {
            DataSet dsPortfolioDetails = new DataSet();
            try
            {
                User loggedinUser = SessionManager.GetLoggedinUser;
                Database PMShub = DatabaseFactory.CreateDatabase(loggedinUser.UserInfo.PMSConString, true);
                // Loads the current user's portfolios by their unique id. The DataSet is kept in
                // ViewState so later postbacks can bind it without another query.
                dsPortfolioDetails = PMShub.ExecuteDataSet("stp_PMSGetPortfolioDetails", loggedinUser.UserUniqueId);
                this.ViewState.Add("PortfolioDetails", dsPortfolioDetails);
            }
            catch (Exception ex)
            {
                // The exception goes back to the caller. Page_Load is the only caller here, and it
                // logs it.
                throw ex;
            }
        }

        protected void gvTransactions_RowCreated(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // RowCreated runs both when the grid binds and when it is rebuilt from ViewState
                // on postback, so the delete button always carries its row index for
                // gvTransactions_RowCommand.
                ImageButton lnkDel = (ImageButton)e.Row.Cells[nDeleteIndex].FindControl("lnkDel");
                lnkDel.CommandArgument = Convert.ToString(e.Row.RowIndex);
            }
        }

        /// <summary>
        /// A GridView raises RowDeleting for a Delete command and throws if that event has no
        /// handler, so this empty handler lets gvTransactions_RowCommand do the actual row hiding.
        /// </summary>
        protected void gvTransactions_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {

        }

        #endregion

    }

    #endregion
}
