using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace TELTETEC.Definition.Codegeneration
{
    /// <summary>
    /// Turns an ASP.NET web site folder (pages with CodeFile=, code in App_Code) into a web application
    /// project that Visual Studio opens: WebSite.csproj and WebSite.sln in the site root. Files are listed
    /// as the update form lists new files; pages point at their code-behind (CodeBehind=) and get designer
    /// files declaring their server controls; App_Code becomes Old_App_Code, as ASP.NET would otherwise
    /// compile its classes a second time at run time.
    /// </summary>
    public static class ConverterWebsiteToApplication
    {
        const string ProjectFileName = "WebSite.csproj";
        const string SolutionFileName = "WebSite.sln";
        const string CSharpProjectType = "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}";
        const string WebApplicationProjectType = "{349c5851-65df-11da-9384-00065b846f21}";

        static readonly string[] contentExtensions = { ".png", ".jpg", ".js", ".css", ".cshtml", ".gif", ".htm", ".html", ".swf", ".xml", ".txt", ".config", ".json", ".definition", ".asax", ".ashx", ".asmx" };
        static readonly string[] pageExtensions = { ".aspx", ".ascx", ".master" };
        static readonly string[] frameworkReferences = { "Microsoft.CSharp", "System", "System.Configuration", "System.Core", "System.Data", "System.Drawing", "System.Web", "System.Web.Extensions", "System.Web.Services", "System.Xml", "System.Xml.Linq" };
        static readonly string[] htmlControls = { "form=HtmlForm", "head=HtmlHead", "title=HtmlTitle", "a=HtmlAnchor", "img=HtmlImage", "select=HtmlSelect", "textarea=HtmlTextArea", "table=HtmlTable", "tr=HtmlTableRow", "td=HtmlTableCell", "th=HtmlTableCell", "link=HtmlLink", "meta=HtmlMeta", "button=HtmlButton", "iframe=HtmlIframe",
            "input:hidden=HtmlInputHidden", "input:checkbox=HtmlInputCheckBox", "input:radio=HtmlInputRadioButton", "input:file=HtmlInputFile", "input:image=HtmlInputImage", "input:password=HtmlInputPassword", "input:submit=HtmlInputSubmit", "input:reset=HtmlInputReset", "input:button=HtmlInputButton", "input=HtmlInputText" };
        static readonly string[] ajaxControls = { "ScriptManager", "ScriptManagerProxy", "UpdatePanel", "UpdateProgress", "Timer" };

        static readonly Regex pageDirective = new Regex(@"<%@\s*(Page|Control|Master)\b[^%]*%>", RegexOptions.IgnoreCase);
        static readonly Regex codeFile = new Regex(@"\bCode(File|Behind)(\s*=)", RegexOptions.IgnoreCase);
        static readonly Regex serverTag = new Regex(@"<(\w+)(?::(\w+))?\s([^>]*?\brunat\s*=\s*[""']?server\b[^>]*)>", RegexOptions.IgnoreCase);
        static readonly Regex registration = new Regex(@"<%@\s*Register\b[^%]*%>|<add\s[^>]*\btagPrefix\s*=[^>]*>", RegexOptions.IgnoreCase);

        /// <summary>
        /// Converts the web site in sitePath. With overwrite, an existing WebSite.csproj, WebSite.sln and
        /// page designer files are replaced; without it, an existing project or solution file stops the
        /// conversion before anything is changed.
        /// </summary>
        public static void Convert(string sitePath, bool overwrite)
        {
            if (string.IsNullOrEmpty(sitePath) || !Directory.Exists(sitePath))
                throw new DirectoryNotFoundException("The website folder \"" + sitePath + "\" does not exist.");
            string root = Path.GetFullPath(sitePath).TrimEnd('\\', '/');
            string projectPath = Path.Combine(root, ProjectFileName);
            string solutionPath = Path.Combine(root, SolutionFileName);
            if (!overwrite)
                foreach (string path in new[] { projectPath, solutionPath })
                    if (File.Exists(path)) throw new IOException("\"" + path + "\" already exists.");
            string appCode = Path.Combine(root, "App_Code"), oldAppCode = Path.Combine(root, "Old_App_Code");
            if (Directory.Exists(appCode) && Directory.Exists(oldAppCode))
                throw new IOException("App_Code can not be renamed to Old_App_Code: \"" + oldAppCode + "\" already exists.");

            List<string> files = new List<string>();
            Dictionary<string, string> references = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
            {
                string rel = file.Substring(root.Length + 1).Replace('/', '\\');
                string first = rel.Split('\\')[0];
                string ext = Path.GetExtension(file).ToLower();
                if (first.Equals("bin", StringComparison.OrdinalIgnoreCase))
                {
                    // The Bin folder's assemblies, not the project's own build output.
                    string name = Path.GetFileNameWithoutExtension(file);
                    if (ext == ".dll" && rel.LastIndexOf('\\') == first.Length && name != "WebSite" && !references.ContainsKey(name)) references[name] = rel;
                }
                else if (!first.Equals("obj", StringComparison.OrdinalIgnoreCase) && !rel.Split('\\').Any(s => s.StartsWith("."))
                    && ext != ".sln" && ext != ".csproj" && ext != ".user" && ext != ".suo")
                {
                    files.Add(first.Equals("App_Code", StringComparison.OrdinalIgnoreCase) ? "Old_App_Code" + rel.Substring(first.Length) : rel);
                }
            }
            if (!files.Any(f => f.Equals("Web.config", StringComparison.OrdinalIgnoreCase) || pageExtensions.Contains(Path.GetExtension(f).ToLower())))
                throw new InvalidOperationException("\"" + root + "\" is not a website folder: it holds no Web.config and no pages.");
            files.Sort(StringComparer.OrdinalIgnoreCase);

            // Pages with a code file: markup read before anything is written.
            Dictionary<string, string> pages = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string rel in files.Where(f => pageExtensions.Contains(Path.GetExtension(f).ToLower())))
            {
                string markup = File.ReadAllText(Path.Combine(root, rel.Replace('\\', Path.DirectorySeparatorChar)));
                Match directive = pageDirective.Match(markup);
                if (directive.Success && codeFile.IsMatch(directive.Value)) pages[rel] = markup;
            }

            StringBuilder items = new StringBuilder();
            HashSet<string> listed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            HashSet<string> present = new HashSet<string>(files, StringComparer.OrdinalIgnoreCase);
            foreach (string rel in files)
            {
                if (listed.Contains(rel)) continue;
                string ext = Path.GetExtension(rel).ToLower();
                string fileName = Path.GetFileName(rel.Replace('\\', Path.DirectorySeparatorChar));
                if (pages.ContainsKey(rel))
                {
                    if (present.Contains(rel + ".cs"))
                    {
                        items.AppendLine("    <Compile Include=\"" + escape(rel) + ".cs\">");
                        items.AppendLine("      <DependentUpon>" + escape(fileName) + "</DependentUpon>");
                        items.AppendLine("      <SubType>ASPXCodeBehind</SubType>");
                        items.AppendLine("    </Compile>");
                    }
                    items.AppendLine("    <Compile Include=\"" + escape(rel) + ".designer.cs\">");
                    items.AppendLine("      <DependentUpon>" + escape(fileName) + "</DependentUpon>");
                    items.AppendLine("    </Compile>");
                    items.AppendLine("    <Content Include=\"" + escape(rel) + "\" />");
                    listed.Add(rel + ".cs");
                    listed.Add(rel + ".designer.cs");
                }
                else if (contentExtensions.Contains(ext) || pageExtensions.Contains(ext))
                    items.AppendLine("    <Content Include=\"" + escape(rel) + "\" />");
                else if (ext == ".cs")
                    items.AppendLine("    <Compile Include=\"" + escape(rel) + "\">" + Environment.NewLine + "    </Compile>");
                else
                    items.AppendLine("    <None Include=\"" + escape(rel) + "\" />");
            }

            StringBuilder refs = new StringBuilder();
            foreach (string name in frameworkReferences.Where(n => !references.ContainsKey(n)))
                refs.AppendLine("    <Reference Include=\"" + name + "\" />");
            foreach (KeyValuePair<string, string> reference in references)
            {
                refs.AppendLine("    <Reference Include=\"" + escape(reference.Key) + "\">");
                refs.AppendLine("      <HintPath>" + escape(reference.Value) + "</HintPath>");
                refs.AppendLine("    </Reference>");
            }

            string webConfig = Path.Combine(root, "Web.config");
            string webConfigText = File.Exists(webConfig) ? File.ReadAllText(webConfig) : "";
            Match framework = Regex.Match(webConfigText, @"\btargetFramework\s*=\s*""(\d+(\.\d+)*)""");
            string projectGuid = "{" + Guid.NewGuid().ToString().ToUpper() + "}";
            write(projectPath, "project file", string.Format(projectTemplate, projectGuid, framework.Success ? framework.Groups[1].Value : "4.5.1", refs, items,
                WebApplicationProjectType, new Random().Next(10000, 60000)));
            write(solutionPath, "solution file", string.Format(solutionTemplate, CSharpProjectType, projectGuid));

            if (Directory.Exists(appCode)) Directory.Move(appCode, oldAppCode);

            // Pages point at their code-behind and get designer files declaring their server controls.
            Dictionary<string, string> prefixes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            Dictionary<string, string> userControls = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (KeyValuePair<string, string> page in pages)
            {
                string path = Path.Combine(root, page.Key.Replace('\\', Path.DirectorySeparatorChar));
                Match directive = pageDirective.Match(page.Value);
                string converted = codeFile.Replace(directive.Value, "CodeBehind$2");
                if (converted != directive.Value)
                    File.WriteAllText(path, page.Value.Substring(0, directive.Index) + converted + page.Value.Substring(directive.Index + directive.Length), Encoding.UTF8);
                string designer = path + ".designer.cs";
                if (overwrite || !File.Exists(designer))
                {
                    string inherits = attribute(directive.Value, "Inherits");
                    if (inherits == null) throw new InvalidOperationException("\"" + path + "\" names no Inherits class.");
                    write(designer, "designer file", designerCode(root, page.Value, webConfigText, inherits, prefixes, userControls));
                }
            }
        }

        static string designerCode(string root, string markup, string webConfigText, string inherits, Dictionary<string, string> prefixes, Dictionary<string, string> userControls)
        {
            markup = Regex.Replace(markup, "<%--.*?--%>", "", RegexOptions.Singleline);
            prefixes.Clear();
            foreach (Match reg in registration.Matches(webConfigText + markup))
            {
                string prefix = attribute(reg.Value, "TagPrefix"), ns = attribute(reg.Value, "Namespace"), src = attribute(reg.Value, "Src"), tagName = attribute(reg.Value, "TagName");
                if (prefix == null) continue;
                if (ns != null) prefixes[prefix] = ns;
                if (src != null && tagName != null && !userControls.ContainsKey(prefix + ":" + tagName))
                {
                    string control = Path.Combine(root, src.TrimStart('~', '/', '\\').Replace('/', Path.DirectorySeparatorChar).Replace('\\', Path.DirectorySeparatorChar));
                    Match directive = File.Exists(control) ? pageDirective.Match(File.ReadAllText(control)) : Match.Empty;
                    userControls[prefix + ":" + tagName] = (directive.Success ? attribute(directive.Value, "Inherits") : null) ?? "System.Web.UI.UserControl";
                }
            }
            StringBuilder fields = new StringBuilder();
            HashSet<string> names = new HashSet<string>();
            foreach (Match tag in serverTag.Matches(markup))
            {
                Match id = Regex.Match(tag.Groups[3].Value, @"(?<![\w-])id\s*=\s*[""']?(\w+)", RegexOptions.IgnoreCase);
                string prefix = tag.Groups[1].Value, name = tag.Groups[2].Value, type;
                if (!id.Success || !names.Add(id.Groups[1].Value)) continue;
                if (name == "")
                {
                    string key = prefix.ToLower() + (prefix.ToLower() == "input" ? ":" + (attribute(tag.Groups[3].Value, "type") ?? "text").ToLower() : "");
                    string html = htmlControls.FirstOrDefault(h => h.StartsWith(key + "=")) ?? htmlControls.FirstOrDefault(h => h.StartsWith(prefix.ToLower() + "="));
                    type = "System.Web.UI.HtmlControls." + (html == null ? "HtmlGenericControl" : html.Substring(html.IndexOf('=') + 1));
                }
                else if (prefix.Equals("asp", StringComparison.OrdinalIgnoreCase))
                {
                    if (name.Equals("Content", StringComparison.OrdinalIgnoreCase)) continue;
                    type = (ajaxControls.Contains(name) ? "System.Web.UI." : "System.Web.UI.WebControls.") + name;
                }
                else if (userControls.ContainsKey(prefix + ":" + name)) type = userControls[prefix + ":" + name];
                else type = prefixes.ContainsKey(prefix) ? prefixes[prefix] + "." + name : "System.Web.UI.Control";
                fields.AppendLine("        protected global::" + type + " " + id.Groups[1].Value + ";");
            }
            int dot = inherits.LastIndexOf('.');
            string code = "    partial class " + inherits.Substring(dot + 1) + Environment.NewLine + "    {" + Environment.NewLine + fields + "    }" + Environment.NewLine;
            if (dot < 0) code = Regex.Replace(code, "^    ", "", RegexOptions.Multiline);
            return "//------------------------------------------------------------------------------" + Environment.NewLine +
                "// <auto-generated>" + Environment.NewLine + "//     The page's server controls, written by the website to web application conversion." + Environment.NewLine +
                "// </auto-generated>" + Environment.NewLine + "//------------------------------------------------------------------------------" + Environment.NewLine + Environment.NewLine +
                (dot < 0 ? code : "namespace " + inherits.Substring(0, dot) + Environment.NewLine + "{" + Environment.NewLine + code + "}" + Environment.NewLine);
        }

        static string attribute(string tag, string name)
        {
            Match m = Regex.Match(tag, @"(?<![\w-])" + name + @"\s*=\s*(""([^""]*)""|'([^']*)'|([^\s""'>%]+))", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[2].Value + m.Groups[3].Value + m.Groups[4].Value : null;
        }

        /// <summary>
        /// A path as an MSBuild item in XML: MSBuild's special characters %-escaped, then XML-escaped.
        /// </summary>
        static string escape(string path)
        {
            foreach (char c in "%$@;'*?") path = path.Replace(c.ToString(), "%" + ((int)c).ToString("X2"));
            return path.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        static void write(string path, string what, string text)
        {
            try
            {
                File.WriteAllText(path, text, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                throw new IOException("The " + what + " \"" + path + "\" could not be written: " + ex.Message, ex);
            }
        }

        const string projectTemplate = @"<?xml version=""1.0"" encoding=""utf-8""?>
<Project ToolsVersion=""12.0"" DefaultTargets=""Build"" xmlns=""http://schemas.microsoft.com/developer/msbuild/2003"">
  <Import Project=""$(MSBuildExtensionsPath)\$(MSBuildToolsVersion)\Microsoft.Common.props"" Condition=""Exists('$(MSBuildExtensionsPath)\$(MSBuildToolsVersion)\Microsoft.Common.props')"" />
  <PropertyGroup>
    <Configuration Condition="" '$(Configuration)' == '' "">Debug</Configuration>
    <Platform Condition="" '$(Platform)' == '' "">AnyCPU</Platform>
    <ProjectGuid>{0}</ProjectGuid>
    <ProjectTypeGuids>{4};{{fae04ec0-301f-11d3-bf4b-00c04f79efbc}}</ProjectTypeGuids>
    <OutputType>Library</OutputType>
    <RootNamespace>WebSite</RootNamespace>
    <AssemblyName>WebSite</AssemblyName>
    <TargetFrameworkVersion>v{1}</TargetFrameworkVersion>
    <UseIISExpress>true</UseIISExpress>
  </PropertyGroup>
  <PropertyGroup Condition="" '$(Configuration)|$(Platform)' == 'Debug|AnyCPU' "">
    <DebugSymbols>true</DebugSymbols>
    <DebugType>full</DebugType>
    <Optimize>false</Optimize>
    <OutputPath>bin\</OutputPath>
    <DefineConstants>DEBUG;TRACE</DefineConstants>
  </PropertyGroup>
  <PropertyGroup Condition="" '$(Configuration)|$(Platform)' == 'Release|AnyCPU' "">
    <DebugType>pdbonly</DebugType>
    <Optimize>true</Optimize>
    <OutputPath>bin\</OutputPath>
    <DefineConstants>TRACE</DefineConstants>
  </PropertyGroup>
  <ItemGroup>
{2}  </ItemGroup>
  <ItemGroup>
{3}  </ItemGroup>
  <PropertyGroup>
    <VisualStudioVersion Condition=""'$(VisualStudioVersion)' == ''"">10.0</VisualStudioVersion>
    <VSToolsPath Condition=""'$(VSToolsPath)' == ''"">$(MSBuildExtensionsPath32)\Microsoft\VisualStudio\v$(VisualStudioVersion)</VSToolsPath>
  </PropertyGroup>
  <Import Project=""$(MSBuildBinPath)\Microsoft.CSharp.targets"" />
  <Import Project=""$(VSToolsPath)\WebApplications\Microsoft.WebApplication.targets"" Condition=""'$(VSToolsPath)' != ''"" />
  <ProjectExtensions>
    <VisualStudio>
      <FlavorProperties GUID=""{4}"">
        <WebProjectProperties>
          <UseIIS>True</UseIIS>
          <AutoAssignPort>True</AutoAssignPort>
          <DevelopmentServerPort>{5}</DevelopmentServerPort>
          <DevelopmentServerVPath>/</DevelopmentServerVPath>
          <IISUrl>http://localhost:{5}/</IISUrl>
        </WebProjectProperties>
      </FlavorProperties>
    </VisualStudio>
  </ProjectExtensions>
</Project>
";

        const string solutionTemplate = @"
Microsoft Visual Studio Solution File, Format Version 12.00
# Visual Studio 2013
VisualStudioVersion = 12.0.30110.0
MinimumVisualStudioVersion = 10.0.40219.1
Project(""{0}"") = ""WebSite"", ""WebSite.csproj"", ""{1}""
EndProject
Global
	GlobalSection(SolutionConfigurationPlatforms) = preSolution
		Debug|Any CPU = Debug|Any CPU
		Release|Any CPU = Release|Any CPU
	EndGlobalSection
	GlobalSection(ProjectConfigurationPlatforms) = postSolution
		{1}.Debug|Any CPU.ActiveCfg = Debug|Any CPU
		{1}.Debug|Any CPU.Build.0 = Debug|Any CPU
		{1}.Release|Any CPU.ActiveCfg = Release|Any CPU
		{1}.Release|Any CPU.Build.0 = Release|Any CPU
	EndGlobalSection
	GlobalSection(SolutionProperties) = preSolution
		HideSolutionNode = FALSE
	EndGlobalSection
EndGlobal
";
    }
}
