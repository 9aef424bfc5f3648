/*
 * Application class whose start event handler runs no code.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;

namespace WebSiteBralazo
{
    public class Global : System.Web.HttpApplication
    {

        protected void Application_Start(object sender, EventArgs e)
        {
        }
    }
}
