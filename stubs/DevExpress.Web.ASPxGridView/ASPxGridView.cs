// Stand-in for DevExpress's ASPxGridView, which no package registry serves: an ASP.NET GridView with only
// what the page and its markup use: DataSource, DataBind, KeyFieldName, the CustomCallback event, and a client
// object named by ClientInstanceName whose PerformCallback(arg) posts the form's current values, raises
// CustomCallback and redraws the grid, and whose GetSelectedKeysOnPage() gives the keys of the ticked rows.
using System;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web.ASPxClasses;

namespace DevExpress.Web.ASPxClasses
{
    public class CallbackEventArgsBase : EventArgs
    {
        public CallbackEventArgsBase(string parameters) { Parameters = parameters; }

        public string Parameters { get; }
    }
}

namespace DevExpress.Web.ASPxEditors
{
    // The page names this namespace but uses none of its editors; a namespace is seen only through a type in it.
    public static class ASPxEditorsNamespace { }
}

namespace DevExpress.Web.ASPxGridView
{
    public class ASPxGridViewCustomCallbackEventArgs : CallbackEventArgsBase
    {
        public ASPxGridViewCustomCallbackEventArgs(string parameters) : base(parameters) { }
    }

    public delegate void ASPxGridViewCustomCallbackEventHandler(object sender, ASPxGridViewCustomCallbackEventArgs e);

    public class ASPxGridView : GridView, ICallbackEventHandler
    {
        public string ClientInstanceName { get; set; }
        public string KeyFieldName { get; set; }

        public event ASPxGridViewCustomCallbackEventHandler CustomCallback;

        void ICallbackEventHandler.RaiseCallbackEvent(string eventArgument)
        {
            CustomCallback?.Invoke(this, new ASPxGridViewCustomCallbackEventArgs(eventArgument));
        }

        string ICallbackEventHandler.GetCallbackResult()
        {
            StringWriter html = new StringWriter();
            base.Render(new HtmlTextWriter(html));
            return html.ToString();
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            string redraw = "function (html) { document.getElementById('" + ClientID + "_D').innerHTML = html; }";
            Page.ClientScript.RegisterClientScriptBlock(GetType(), ClientID, "var " + ClientInstanceName + " = {\n" +
                // Mono's callback script fails on a callback started while it hands on an answer: start it afterwards.
                "  PerformCallback: function (arg) { setTimeout(function () { __theFormPostData = ''; WebForm_InitCallback(); " +
                Page.ClientScript.GetCallbackEventReference(this, "arg", redraw, "null") + "; }, 0); },\n" +
                "  GetSelectedKeysOnPage: function () { var keys = [], boxes = document.getElementById('" + ClientID + "_D').getElementsByTagName('input');\n" +
                "    for (var i = 0; i < boxes.length; i++) if (boxes[i].type == 'checkbox' && boxes[i].checked) keys.push(boxes[i].value);\n" +
                "    return keys; }\n};\n", true);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div id=\"" + ClientID + "_D\">");
            base.Render(writer);
            writer.Write("</div>");
        }
    }
}
