using System;
using System.Web;
using System.Web.UI;
using ToolsFun;

namespace Core.BaseForm
{
    /// <summary>
    /// The program's pages: the user's right on the page's menu, the working year and error messages.
    /// </summary>
    public class basePage : Page
    {
        /// <summary>The signed-in user's right on the menu; empty for none.</summary>
        public string Mod { get; set; }

        /// <summary>The working year, a Taiwanese-calendar year, set at sign-in.</summary>
        public int DefYear => Convert.ToInt32(Session["default_Year"]);

        /// <summary>Tells the user that pAction failed, and why.</summary>
        public void ShowErrorMsg(string pAction, Exception ex)
        {
            JavaScriptExt.RegisterStartupJS("error", "alert(" + HttpUtility.JavaScriptStringEncode(pAction + "失敗：" + ex.Message, true) + ");");
        }
    }
}
