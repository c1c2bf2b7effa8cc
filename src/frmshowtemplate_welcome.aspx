<%@ Page Language="C#" %>
<%-- Shows the text of the template whose tem_id it is given. --%>
<script runat="server">
    protected string TemplateText = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        int temId;
        int.TryParse(Request.QueryString["tem_id"], out temId);
        System.Data.DataTable template = new DBEngine(ConfigurationManager.AppSettings["DBConnectionDefault"]).Query("select tem_msg from tbl_master_template where tem_id = @p0", temId);
        if (template.Rows.Count > 0)
            TemplateText = template.Rows[0][0].ToString();
    }
</script>
<!DOCTYPE html>
<html>
<head><title>Template</title></head>
<body><p id="template"><%= HttpUtility.HtmlEncode(TemplateText) %></p></body>
</html>
