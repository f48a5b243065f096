/*
 * Runs once at application start: registers Web API routes through WebApiConfig.Register, then the
 * MVC global filters.
 */
using System.Web;
using System.Web.Http;
using System.Web.Mvc;

namespace Site
{
    public class WebApiApplication : HttpApplication
    {
        protected void Application_Start()
        {
            GlobalConfiguration.Configure(WebApiConfig.Register);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
        }
    }
}
