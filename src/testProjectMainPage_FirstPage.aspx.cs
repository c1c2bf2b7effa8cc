/*
 * Runs a dashboard page that lists the signed-in user's reminders and messages in two DevExpress
 * grids and changes them through client callbacks. On the first request Page_Load fills the
 * drop-downs and wires the date pickers; on every request it registers the CallServer script and
 * rebinds both grids. The reminder grid is filled by FillGrid or GridReminder_CustomCallback,
 * using a mode string kept in Session["mode"]. The message grid is filled by FillGridM, which
 * GridMessage_CustomCallback calls. RaiseCallbackEvent reads a '~'-separated command, reads or
 * writes tbl_trans_reminder or tbl_master_message, and leaves a '~'-separated reply in the data
 * field, which GetCallbackResult returns. SQL text is built by concatenation, and client-supplied
 * parts pass through SqlText or SqlIdList first.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DevExpress.Web.ASPxClasses;
using DevExpress.Web.ASPxGridView;
using DevExpress.Web.ASPxEditors;

public partial class management_testProjectMainPage_FirstPage : System.Web.UI.Page, System.Web.UI.ICallbackEventHandler
{
    /// <summary>
    /// Holds the result of the last reminder query made by a callback or custom callback; every use
    /// overwrites it, so no value carries over between handlers.
    /// </summary>
    DataTable DT = new DataTable();
    /// <summary>
    /// One engine per page instance, built from the DBConnectionDefault app setting; FillGrid and
    /// FillGridM build their own local engines from the same setting instead of using this one.
    /// </summary>
    DBEngine oDBEngine = new DBEngine(ConfigurationSettings.AppSettings["DBConnectionDefault"]);
    /// <summary>
    /// Reply text for the current client callback: RaiseCallbackEvent sets it and GetCallbackResult
    /// returns it. A new page instance serves each request, so a command that matches no branch
    /// leaves it null.
    /// </summary>
    string data;
  
    protected void Page_Load(object sender, EventArgs e)
    {
           
        // The setup in this block runs only on the first GET. Drop-down items and client
        // attributes are kept in view state across postbacks, so they are not rebuilt later.
        if (!IsPostBack)
        {
            // Today is the default reminder view, and the later FillGrid(Session["mode"]) call
            // depends on this key already being set.
            Session["mode"] = "Today";
            FillGrid("Today");
            String userId = HttpContext.Current.Session["userid"].ToString();
            // Stores the engine's user-list result in a hidden field so client script can read it;
            // the empty second argument is passed through as it stands.
            hdUserList.Value = oDBEngine.getChildUserNotColleague(userId,"");


            // Selects users in the branch hierarchy held in the session whose leave date is 'true'
            // or null, shown as "user_name[shortName]". The final argument matches the number of
            // selected columns (two), as it does at the other GetFieldValue calls below.
            string[,] userlist = oDBEngine.GetFieldValue(" tbl_master_user", " user_id,(user_name + '['+(select cnt_shortName from tbl_master_contact where cnt_internalId=tbl_master_user.user_contactId)+']') as user_name", " user_branchId in(" + HttpContext.Current.Session["userbranchHierarchy"] + ") and (user_leavedate='true' OR user_leavedate is null)", 2);
            oDBEngine.AddDataToDropDownList(userlist, cmbCreatedFor);

            // The guard registers the key "Today" only once, so the client's btnToday_click runs a
            // single time after the first render.
            if (!ClientScript.IsStartupScriptRegistered("Today"))
            {
                ClientScript.RegisterStartupScript(typeof(Page), "Today", "<script>btnToday_click();</script>");
            }

            oDBEngine.GetDate();
            // The calendar scripts use the rendered client IDs with the ctl00_ContentPlaceHolder3_
            // prefix written out. These controls must stay inside that content placeholder, or the
            // scripts lose their targets.
            txtStart.Attributes.Add("onfocus", "displayCalendar(ctl00_ContentPlaceHolder3_txtStart ,'dd/mm/yyyy hh:ii',this,true,null,'-200','100')");
            imgStart.Attributes.Add("onclick", "displayCalendar(ctl00_ContentPlaceHolder3_txtStart ,'dd/mm/yyyy hh:ii',ctl00_ContentPlaceHolder3_txtStart,true,null,'-200','100')");
            txtEnd.Attributes.Add("onfocus", "displayCalendar(ctl00_ContentPlaceHolder3_txtEnd ,'dd/mm/yyyy hh:ii',this,true,null,'-200','100')");
            imgEnd.Attributes.Add("onclick", "displayCalendar(ctl00_ContentPlaceHolder3_txtEnd ,'dd/mm/yyyy hh:ii',ctl00_ContentPlaceHolder3_txtEnd,true,null,'-200','100')");

            // The pickers for the edit form use '200' as their last argument, where the filter
            // pickers above use '100'; the pattern string includes hours and minutes, as Save
            // expects.
            txtStartDate.Attributes.Add("onfocus", "displayCalendar(ctl00_ContentPlaceHolder3_txtStartDate ,'dd/mm/yyyy hh:ii',this,true,null,'-200','200')");
            ImgStartDate.Attributes.Add("onclick", "displayCalendar(ctl00_ContentPlaceHolder3_txtStartDate ,'dd/mm/yyyy hh:ii',ctl00_ContentPlaceHolder3_txtStartDate,true,null,'-200','200')");
            txtEndDate.Attributes.Add("onfocus", "displayCalendar(ctl00_ContentPlaceHolder3_txtEndDate ,'dd/mm/yyyy hh:ii',this,true,null,'-200','200')");
            imgEndDate.Attributes.Add("onclick", "displayCalendar(ctl00_ContentPlaceHolder3_txtEndDate ,'dd/mm/yyyy hh:ii',ctl00_ContentPlaceHolder3_txtEndDate,true,null,'-200','200')");


            // Loads templates of type 1 that are either open to everyone (access level 1) or
            // created by the current user, ordered by short message descending. The session user
            // id is joined into the SQL as is.
            string[,] TemName = oDBEngine.GetFieldValue(" tbl_master_template "," tem_id,tem_shortmsg ", " (tem_type=1) and ((tem_accesslevel=1) or (createuser=" + HttpContext.Current.Session["userid"] + ")) ",2," tem_shortmsg DESC ");
            oDBEngine.AddDataToDropDownList(TemName, cmbTemplate,true);
            // On change, opens a preview window for the selected template, passing its tem_id from
            // the option value in the query string.
            cmbTemplate.Attributes.Add("onchange", "frmOpenNewWindow1('frmshowtemplate_welcome.aspx?tem_id='+ window.document.aspnetForm.ctl00_ContentPlaceHolder3_cmbTemplate.options[window.document.aspnetForm.ctl00_ContentPlaceHolder3_cmbTemplate.selectedIndex].value,'250','1000')");
        }
        
        // Registered on every request so that the client function CallServer(arg, context) always
        // exists. It posts arg to RaiseCallbackEvent and passes the reply to the client's
        // ReceiveServerData.
        String cbReference = Page.ClientScript.GetCallbackEventReference(this, "arg", "ReceiveServerData", "context");
        String callbackScript = "function CallServer(arg, context){ " + cbReference + ";}";
        Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "CallServer", callbackScript, true);

         // Rebinds the reminder grid with whatever mode the last request stored, so a postback
         // keeps the view the user chose. The message grid always goes back to the inbox.
         FillGrid(Session["mode"].ToString());
         FillGridM("inBox");
         // Calls the client height() function after each full page load, once the grids have
         // rendered.
         Page.ClientScript.RegisterStartupScript(this.GetType(), "heightL", "<script language='javascript'>height();</script>");

    }

    /// <summary>
    /// Binds GridReminder for one of four modes: Today, Pending, Attended or Filter. Each branch
    /// stores its mode in Session["mode"]; any other string binds nothing and leaves the session
    /// value as it was. Every branch selects the same columns and keeps only rows where the current
    /// user is the creator or the target, newest start date first.
    /// </summary>
    private void FillGrid(string TypeReminder)
    {
        DBEngine oDBEngine = new DBEngine(ConfigurationSettings.AppSettings["DBConnectionDefault"]);
         System.Data.DataTable dt = new System.Data.DataTable();
        
        if (TypeReminder == "Today")
        {
            Session["mode"] = TypeReminder;
            // CreaterId carries rem_createUser only when rem_sourceid is 0, and 0 otherwise.
            // CreateBy shows 'System' when rem_createUser is 0. The Today filter compares the
            // start date and the current date as style-103 dd/mm/yyyy strings, so the time of day
            // is ignored.
            dt = oDBEngine.GetDataTable(" tbl_trans_reminder ", " rem_id AS Rid, CASE rem_sourceid WHEN 0 THEN rem_createUser ELSE 0 END AS CreaterId," +
                                        " CASE rem_createUser WHEN 0 THEN 'System' ELSE (SELECT tbl_master_user.user_name " +
                                        " FROM tbl_master_user WHERE user_id = rem_createUser)  END AS CreateBy, rem_createDate AS CreateDate," +
                                        " rem_targetUser AS TargetId,(SELECT tbl_master_user.user_name FROM tbl_master_user" +
                                        " WHERE user_id = rem_targetUser) AS Target, rem_startDate AS StartDate, rem_endDate AS EndDate, " +
                                        " rem_reminderContent AS Content, rem_displayTricker AS Tickier, CASE " +
                                        " rem_actiontaken WHEN 0 THEN 'NotAttended' ELSE 'Attended' END AS Status ", " convert(varchar(10),rem_startDate,103) = convert(varchar(10),getdate(),103) and ((rem_createUser =" + HttpContext.Current.Session["userid"] + ") OR (rem_targetUser =" + HttpContext.Current.Session["userid"] + ")) order by rem_startDate desc ");

            GridReminder.DataSource = dt.DefaultView;
            GridReminder.DataBind();
        }
        if (TypeReminder == "Pending")
        {
            Session["mode"] = TypeReminder;
            // Pending means rem_actionTaken is 0, on any date.
            dt = oDBEngine.GetDataTable(" tbl_trans_reminder ", " rem_id AS Rid, CASE rem_sourceid WHEN 0 THEN rem_createUser ELSE 0 END AS CreaterId," +
                                "CASE rem_createUser WHEN 0 THEN 'System' ELSE (SELECT     tbl_master_user.user_name " +
                                " FROM tbl_master_user WHERE user_id = rem_createUser) END AS CreateBy, rem_createDate AS CreateDate, " +
                                " rem_targetUser AS TargetId,(SELECT tbl_master_user.user_name" +
                                " FROM tbl_master_user WHERE user_id = rem_targetUser) AS Target, rem_startDate AS StartDate, rem_endDate AS EndDate, " +
                                " rem_reminderContent AS Content, rem_displayTricker AS Tickier, CASE " +
                                " rem_actiontaken WHEN 0 THEN 'NotAttended' ELSE 'Attended' END AS Status ", " rem_actionTaken=0 and ((rem_createUser =" + HttpContext.Current.Session["userid"] + ") OR (rem_targetUser =" + HttpContext.Current.Session["userid"] + ")) order by rem_startDate desc ");
            GridReminder.DataSource = dt.DefaultView;
            GridReminder.DataBind();

        }
        if (TypeReminder == "Attended")
        {
            Session["mode"] = TypeReminder;
            // Attended means rem_actionTaken is above 0, and only the first 10 rows by start date
            // descending are returned.
            dt = oDBEngine.GetDataTable(" tbl_trans_reminder ", " top 10 rem_id AS Rid, CASE rem_sourceid WHEN 0 THEN rem_createUser ELSE 0 END AS CreaterId," +
                                "CASE rem_createUser WHEN 0 THEN 'System' ELSE (SELECT     tbl_master_user.user_name " +
                                " FROM tbl_master_user WHERE user_id = rem_createUser) END AS CreateBy, rem_createDate AS CreateDate, " +
                                " rem_targetUser AS TargetId,(SELECT tbl_master_user.user_name" +
                                " FROM tbl_master_user WHERE user_id = rem_targetUser) AS Target, rem_startDate AS StartDate, rem_endDate AS EndDate, " +
                                " rem_reminderContent AS Content, rem_displayTricker AS Tickier, CASE " +
                                " rem_actiontaken WHEN 0 THEN 'NotAttended' ELSE 'Attended' END AS Status ", " rem_actionTaken>0 and ((rem_createUser =" + HttpContext.Current.Session["userid"] + ") OR (rem_targetUser =" + HttpContext.Current.Session["userid"] + ")) order by rem_startDate desc ");
            GridReminder.DataSource = dt.DefaultView;
            GridReminder.DataBind();
        }

        if (TypeReminder == "Filter")
        {
            // The filter text boxes are converted to the mm/dd/yyyy form named here before being
            // quoted into the BETWEEN range. The range is inclusive at both ends and applies only
            // to attended reminders (rem_actionTaken>0).
            Converter objConverter = new Converter();
            string start = objConverter.DateConverter(txtStart.Text, "mm/dd/yyyy");
            string end = objConverter.DateConverter(txtEnd.Text, "mm/dd/yyyy");
            Session["mode"] = TypeReminder;

            dt = oDBEngine.GetDataTable(" tbl_trans_reminder ", " rem_id AS Rid, CASE rem_sourceid WHEN 0 THEN rem_createUser ELSE 0 END AS CreaterId," +
                                "CASE rem_createUser WHEN 0 THEN 'System' ELSE (SELECT     tbl_master_user.user_name " +
                                " FROM tbl_master_user WHERE user_id = rem_createUser) END AS CreateBy, rem_createDate AS CreateDate, " +
                                " rem_targetUser AS TargetId,(SELECT tbl_master_user.user_name" +
                                " FROM tbl_master_user WHERE user_id = rem_targetUser) AS Target, rem_startDate AS StartDate, rem_endDate AS EndDate, " +
                                " rem_reminderContent AS Content, rem_displayTricker AS Tickier, CASE " +
                                " rem_actiontaken WHEN 0 THEN 'NotAttended' ELSE 'Attended' END AS Status ", " rem_actionTaken>0 and ((rem_createUser =" + HttpContext.Current.Session["userid"] + ") OR (rem_targetUser =" + HttpContext.Current.Session["userid"] + ")) and rem_startDate between '" + SqlText(start) +"' and '"+ SqlText(end) + "' order by rem_startDate desc ");
            GridReminder.DataSource = dt.DefaultView;
            GridReminder.DataBind();
        }
    }

    #region ICallbackEventHandler Members

    void System.Web.UI.ICallbackEventHandler.RaiseCallbackEvent(string eventArgument)
    {

        // The argument is split on '~'; element 0 is the command name and the later elements are
        // its operands. For example, "Delete~15" gives ["Delete","15"]. Commands that read element
        // 1 or beyond need those elements to be present.
        string[] strSplitComm = eventArgument.Split('~');


        if (strSplitComm[0] == "Edit")
        {
            // The reminder id is stored in Session["KeyVal"] before the lookup, whether or not the
            // user may edit the reminder.
            Session["KeyVal"] = strSplitComm[1];

            DT = oDBEngine.GetDataTable(" tbl_trans_reminder ", " rem_id,rem_createUser,rem_targetUser,rem_displayTricker,rem_startDate,rem_endDate,rem_reminderContent,rem_actionTaken  ", " rem_id=" + SqlIdList(strSplitComm[1]));

            if (DT.Rows.Count > 0)
            {
                // Editing is allowed only to the reminder's creator, and only while
                // rem_actionTaken is "0". Everyone else gets "Edit~nauth". If no row matches, data
                // is not set.
                if (DT.Rows[0]["rem_createUser"].ToString() == HttpContext.Current.Session["userid"].ToString())
                {
                    if (DT.Rows[0]["rem_actionTaken"].ToString() == "0")
                    {

                        cmbCreatedFor.SelectedValue = DT.Rows[0]["rem_targetUser"].ToString();
                        cmbTicker.SelectedValue = DT.Rows[0]["rem_displayTricker"].ToString();
                        Converter objConverter = new Converter();
                        // The stored dates are formatted as dd/mm/yyyy hh:mm to match the edit
                        // pickers. A callback does not re-render the page, so these control values
                        // reach the browser only through the data string built below.
                        txtStartDate.Text = objConverter.DateConverter_d_m_y(DT.Rows[0]["rem_startDate"].ToString(), "dd/mm/yyyy hh:mm");
                        txtEndDate.Text = objConverter.DateConverter_d_m_y(DT.Rows[0]["rem_endDate"].ToString(), "dd/mm/yyyy hh:mm");
                        txtcontent.Text = DT.Rows[0]["rem_reminderContent"].ToString();

                        // Reply layout: Edit~target~ticker~start~end~content~id. The client's Save
                        // reply sends the id back as element 6.
                        data = "Edit" + '~' + DT.Rows[0]["rem_targetUser"].ToString() + "~" + DT.Rows[0]["rem_displayTricker"].ToString() + "~" + txtStartDate.Text + "~" + txtEndDate.Text + "~" + txtcontent.Text + "~" + strSplitComm[1];
                    }
                    else {
                         data = "Edit~nauth";

                    }
                }
                else
                {
                      data = "Edit~nauth";

                }
            }
        }
        if (strSplitComm[0] == "Delete")
        {
            Session["KeyVal"] = strSplitComm[1];

            // The row is read first so the creator and state checks below can run before anything
            // is deleted.
            DT = oDBEngine.GetDataTable(" tbl_trans_reminder ", " * ", " rem_id=" + SqlIdList(strSplitComm[1]));

            if (DT.Rows.Count > 0)
            {
                if (DT.Rows[0]["rem_createUser"].ToString() == HttpContext.Current.Session["userid"].ToString())
                {
                    if (DT.Rows[0]["rem_actionTaken"].ToString() == "0")
                    {

                        // Deletion is allowed only to the creator of a reminder that has not been
                        // attended. The reply carries the current mode so the client can refresh
                        // the grid in the same view.
                        oDBEngine.DeleteValue(" tbl_trans_reminder ", " rem_id=" + SqlIdList(strSplitComm[1]));
                        data = "Delete~Y~" + Session["mode"];
                    }
                    else
                    {
                        data = "Delete~nauth";

                    }
                }
                else
                {
                    data = "Delete~nauth";

                }
            }
            
        }
        if (strSplitComm[0] == "Attend")
        {
            // Marks the reminder attended only if the current user is its creator or target. A
            // positive count from SetFieldValue is taken as success; otherwise the reply is
            // "Attend~N".
            int i = oDBEngine.SetFieldValue(" tbl_trans_reminder ", " rem_actionTaken=1 ", " rem_id= " + SqlIdList(strSplitComm[1]) + " and ((rem_createUser =" + HttpContext.Current.Session["userid"] + ") OR (rem_targetUser =" + HttpContext.Current.Session["userid"] + "))");
            if (i > 0)
            {

                data = "Attend~Y~" + Session["mode"];
            }
            else
                data = "Attend~N";
        }
        // Operands: 1 target user, 2 ticker, 3 start, 4 end, 5 content, 6 reminder id, or empty
        // for a new reminder. The dd/mm dates from the pickers are converted to the mm/dd/yyyy
        // hh:mm form for SQL.
        if (strSplitComm[0] == "Save")
        {
            Converter objConverter = new Converter();
            string start = objConverter.DateConverter(strSplitComm[3], "mm/dd/yyyy hh:mm");
            string End = objConverter.DateConverter(strSplitComm[4], "mm/dd/yyyy hh:mm");

            int i = 0;
            // A non-empty id updates the row, but only when the current user created it. Otherwise
            // 0 rows change and the reply is "Save~N". An empty id inserts a new row with
            // rem_actionTaken '0', so it shows as NotAttended.
            if (strSplitComm[6] != "")
            {
                 i = oDBEngine.SetFieldValue(" tbl_trans_reminder ", " rem_targetUser='" + SqlText(strSplitComm[1]) + "',rem_startDate='" + SqlText(start) + "',rem_endDate='" + SqlText(End) + "',rem_reminderContent='" + SqlText(strSplitComm[5]) + "',rem_displayTricker='" + SqlText(strSplitComm[2]) + "',LastModifyDate='" + oDBEngine.GetDate() + "',LastModifyUser=" + HttpContext.Current.Session["userid"] + " ", " rem_id= " + SqlIdList(strSplitComm[6]) + " and rem_createUser=" + HttpContext.Current.Session["userid"]);
            }
            else
            {
                 // The current user is written as both CreateUser and rem_createUser, and the
                 // engine's date fills both CreateDate and rem_createDate.
                 i = oDBEngine.InsertFieldValue(" tbl_trans_reminder ", " rem_targetUser, rem_startDate, rem_endDate, rem_reminderContent, rem_displayTricker,CreateUser,CreateDate,rem_createUser,rem_createDate,rem_actionTaken ", "'" + SqlText(strSplitComm[1]) + "','" + SqlText(start) + "','" + SqlText(End) + "','" + SqlText(strSplitComm[5]) + "','" + SqlText(strSplitComm[2]) + "'," + HttpContext.Current.Session["userid"] + ",'" + oDBEngine.GetDate() + "'," + HttpContext.Current.Session["userid"] + ",'" + oDBEngine.GetDate() + "','0'");
            }
            if (i > 0)
            {

                data = "Save~Y~" + Session["mode"];
            }
            else
                data = "Save~N~" + Session["mode"];
        }



        // Operand 1 is a comma list of message ids, such as "4,9,12". Only messages addressed to
        // the current user are marked read. An empty list replies "read~S" without touching the
        // database.
        if (strSplitComm[0] == "read")
        {
            string ids = strSplitComm[1];
            if (ids != "")
            {
                int i = oDBEngine.SetFieldValue(" tbl_master_message ", " msg_messageread = 1 , msg_updateddate='" + oDBEngine.GetDate() + "'", " msg_id in (" + SqlIdList(ids) + ") and msg_targetUser=" + HttpContext.Current.Session["userid"] + " ");
                if (i > 0)
                {

                    data = "read~Y";
                }
                else
                    data = "read~N";
            }
            else
            {
                data = "read~S";
            }
        }
        if (strSplitComm[0] == "reply")
        {

            string ids = strSplitComm[1];
            // Replying works on a single message only. "7,8" splits into two ids, and the reply is
            // "reply~M".
            string[] idList = ids.Split(',');
            if (idList.Length > 1)
            {
                data = "reply~M";
            }
            else
            {
                // Fetches six columns for a message addressed to the current user: sender name,
                // creation date in style 113 cut to 17 characters, content, sender id, sender
                // contact id and the contact's short name.
                string[,] message = oDBEngine.GetFieldValue(" tbl_master_message ", " (SELECT     tbl_master_user.user_name   FROM   tbl_master_user  WHERE      user_id = msg_createUser) as msgcreateUser,convert(varchar(17),msg_createdate,113),msg_content,msg_createUser,(SELECT     tbl_master_user.user_contactId   FROM   tbl_master_user  WHERE      user_id = msg_createUser) as ContactId,(select cnt_shortName from tbl_master_contact where cnt_internalId in (SELECT     tbl_master_user.user_contactId   FROM   tbl_master_user  WHERE      user_id = msg_createUser )) as displayID ", " msg_id=" + SqlIdList(ids) + " and msg_targetUser=" + HttpContext.Current.Session["userid"], 6);

                // A missing message gives an empty array, so the reply is "reply~N". Otherwise the
                // six values are joined in the order they were selected.
                if (message.Length > 0)
                {
                    data = "reply~" + message[0, 0] + '~' + message[0, 1] + '~' + message[0, 2] + '~' + message[0, 3] + '~' + message[0, 4] + '~' + message[0, 5];
                }
                else
                {
                    data = "reply~N";
                }
            }
        }
        if (strSplitComm[0] == "send")
        {
            // Operand 1 is the id of the message being answered and operand 2 is the reply text.
            // The original sender is found only among messages addressed to the current user, and
            // becomes the target of the new message.
            string[,] targetUser = oDBEngine.GetFieldValue(" tbl_master_message ", " msg_createuser ", " msg_Id=" + SqlIdList(strSplitComm[1]) + " and msg_targetUser=" + Session["userid"], 1);
            // When no original message is found, nothing is inserted and i stays 0. The new row is
            // unread, has source 0, and points back to the original through msg_parent_msg_Id.
            int i = targetUser.Length == 0 ? 0 : oDBEngine.InsertFieldValue(" tbl_master_message ", " msg_createuser,msg_createdate,msg_targetuser,msg_content,msg_messageread,msg_sourceid,msg_parent_msg_Id ", Session["userid"] + ",'" + oDBEngine.GetDate() + "'," + targetUser[0, 0] + ",'" + SqlText(strSplitComm[2]) + "',0,0," + SqlIdList(strSplitComm[1]));

            if (i > 0)
            {
                // Only after a successful insert is the original message marked read.
                i = oDBEngine.SetFieldValue(" tbl_master_message ", " msg_messageread=1 ", " msg_Id=" + SqlIdList(strSplitComm[1]));
                data = "send~Y";

            }
            else
            {
                data = "send~N";
            }
        }
    }

    /// <summary>
    /// Returns the reply that RaiseCallbackEvent left in data. The client's ReceiveServerData
    /// receives it and splits it on '~'.
    /// </summary>
    string System.Web.UI.ICallbackEventHandler.GetCallbackResult()
    {
        return data;
    }

    #endregion
    /// <summary>
    /// Handles grid callbacks with the same four modes and queries as FillGrid, but stores each
    /// result in the shared DT field. A mode outside the four neither rebinds the grid nor changes
    /// Session["mode"].
    /// </summary>
    protected void GridReminder_CustomCallback(object sender, ASPxGridViewCustomCallbackEventArgs e)
    {
        #region Reminder
        string mode = e.Parameters;

        if (mode == "Today")
        {

            Session["mode"] = mode;
            // CreaterId is rem_createUser only when rem_sourceid is 0. The Today match compares
            // dates as dd/mm/yyyy strings, leaving out the time.
            DT = oDBEngine.GetDataTable(" tbl_trans_reminder ", " rem_id AS Rid, CASE rem_sourceid WHEN 0 THEN rem_createUser ELSE 0 END AS CreaterId," +
                                "CASE rem_createUser WHEN 0 THEN 'System' ELSE (SELECT     tbl_master_user.user_name " +
                                " FROM tbl_master_user WHERE user_id = rem_createUser) END AS CreateBy, rem_createDate AS CreateDate, " +
                                " rem_targetUser AS TargetId,(SELECT tbl_master_user.user_name" +
                                " FROM tbl_master_user WHERE user_id = rem_targetUser) AS Target, rem_startDate AS StartDate, rem_endDate AS EndDate, " +
                                " rem_reminderContent AS Content, rem_displayTricker AS Tickier, CASE " +
                                " rem_actiontaken WHEN 0 THEN 'NotAttended' ELSE 'Attended' END AS Status ", " convert(varchar(10),rem_startDate,103) = convert(varchar(10),getdate(),103) and ((rem_createUser =" + HttpContext.Current.Session["userid"] + ") OR (rem_targetUser =" + HttpContext.Current.Session["userid"] + ")) order by rem_startDate desc ");
            GridReminder.DataSource = DT.DefaultView;
            GridReminder.DataBind();
        }
        if (mode == "Pending")
        {

            Session["mode"] = mode;
            DT = oDBEngine.GetDataTable(" tbl_trans_reminder ", " rem_id AS Rid, CASE rem_sourceid WHEN 0 THEN rem_createUser ELSE 0 END AS CreaterId," +
                               "CASE rem_createUser WHEN 0 THEN 'System' ELSE (SELECT     tbl_master_user.user_name " +
                               " FROM tbl_master_user WHERE user_id = rem_createUser) END AS CreateBy, rem_createDate AS CreateDate, " +
                               " rem_targetUser AS TargetId,(SELECT tbl_master_user.user_name" +
                               " FROM tbl_master_user WHERE user_id = rem_targetUser) AS Target, rem_startDate AS StartDate, rem_endDate AS EndDate, " +
                               " rem_reminderContent AS Content, rem_displayTricker AS Tickier, CASE " +
                               " rem_actiontaken WHEN 0 THEN 'NotAttended' ELSE 'Attended' END AS Status ", " rem_actionTaken=0 and ((rem_createUser =" + HttpContext.Current.Session["userid"] + ") OR (rem_targetUser =" + HttpContext.Current.Session["userid"] + ")) order by rem_startDate desc ");
            GridReminder.DataSource = DT.DefaultView;
            GridReminder.DataBind();
        }
        if (mode == "Attended")
        {

            Session["mode"] = mode; 
            // Only the 10 newest attended reminders by start date are returned.
            DT = oDBEngine.GetDataTable(" tbl_trans_reminder ", " top 10 rem_id AS Rid, CASE rem_sourceid WHEN 0 THEN rem_createUser ELSE 0 END AS CreaterId," +
                               "CASE rem_createUser WHEN 0 THEN 'System' ELSE (SELECT     tbl_master_user.user_name " +
                               " FROM tbl_master_user WHERE user_id = rem_createUser) END AS CreateBy, rem_createDate AS CreateDate, " +
                               " rem_targetUser AS TargetId,(SELECT tbl_master_user.user_name" +
                               " FROM tbl_master_user WHERE user_id = rem_targetUser) AS Target, rem_startDate AS StartDate, rem_endDate AS EndDate, " +
                               " rem_reminderContent AS Content, rem_displayTricker AS Tickier, CASE " +
                               " rem_actiontaken WHEN 0 THEN 'NotAttended' ELSE 'Attended' END AS Status ", " rem_actionTaken>0 and ((rem_createUser =" + HttpContext.Current.Session["userid"] + ") OR (rem_targetUser =" + HttpContext.Current.Session["userid"] + ")) order by rem_startDate desc ");
            GridReminder.DataSource = DT.DefaultView;
            GridReminder.DataBind();
        }

        if (mode == "Filter")
        {
            Converter objConverter = new Converter();
           // The filter covers attended reminders whose start date lies between the two converted
           // picker values, both ends included.
           string start= objConverter.DateConverter(txtStart.Text, "mm/dd/yyyy");
           string end = objConverter.DateConverter(txtEnd.Text, "mm/dd/yyyy");
            Session["mode"] = mode;

            DT = oDBEngine.GetDataTable(" tbl_trans_reminder ", " rem_id AS Rid, CASE rem_sourceid WHEN 0 THEN rem_createUser ELSE 0 END AS CreaterId," +
                                "CASE rem_createUser WHEN 0 THEN 'System' ELSE " +
                                " (SELECT     tbl_master_user.user_name  FROM tbl_master_user WHERE user_id = rem_createUser) END AS CreateBy, rem_createDate AS CreateDate, " +
                                " rem_targetUser AS TargetId,(SELECT tbl_master_user.user_name" +
                                " FROM tbl_master_user WHERE user_id = rem_targetUser) AS Target, rem_startDate AS StartDate, rem_endDate AS EndDate, " +
                                " rem_reminderContent AS Content, rem_displayTricker AS Tickier, CASE " +
                                " rem_actiontaken WHEN 0 THEN 'NotAttended' ELSE 'Attended' END AS Status ", " rem_actionTaken>0 and ((rem_createUser =" + HttpContext.Current.Session["userid"] + ") OR (rem_targetUser =" + HttpContext.Current.Session["userid"] + ")) and rem_startDate between '" + SqlText(start) + "' and '" + SqlText(end) + "' order by rem_startDate desc ");
            GridReminder.DataSource = DT.DefaultView;
            GridReminder.DataBind();
        }
        #endregion
    }

    /// <summary>
    /// Maps the grid's callback parameter onto FillGridM. "read" passes the value of
    /// Session["mode"], which the reminder handlers set, through unchanged.
    /// </summary>
    protected void GridMessage_CustomCallback(object sender, ASPxGridViewCustomCallbackEventArgs e)
    {
        #region Messager
        string type = e.Parameters;

        if (type == "unRead")
        {
            FillGridM("unRead");
        }
        if (type == "inBox")
        {
            FillGridM("inBox");
        }
        if (type == "filter")
        {
            FillGridM("filter");
        }
        if (type == "read")
        {
            FillGridM(Session["mode"].ToString());
        }
        #endregion
    }

    /// <summary>
    /// Binds GridMessage to messages addressed to the current user. Only "unRead", "inBox" and
    /// "filter" (matched case-sensitively) bind data; any other value leaves the grid unbound for
    /// this call.
    /// </summary>
    private void FillGridM(string Type)
    {
        DBEngine oDBEngine = new DBEngine(ConfigurationSettings.AppSettings["DBConnectionDefault"]);
        System.Data.DataTable dt = new System.Data.DataTable();
        switch (Type)
        {
            case "unRead":
                // CreateBy shows the sender's name when msg_sourceid is 0 and 'System' otherwise.
                // Status reads 'UnRead' for msg_messageread 0 and 'Attened' otherwise. This case
                // keeps unread messages only, newest first.
                dt = oDBEngine.GetDataTable(" tbl_master_message ", " msg_id AS Mid, CASE msg_sourceid WHEN 0 THEN msg_createUser ELSE 0 END AS CreaterId," +
                                " CASE msg_sourceid WHEN 0 THEN " +
                                " (SELECT     tbl_master_user.user_name   FROM   tbl_master_user  WHERE      user_id = msg_createUser) ELSE 'System' END AS CreateBy, msg_targetUser AS TargetId," +
                                " (SELECT" +
                                "  tbl_master_user.user_name" +
                                " FROM tbl_master_user WHERE" +
                                "  user_id = msg_targetUser) AS Target, msg_content AS content, " +
                                " CASE msg_messageread WHEN 0 THEN 'UnRead' ELSE 'Attened' END AS Status ", " msg_messageread = 0 and msg_targetUser=" + HttpContext.Current.Session["userid"] + " ORDER BY msg_createdate DESC ");

                GridMessage.DataSource = dt;
                GridMessage.DataBind();
                break;
            case "inBox":
                // The inbox shows the 20 most recent messages, read or unread. Here ordering goes
                // through the fourth argument rather than inside the condition text.
                dt = oDBEngine.GetDataTable(" tbl_master_message ", " TOP 20 msg_id AS Mid, CASE msg_sourceid WHEN 0 THEN msg_createUser ELSE 0 END AS CreaterId," +
                                " CASE msg_sourceid WHEN 0 THEN " +
                                " (SELECT     tbl_master_user.user_name   FROM   tbl_master_user  WHERE      user_id = msg_createUser) ELSE 'System' END AS CreateBy, msg_targetUser AS TargetId," +
                                " (SELECT" +
                                "  tbl_master_user.user_name" +
                                " FROM tbl_master_user WHERE" +
                                "  user_id = msg_targetUser) AS Target, msg_content AS content, " +
                                " CASE msg_messageread WHEN 0 THEN 'UnRead' ELSE 'Attened' END AS Status ", " msg_targetUser=" + HttpContext.Current.Session["userid"] + " ", "msg_createdate DESC");

                GridMessage.DataSource = dt;
                GridMessage.DataBind();
                break;

            case "filter":
                Converter objConverter = new Converter();
                // Unlike the reminder filter, these dates are converted with hours and minutes.
                // The range excludes the start time and includes the end time.
                string begin = objConverter.DateConverter(txtStart.Text, "mm/dd/yyyy hh:mm");
                string end = objConverter.DateConverter(txtEnd.Text, "mm/dd/yyyy hh:mm");

                dt = oDBEngine.GetDataTable(" tbl_master_message ", " msg_id AS Mid, CASE msg_sourceid WHEN 0 THEN msg_createUser ELSE 0 END AS CreaterId," +
                                " CASE msg_sourceid WHEN 0 THEN " +
                                " (SELECT     tbl_master_user.user_name   FROM   tbl_master_user  WHERE      user_id = msg_createUser) ELSE 'System' END AS CreateBy, msg_targetUser AS TargetId," +
                                " (SELECT" +
                                "  tbl_master_user.user_name" +
                                " FROM tbl_master_user WHERE" +
                                "  user_id = msg_targetUser) AS Target, msg_content AS content, " +
                                " CASE msg_messageread WHEN 0 THEN 'UnRead' ELSE 'Attened' END AS Status ", " msg_targetUser=" + HttpContext.Current.Session["userid"] + " and msg_createdate > '" + SqlText(begin) + "' and msg_createdate <='" + SqlText(end) + "' ", " msg_createdate DESC");

                GridMessage.DataSource = dt;
                GridMessage.DataBind();
                break;        
        }
        
        }

    /// <summary>
    /// Doubles each single quote so the value can sit inside a quoted SQL literal; for example,
    /// O'Neil becomes O''Neil. A null input gives null.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// Keeps only digits and commas. For example, "12, 3x;4" becomes "12,34", and a value with no
    /// digits becomes an empty string. A null input gives null.
    /// </summary>
    private static string SqlIdList(string value)
    {
        if (value == null)
            return null;
        System.Text.StringBuilder ids = new System.Text.StringBuilder();
        foreach (char ch in value)
        {
            if ((ch >= '0' && ch <= '9') || ch == ',')
                ids.Append(ch);
        }
        return ids.ToString();
    }

}
