// Stand-in for AjaxControlToolkit's ConfirmButtonExtender and ValidatorCalloutExtender (no registry
// serves the toolkit): the first asks its ConfirmText in the browser before its button posts back; the
// second shows its validator's message beside the validator once server validation has failed.
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public abstract class ExtenderControlBase : Control
    {
        public string TargetControlID { get; set; }

        protected Control TargetControl
        {
            get { return string.IsNullOrEmpty(TargetControlID) ? null : NamingContainer.FindControl(TargetControlID); }
        }
    }

    public class ConfirmButtonExtender : ExtenderControlBase
    {
        public string ConfirmText { get; set; }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            string script = "if(!confirm('" + HttpUtility.JavaScriptStringEncode(ConfirmText ?? string.Empty) + "'))return false;";
            Control target = TargetControl;
            if (target is Button)
                ((Button)target).OnClientClick = WithConfirm(script, ((Button)target).OnClientClick);
            else if (target is LinkButton)
                ((LinkButton)target).OnClientClick = WithConfirm(script, ((LinkButton)target).OnClientClick);
            else if (target is ImageButton)
                ((ImageButton)target).OnClientClick = WithConfirm(script, ((ImageButton)target).OnClientClick);
        }

        // OnClientClick is kept in the button's view state: after a postback it holds the question already.
        private static string WithConfirm(string script, string onClientClick)
        {
            return (onClientClick ?? string.Empty).StartsWith(script) ? onClientClick : script + onClientClick;
        }
    }

    public class ValidatorCalloutExtender : ExtenderControlBase
    {
        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            BaseValidator validator = TargetControl as BaseValidator;
            if (validator != null)
                validator.EnableClientScript = false;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            BaseValidator validator = TargetControl as BaseValidator;
            if (validator != null && !validator.IsValid)
                writer.Write("<span class=\"validator-callout\">" + HttpUtility.HtmlEncode(validator.ErrorMessage) + "</span>");
        }
    }
}
