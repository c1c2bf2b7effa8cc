// The controls of testProjectMainPage_FirstPage.aspx that its code-behind names.
using System.Web.UI.WebControls;
using DevExpress.Web.ASPxGridView;

public partial class management_testProjectMainPage_FirstPage
{
    protected HiddenField hdUserList;
    protected DropDownList cmbCreatedFor;
    protected DropDownList cmbTicker;
    protected DropDownList cmbTemplate;
    protected TextBox txtStart;
    protected TextBox txtEnd;
    protected Image imgStart;
    protected Image imgEnd;
    protected TextBox txtStartDate;
    protected Image ImgStartDate;
    protected TextBox txtEndDate;
    protected Image imgEndDate;
    protected TextBox txtcontent;
    protected ASPxGridView GridReminder;
    protected ASPxGridView GridMessage;
}
