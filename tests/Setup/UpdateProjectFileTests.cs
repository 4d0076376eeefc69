using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Xunit;

namespace TELTETEC.Tests.Setup
{
    // frmUpdateWebsite's edits of a web application's project file after an update (the files the
    // update added and removed, site-relative). The form is not shown: the edits use no form state.
    public class UpdateProjectFileTests
    {
        [Fact]
        public void ProjectFile_GainsNewFilesAndLosesRemovedOnes()
        {
            string proj = Path.GetTempFileName();
            File.WriteAllText(proj, "<Project>\r\n  <ItemGroup>\r\n    <Reference Include=\"Old\">\r\n      <HintPath>Bin\\Old.dll</HintPath>\r\n    </Reference>\r\n    <Content Include=\"old.htm\" />\r\n    <Compile Include=\"Old.cs\">\r\n      <SubType>Code</SubType>\r\n    </Compile>\r\n    <Content Include=\"keep.htm\" />\r\n  </ItemGroup>\r\n</Project>");
            // No constructor runs, so the form's controls never exist; this works only because the
            // edits read no form state.
            object form = FormatterServices.GetUninitializedObject(typeof(frmUpdateWebsite));
            // Both methods are private instance methods that take the project path and a list of
            // site-relative paths.
            Action<string, string[]> call = (name, files) => typeof(frmUpdateWebsite).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { proj, new List<string>(files) });
            try
            {
                call("deleteFilesFromProject", new[] { "Bin\\Old.dll", "old.htm", "Old.cs" });
                // keep.htm is already in the project and must not be listed twice, and Bin files
                // must not become project items.
                call("addFilesToProject", new[] { "Scripts\\new.js", "Pages\\Page.aspx", "keep.htm", "Bin\\New.dll" });
                string text = File.ReadAllText(proj);
                // This one check covers the Reference, its HintPath and Old.cs.
                Assert.DoesNotContain("Old", text);
                Assert.DoesNotContain("old.htm", text);
                Assert.Contains("<Content Include=\"keep.htm\" />", text);
                Assert.Equal(1, text.Split(new[] { "keep.htm" }, StringSplitOptions.None).Length - 1);
                Assert.Contains("<Content Include=\"Scripts\\new.js\" />", text);
                Assert.Contains("<Compile Include=\"Pages\\Page.aspx.cs\">", text);
                Assert.Contains("<Content Include=\"Pages\\Page.aspx\" />", text);
                Assert.DoesNotContain("New.dll", text);
            }
            finally { File.Delete(proj); }
        }
    }
}
