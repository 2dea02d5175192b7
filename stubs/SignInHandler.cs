// Stand-in for the larger program's sign-in: sets the signed-in user and the working year, as
// sign-in does, from its query string (?UserSysNo=…&Year=…&ReturnUrl=…). Menu rights stay with sysMenuBase.
using System.Web;
using System.Web.SessionState;

namespace SignIn
{
    public class SignInHandler : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable => true;

        public void ProcessRequest(HttpContext context)
        {
            context.Session["default_UserSysNo"] = context.Request.QueryString["UserSysNo"];
            context.Session["default_Year"] = context.Request.QueryString["Year"];
            context.Response.Redirect(context.Request.QueryString["ReturnUrl"] ?? "FrmnorreVel_cysalinOpenEstimateSetting/Default.aspx");
        }
    }
}
