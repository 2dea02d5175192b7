using System;
using System.Collections;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ToolsFun
{
    public static class WebMsgFun
    {
        /// <summary>Writes an alert straight into the response, for a page that ends the response after it.</summary>
        public static void Show(string pMessage)
        {
            HttpContext.Current.Response.Write("<script>alert(" + HttpUtility.JavaScriptStringEncode(pMessage, true) + ");</script>");
        }
    }

    public static class JavaScriptExt
    {
        /// <summary>Runs the script when the current page has loaded.</summary>
        public static void RegisterStartupJS(string pKey, string pScript)
        {
            Page page = (Page)HttpContext.Current.Handler;
            page.ClientScript.RegisterStartupScript(page.GetType(), pKey, pScript, true);
        }
    }

    public static class FormViewExtension
    {
        /// <summary>Sets the text, or the selected value, of the FormView's control pID.</summary>
        public static void SetControlValue(this FormView pFormView, string pID, string pValue)
        {
            ((ITextControl)pFormView.FindControl(pID)).Text = pValue;
        }

        /// <summary>
        /// Copies the values of the edit template's two-way bindings onto the properties of pData
        /// that they name, converted to the property's type; empty text becomes null.
        /// </summary>
        public static void GetControlsValue<T>(this FormView pFormView, T pData)
        {
            foreach (DictionaryEntry entry in ((IBindableTemplate)pFormView.EditItemTemplate).ExtractValues(pFormView.Row))
            {
                var property = typeof(T).GetProperty((string)entry.Key);
                string text = Convert.ToString(entry.Value);
                property.SetValue(pData, text == "" ? null : Convert.ChangeType(text, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType, CultureInfo.InvariantCulture));
            }
        }
    }
}
