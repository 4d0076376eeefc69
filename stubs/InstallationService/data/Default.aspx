<%@ Page Language="C#" %>
<%@ Assembly Name="System.IO.Compression, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" %>
<%@ Assembly Name="System.IO.Compression.FileSystem, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.IO.Compression" %>
<%-- Install script (ACTION=GETINSTALLSCRIPT): the setup program places it with teltetec.site in an
     IIS folder. Browsed, it expands the archive's files into the site (its own Default.aspx replaces
     this script), removes teltetec.site and opens the site. --%>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        string root = Server.MapPath("~/");
        string site = Path.Combine(root, "teltetec.site");
        if (!File.Exists(site))
        {
            Response.Write("teltetec.site was not found in " + Server.HtmlEncode(root));
            return;
        }
        using (ZipArchive zip = ZipFile.OpenRead(site))
        {
            foreach (ZipArchiveEntry entry in zip.Entries)
            {
                string target = Path.Combine(root, entry.FullName.Replace('\\', '/').TrimStart('/').Replace('/', Path.DirectorySeparatorChar));
                if (entry.FullName.EndsWith("/") || entry.FullName.EndsWith("\\"))
                {
                    Directory.CreateDirectory(target);
                    continue;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                entry.ExtractToFile(target, true);
            }
        }
        File.Delete(site);
        Response.Redirect("~/");
    }
</script>
