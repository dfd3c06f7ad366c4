// Stand-in for the hospital program's sign-in service, which is not part of this site. Served by the site
// itself at SignIn.aspx (registered in web.config), so that the session it fills is the one the radiology
// page reads: a form asks for a user code, a user name and a hospital code, with no password and no user
// table, puts them in Session["UserCode"], Session["UserName"] and Session["HoCode"], and goes on to
// radiologyhome.aspx.
using System.Web;
using System.Web.SessionState;

public class SignInHandler : IHttpHandler, IRequiresSessionState
{
    public bool IsReusable
    {
        get { return true; }
    }

    public void ProcessRequest(HttpContext context)
    {
        if (context.Request.HttpMethod == "POST")
        {
            context.Session["UserCode"] = context.Request.Form["UserCode"];
            context.Session["UserName"] = context.Request.Form["UserName"];
            context.Session["HoCode"] = context.Request.Form["HoCode"];
            context.Response.Redirect("~/radiologyhome.aspx", false);
            return;
        }
        context.Response.ContentType = "text/html";
        context.Response.Write("<!DOCTYPE html><html><head><title>Sign in</title></head><body><h1>Sign in</h1>" +
            "<form method='post' action='SignIn.aspx'>" +
            "<p><label>User code <input name='UserCode' required></label></p>" +
            "<p><label>User name <input name='UserName' required></label></p>" +
            "<p><label>Hospital code <input name='HoCode' required></label></p>" +
            "<p><button type='submit'>Sign in</button></p></form></body></html>");
    }
}
