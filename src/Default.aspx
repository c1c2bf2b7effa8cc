<%@ Page Language="C#" %>
<%-- Sign-in stand-in: the application's own sign-in is not rebuilt. Pick an active user (no password); this sets
     Session["userid"] and Session["userbranchHierarchy"] (the user's branch) and opens the reminders page. --%>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        DBEngine oDBEngine = new DBEngine(ConfigurationManager.AppSettings["DBConnectionDefault"]);
        if (!IsPostBack)
        {
            oDBEngine.AddDataToDropDownList(oDBEngine.GetFieldValue(" tbl_master_user ", " user_id,user_name ", " user_leavedate='true' OR user_leavedate is null ", 2, " user_name "), cmbUser);
            return;
        }
        Session["userid"] = cmbUser.SelectedValue;
        Session["userbranchHierarchy"] = oDBEngine.Query("select user_branchId from tbl_master_user where user_id = @p0", int.Parse(cmbUser.SelectedValue)).Rows[0][0].ToString();
        Response.Redirect("testProjectMainPage_FirstPage.aspx");
    }
</script>
<!DOCTYPE html>
<html>
<head><title>Sign in</title></head>
<body>
<form runat="server">
    User <asp:DropDownList ID="cmbUser" runat="server" /> <asp:Button ID="btnSignIn" runat="server" Text="Sign in" />
</form>
</body>
</html>
