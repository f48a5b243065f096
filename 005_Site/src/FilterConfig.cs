/*
 * Registers HandleErrorAttribute globally so every MVC action gets its exception handling.
 */
using System.Web.Mvc;

namespace Site
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
