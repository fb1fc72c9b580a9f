/*
 * Routes a request to a handler method named by the "action" request value, looked up by
 * reflection on the base type of the page's runtime type. If "isLoad" parses as true, a
 * parameterless "Load"+action method runs and nothing more is written. Otherwise the action method
 * must return JsReturnObject, and its result, or an error object on exception, is written as JSON.
 */
using LS.WS.Exclude;
using System;
using System.Reflection;

public class PageBase : System.Web.UI.Page
{
    #region Runtime
    protected virtual void Page_Load(object sender, EventArgs e)
    {
        string action = Request["action"];

        var type = this.GetType().BaseType;
        if (type != null)
        {
            // bool.Parse accepts only "true" or "false", ignoring case and surrounding spaces, so
            // a value such as "1" throws FormatException.
            if (!string.IsNullOrWhiteSpace(Request["isLoad"]) && bool.Parse(Request["isLoad"]))
            {
                MethodInfo method = type.GetMethod(LoadPrefix + action, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.IgnoreCase);
                if (IsPageHandler(method))
                {
                    method.Invoke(this, new object[] { });
                    return;
                }
            }
            else if (action != null)
            {
                MethodInfo method = type.GetMethod(action, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.IgnoreCase);
                if (IsPageHandler(method) && typeof(JsReturnObject).IsAssignableFrom(method.ReturnType))
                {
                    JsReturnObject retModel;
                    try
                    {
                        retModel = (JsReturnObject)method.Invoke(this, new object[] { });
                    }
                    catch (Exception ex)
                    {
                        // Reflection wraps the handler's exception in a TargetInvocationException,
                        // so the inner exception holds the handler's own message.
                        retModel = new JsReturnObject()
                        {
                            Error = true,
                            Emsg = null == ex.InnerException ? string.Empty : ex.InnerException.Message
                        };
                    }

                    Response.Write(retModel.GetJson());
                }
            }
        }
    }
    #endregion

    #region Load
    private const string LoadPrefix = "Load";
    #endregion

    private static bool IsPageHandler(MethodInfo method)
    {
        // Excluding PageBase itself keeps requests from invoking its own members.
        return method != null
            && method.DeclaringType != null
            && method.DeclaringType != typeof(PageBase)
            && typeof(PageBase).IsAssignableFrom(method.DeclaringType)
            && !method.ContainsGenericParameters
            && method.GetParameters().Length == 0;
    }
}
