namespace norreVel.Web.FrmnorreVel_cysalinOpenEstimateSetting
{
    public partial class Default
    {
        /// <summary>
        /// form1 控制項
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// FormView1 控制項
        /// </summary>
        protected global::System.Web.UI.WebControls.FormView FormView1;

        /// <summary>
        /// Panel1 控制項
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel Panel1;

        /// <summary>
        /// btnSave 控制項
        /// </summary>
        protected global::System.Web.UI.WebControls.Button btnSave;
    }
}
