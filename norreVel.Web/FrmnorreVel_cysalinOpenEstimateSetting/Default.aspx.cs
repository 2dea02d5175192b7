/*
 * Shows and saves the open-estimate settings for one year, DefYear, after checking that the user
 * may open this menu. ReLoad binds one settings record (stored or blank) to FormView1, and
 * FormView1_DataBound then fills the dropdowns and date boxes, with fixed default dates when
 * nothing is stored. btnSave_Click reads the same year's record, or creates and adds one, and
 * copies the control values onto it. It then shifts each date forward 1911 years and saves, all
 * inside one transaction.
 */
using System;
using System.Collections.Generic;
using System.Transactions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Core.BaseForm;
using DBModel;
using MyLibrary;
using norreVel.Domain;
using ShareTable.DAO;
using ToolsFun;

namespace norreVel.Web.FrmnorreVel_cysalinOpenEstimateSetting
{
    public partial class Default : basePage
    {
        #region 事件

        /// <summary>
        /// 網頁載入
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            #region 檢查有無權限進入此單元

            string MenuId = Request.QueryString["MenuID"];
            short UserID = DBConver.ToShort(Session["default_UserSysNo"]);
            using (sysMenuBaseDAO dal = new sysMenuBaseDAO())
            {
                // checkMenu turns the MenuID query value and the session user number into the mode
                // string Mod, and a blank result means no access.
                Mod = dal.checkMenu(MenuId, UserID);
            }
            // 檢查是否有權限
            if (string.IsNullOrWhiteSpace(Mod))
            {
                WebMsgFun.Show("您沒有權限進入此單元。");
                // Ending the response here stops the page before ReLoad, so a user without access
                // never sees the data.
                Response.End();
            }
            #endregion

            // Binding only on the first request keeps the user's posted entries in FormView1, so a
            // save reads what was typed rather than reloaded values.
            if (!IsPostBack)
            {
                ReLoad();
            }
        }

        /// <summary>
        /// 重新載入資料
        /// </summary>
        public void ReLoad()
        {
            using (cysalinOpenEstimateSettingDAO dal = new cysalinOpenEstimateSettingDAO())
            {
                var q = dal.getData(this.DefYear);
                // With no stored row, a blank unsaved record carrying only the year is bound, so
                // the FormView still renders its template.
                if (q == null)
                {
                    q = new cysalinOpenEstimateSetting();
                    q.cysalinYear = this.DefYear;
                }
                // The FormView needs a list source, and this one-item list shows a single record.
                List<cysalinOpenEstimateSetting> list = new List<cysalinOpenEstimateSetting>();
                list.Add(q);
                FormView1.DataSource = list;
                FormView1.DataBind();
            }
        }

        protected void FormView1_DataBound(object sender, EventArgs e)
        {
            cysalinOpenEstimateSetting Data = null;
            using (cysalinOpenEstimateSettingDAO dal = new cysalinOpenEstimateSettingDAO())
            {
                Data = dal.getData(this.DefYear);
            }
            
            if (Data != null)
            {
                FormView1.SetControlValue("ddlIsOpenEstimate", Data.IsOpenEstimate);
                FormView1.SetControlValue("ddlIsMidOrLast", Data.IsMidOrLast);

                string str = DBConver.ToRocDate(Data.cysalinMidYStart);
                FormView1.SetControlValue("txttsbMidYStart", str);
                str = DBConver.ToRocDate(Data.cysalinMidYEnd);
                FormView1.SetControlValue("txttsbMidYEnd", str);

                str = DBConver.ToRocDate(Data.cysalinLastYStart);
                FormView1.SetControlValue("txttsbLastYStart", str);

                str = DBConver.ToRocDate(Data.cysalinLastYEnd);
                FormView1.SetControlValue("txttsbLastYEnd", str);
            }
            else
            {
                // With no stored row for the year, the boxes get default windows built from
                // DefYear: mid-year 6/15 to 6/25 and year-end 12/10 to 12/31.
                FormView1.SetControlValue("txttsbMidYStart", this.DefYear + "/6/15");
                FormView1.SetControlValue("txttsbMidYEnd", this.DefYear + "/6/25");
                FormView1.SetControlValue("txttsbLastYStart", this.DefYear + "/12/10");
                FormView1.SetControlValue("txttsbLastYEnd", this.DefYear + "/12/31");
            }
        }


        #endregion 事件

        #region 按鈕事件

        /// <summary>
        /// 儲存
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Complete is called only after Save succeeds, so any exception leaves the scope
            // incomplete and rolls the changes back.
            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    using (cysalinOpenEstimateSettingDAO dal = new cysalinOpenEstimateSettingDAO())
                    {
                        var Data = dal.getData(DefYear);
                        // A new record is added first and then filled from the controls, so the
                        // one Save call writes it with the entered values.
                        if (Data == null)
                        {
                            Data = new cysalinOpenEstimateSetting();
                            Data.cysalinYear = this.DefYear;
                            dal.Add(Data);
                        }
                        FormView1.GetControlsValue<cysalinOpenEstimateSetting>(Data);

                        // The dates come back from the form 1911 years behind, so 113/6/15 becomes
                        // 2024/6/15. An empty date box leaves a null here, Value throws, and the
                        // catch reports it.
                        Data.cysalinMidYStart = Data.cysalinMidYStart.Value.AddYears(1911);
                        Data.cysalinMidYEnd = Data.cysalinMidYEnd.Value.AddYears(1911);
                        Data.cysalinLastYStart = Data.cysalinLastYStart.Value.AddYears(1911);
                        Data.cysalinLastYEnd = Data.cysalinLastYEnd.Value.AddYears(1911);
                        
                        dal.Save();
                    }
                    
                    scope.Complete();

                    #region 釋放畫面
                    // This releases the client-side screen block once the save has finished.
                    string script = "$.unblockUI();";
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "unblockUI", script, true);
                    #endregion 釋放畫面

                    // The success alert waits 50 ms so it pops up after the page has updated.
                    string js = @"
setTimeout(function(){
    alert('資料更新成功！');
}, 50);
";
                    JavaScriptExt.RegisterStartupJS("save", js);
                }
                catch (Exception ex)
                {
                    // The error is reported under the action label 儲存 (save), and nothing is
                    // committed.
                    ShowErrorMsg("儲存", ex);
                }
            }
        }
        #endregion
    }
}
