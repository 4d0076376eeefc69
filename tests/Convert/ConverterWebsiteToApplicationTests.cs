/*
 * Checks ConverterWebsiteToApplication.Convert on a small website the constructor writes into a
 * fresh temporary folder. The site has CodeFile pages, a master page, a user control, a page with
 * inline script, App_Code source, static files and a Bin assembly. The first test reads back
 * WebSite.csproj, the rewritten directives, the generated designer files and WebSite.sln. The
 * second test shows that a failure to write the project leaves the pages and App_Code as they
 * were, and that an existing solution is refused when the flag is false.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TELTETEC.Definition.Codegeneration;
using Xunit;

// Not "...Tests.Convert": that namespace would hide System.Convert in the other test namespaces.
namespace TELTETEC.Tests.Conversion
{
    public class ConverterWebsiteToApplicationTests : IDisposable
    {
        readonly string _site = Path.Combine(Path.GetTempPath(), "convert_" + Guid.NewGuid().ToString("N"));

        public ConverterWebsiteToApplicationTests()
        {
            put("Web.config", "<configuration><system.web><compilation targetFramework=\"4.5.1\" /></system.web></configuration>");
            // The Label, the registered Menu control and the server-side div become the designer
            // fields checked below.
            put("Default.aspx", "<%@ Page Language=\"C#\" MasterPageFile=\"~/Site.master\" CodeFile=\"Default.aspx.cs\" Inherits=\"Site.DefaultPage\" %>\n" +
                "<%@ Register TagPrefix=\"uc\" TagName=\"Menu\" Src=\"~/Controls/Menu.ascx\" %>\n" +
                "<asp:Content ID=\"c1\" ContentPlaceHolderID=\"main\" runat=\"server\"><asp:Label ID=\"lblTitle\" runat=\"server\" />" +
                "<uc:Menu ID=\"menu\" runat=\"server\" /><div id=\"box\" runat=\"server\"></div></asp:Content>");
            put("Default.aspx.cs", "namespace Site { public partial class DefaultPage : System.Web.UI.Page { } }");
            put("Site.master", "<%@ Master Language=\"C#\" CodeFile=\"Site.master.cs\" Inherits=\"SiteMaster\" %><form id=\"form1\" runat=\"server\"></form>");
            put("Site.master.cs", "public partial class SiteMaster : System.Web.UI.MasterPage { }");
            put("Controls/Menu.ascx", "<%@ Control Language=\"C#\" CodeFile=\"Menu.ascx.cs\" Inherits=\"Controls_Menu\" %>");
            put("Controls/Menu.ascx.cs", "public partial class Controls_Menu : System.Web.UI.UserControl { }");
            // This page has no CodeFile, so it gets no code-behind items and stays plain Content.
            put("Inline.aspx", "<%@ Page Language=\"C#\" %><script runat=\"server\"></script>");
            put("App_Code/Helper.cs", "public static class Helper { }");
            put("css/site.css", "body { }");
            put("favicon.ico", "ico");
            put("Bin/Lib.dll", "dll");
        }

        void put(string rel, string text)
        {
            string path = Path.Combine(_site, rel);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        string read(string rel) => File.ReadAllText(Path.Combine(_site, rel));

        public void Dispose() => Directory.Delete(_site, true);

        [Fact]
        public void Convert_WritesProjectAndSolution_PagesPointAtCodeBehind()
        {
            ConverterWebsiteToApplication.Convert(_site, true);

            XDocument project = XDocument.Parse(read("WebSite.csproj"));
            XNamespace ns = project.Root.Name.Namespace;
            Assert.Contains("{349c5851-65df-11da-9384-00065b846f21}", project.Descendants(ns + "ProjectTypeGuids").Single().Value);
            // References are left out, so only file items (Content, Compile, None) are counted.
            var items = project.Root.Elements(ns + "ItemGroup").Elements().Where(e => e.Name != ns + "Reference").ToList();
            var includes = items.Select(e => (string)e.Attribute("Include")).ToList();
            // No file may be listed twice, ignoring case.
            Assert.Equal(includes.Count, includes.Distinct(StringComparer.OrdinalIgnoreCase).Count());
            string kind(string rel) => items.Single(e => (string)e.Attribute("Include") == rel).Name.LocalName;
            string parent(string rel) => (string)items.Single(e => (string)e.Attribute("Include") == rel).Element(ns + "DependentUpon");
            foreach (string page in new[] { "Default.aspx", "Site.master", "Controls\\Menu.ascx" })
            {
                Assert.Equal("Content", kind(page));
                Assert.Equal("Compile", kind(page + ".cs"));
                Assert.Equal("Compile", kind(page + ".designer.cs"));
                // DependentUpon holds only the file name, so Controls\Menu.ascx.cs depends on
                // "Menu.ascx".
                Assert.Equal(Path.GetFileName(page.Replace('\\', '/')), parent(page + ".cs"));
                Assert.Equal(Path.GetFileName(page.Replace('\\', '/')), parent(page + ".designer.cs"));
            }
            foreach (string content in new[] { "Inline.aspx", "Web.config", "css\\site.css" })
                Assert.Equal("Content", kind(content));
            Assert.Equal("None", kind("favicon.ico"));
            // App_Code is moved to Old_App_Code on disk and its sources are compiled from there.
            Assert.Equal("Compile", kind("Old_App_Code\\Helper.cs"));
            Assert.True(File.Exists(Path.Combine(_site, "Old_App_Code", "Helper.cs")));
            // The 14 items are 3 pages × 3 items, plus Inline.aspx, Web.config, site.css,
            // favicon.ico and Helper.cs. Bin\Lib.dll appears only as a reference HintPath.
            Assert.Equal(14, items.Count);
            Assert.Equal("Bin\\Lib.dll", project.Descendants(ns + "HintPath").Single().Value);

            // CodeFile becomes CodeBehind, and Inherits is kept unchanged.
            Assert.Contains("CodeBehind=\"Default.aspx.cs\" Inherits=\"Site.DefaultPage\"", read("Default.aspx"));
            Assert.DoesNotContain("CodeFile", read("Controls/Menu.ascx"));
            string designer = read("Default.aspx.designer.cs");
            Assert.Contains("namespace Site", designer);
            Assert.Contains("partial class DefaultPage", designer);
            Assert.Contains("global::System.Web.UI.WebControls.Label lblTitle;", designer);
            // A user control's field is typed by its Inherits class, prefixed with global::.
            Assert.Contains("global::Controls_Menu menu;", designer);
            Assert.Contains("global::System.Web.UI.HtmlControls.HtmlGenericControl box;", designer);
            Assert.Contains("HtmlForm form1;", read("Site.master.designer.cs"));

            string solution = read("WebSite.sln");
            string guid = project.Descendants(ns + "ProjectGuid").Single().Value;
            // The solution refers to the project by the same ProjectGuid written into the csproj.
            Assert.Contains("\"WebSite\", \"WebSite.csproj\", \"" + guid + "\"", solution);
        }

        [Fact]
        public void Convert_Fails_WhenProjectFileCannotBeWritten_OrExistsWithoutOverwrite()
        {
            // A directory at the project file's path makes writing the project fail.
            Directory.CreateDirectory(Path.Combine(_site, "WebSite.csproj"));
            var ex = Assert.Throws<IOException>(() => ConverterWebsiteToApplication.Convert(_site, true));
            Assert.Contains("project file", ex.Message);
            // The failure comes before any page is rewritten or App_Code is moved.
            Assert.Contains("CodeFile=", read("Default.aspx"));
            Assert.True(Directory.Exists(Path.Combine(_site, "App_Code")));

            Directory.Delete(Path.Combine(_site, "WebSite.csproj"));
            // Even an empty existing solution file is refused without overwrite.
            put("WebSite.sln", "");
            ex = Assert.Throws<IOException>(() => ConverterWebsiteToApplication.Convert(_site, false));
            Assert.Contains("already exists", ex.Message);
        }
    }
}
