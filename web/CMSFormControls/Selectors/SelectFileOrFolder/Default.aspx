<%@ Page Language="C#" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="CMS.DataEngine" %>
<%@ Import Namespace="CMS.ExtendedControls" %>
<%@ Import Namespace="CMS.GlobalHelper" %>
<%@ Import Namespace="CMS.SiteProvider" %>
<script runat="server">
    // File selector of EditableWebPartImage: for a query signed by QueryHelper.BuildQueryWithHash, the files directly in
    // "starting_path" with an extension of "allowed_extensions"; a click hands the file's ~/ path to the opener's
    // SelectImageProperty for the image "editor_clientid".
    protected void Page_Load(object sender, EventArgs e)
    {
        string[] values = Request.QueryString.AllKeys.Where(key => key != "hash").SelectMany(key => new[] { key, Request.QueryString[key] }).ToArray();
        if (!QueryHelper.BuildQueryWithHash(values).EndsWith("hash=" + QueryHelper.GetString("hash", "-")))
        {
            lblError.Text = ResHelper.GetString("SelectFileOrFolder.BadHash");
            return;
        }
        string path = QueryHelper.GetString("starting_path", "~/").TrimEnd('/');
        string[] extensions = QueryHelper.GetString("allowed_extensions", "").ToLowerInvariant().Split(';');
        string directory = Server.MapPath(path);
        var files = Directory.Exists(directory) ? Directory.GetFiles(directory).Select(Path.GetFileName).Where(name => extensions.Contains(Path.GetExtension(name).TrimStart('.').ToLowerInvariant())) : new string[0];
        string select = "window.opener.SelectImageProperty(" + ScriptHelper.GetString(QueryHelper.GetString("editor_clientid", ""), true) + ", {0}); window.close(); return false;";
        foreach (string name in files.OrderBy(name => name))
        {
            ltlFiles.Text += "<li><a href=\"#\" onclick=\"" + HTMLHelper.HTMLEncode(String.Format(select, ScriptHelper.GetString(path + "/" + name, true))) + "\">" + HTMLHelper.HTMLEncode(name) + "</a></li>";
        }
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Select file</title></head>
<body>
    <asp:Label ID="lblError" runat="server" CssClass="ErrorLabel" />
    <ul><asp:Literal ID="ltlFiles" runat="server" /></ul>
</body>
</html>
