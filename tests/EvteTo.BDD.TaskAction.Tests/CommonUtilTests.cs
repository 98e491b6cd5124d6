/*
 * The tests check CommonUtil and MdtBasicInfo against the sample deployment share named by Folder.
 * They cover resolving a drive name to its folder, finding the OSOT prerequisites and the
 * installers, the input validators, and restoring saved checkbox choices. Tests that look up
 * installers first set the static CommonUtil.DeploymentPath, because the lookups read that shared
 * value and not a parameter. The extraction test also points the temp variable elsewhere and
 * restores it in finally.
 */
using System;
using System.IO;
using System.Windows.Forms;
using EvteTo.BDD.TaskAction.common;
using Xunit;
using static EvteTo.BDD.TaskAction.Tests.SampleShare;

namespace EvteTo.BDD.TaskAction.Tests
{
    public class CommonUtilTests
    {
        [Fact]
        public void TheShareRootIsResolvedFromTheDriveName()
        {
            // DS001 must resolve to the sample share's folder by both routes. An unknown drive
            // name gives null rather than an exception.
            Assert.Equal(Folder, MdtBasicInfo.CurrentDeploymentShareLocation("DS001"));
            Assert.Equal(Folder, CommonUtil.GetPsDriveLocalPath("DS001"));
            Assert.Null(CommonUtil.GetPsDriveLocalPath("DS404"));
        }

        [Fact]
        public void OsotPrerequisitesAreFoundInTheShare()
        {
            CommonUtil.DeploymentPath = Folder;
            Assert.True(CommonUtil.ValidateLGPO());
            Assert.True(CommonUtil.ValidateSdelete());
            // GetOsotVersion returns a file name and not a full path, so it is combined with the
            // share's EvteTo/OSOT folder before the existence check.
            Assert.True(File.Exists(Path.Combine(Folder, "EvteTo", "OSOT", CommonUtil.GetOsotVersion())));
        }

        /// <summary>
        /// Each refused case shows one rule. An address starting with 0 is refused, an octet of 256
        /// is over the limit, a leading hyphen is not allowed, and a single label with no dot and
        /// the empty string both fail.
        /// </summary>
        [Theory]
        [InlineData("192.168.1.10", true)]
        [InlineData("manager.example.com", true)]
        [InlineData("0.1.2.3", false)]
        [InlineData("1.2.3.256", false)]
        [InlineData("-manager.example.com", false)]
        [InlineData("manager", false)]
        [InlineData("", false)]
        public void ValidateFqdnTakesAnIpAddressOrADomainName(string address, bool valid)
        {
            Assert.Equal(valid, CommonUtil.ValidateFQDN(address));
        }

        /// <summary>
        /// Accepting +443 shows that a leading plus sign is parsed. The values 0 and 65536 sit just
        /// outside the range, and a minus sign or letters are refused.
        /// </summary>
        [Theory]
        [InlineData("1", true)]
        [InlineData("65535", true)]
        [InlineData("+443", true)]
        [InlineData("0", false)]
        [InlineData("65536", false)]
        [InlineData("-443", false)]
        [InlineData("port", false)]
        public void ValidatePortTakesOneTo65535(string port, bool valid)
        {
            Assert.Equal(valid, CommonUtil.ValidatePort(port));
        }

        /// <summary>
        /// The first long name has 64 characters and passes, while the second adds one more and
        /// fails, so 64 is the limit. A space is allowed, but a backslash or an asterisk is not.
        /// </summary>
        [Theory]
        [InlineData("local admin", true)]
        [InlineData("", false)]
        [InlineData("a234567890123456789012345678901234567890123456789012345678901234", true)]
        [InlineData("a2345678901234567890123456789012345678901234567890123456789012345", false)]
        [InlineData("domain\\admin", false)]
        [InlineData("admin*", false)]
        public void ValidateOsUserNameRefusesEmptyLongAndReservedCharacters(string name, bool valid)
        {
            Assert.Equal(valid, CommonUtil.ValidateOsUserName(name));
        }

        /// <summary>
        /// Passw0rd has eight characters with an upper-case letter, a lower-case letter and a
        /// digit. Pasw0rd has only seven characters. Each of the other three has only two of those
        /// classes, and eight spaces have none.
        /// </summary>
        [Theory]
        [InlineData("Passw0rd", true)]
        [InlineData("Pasw0rd", false)]
        [InlineData("passw0rd", false)]
        [InlineData("PASSW0RD", false)]
        [InlineData("Password", false)]
        [InlineData("        ", false)]
        public void ValidateOsPasswordNeedsEightCharactersOfThreeClasses(string password, bool valid)
        {
            Assert.Equal(valid, CommonUtil.ValidateOsPassword(password));
        }

        [Fact]
        public void ExtractEvteToToolsMsiFailsWhenTheInstallerExtractedNothing()
        {
            CommonUtil.DeploymentPath = Folder;
            var temp = Environment.GetEnvironmentVariable("temp");
            // Temp points at a new, empty folder beside the share so that no earlier extraction's
            // files can be found there. The original value is restored in finally for the tests
            // that follow.
            Environment.SetEnvironmentVariable("temp", Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(Folder), "empty-temp")).FullName);
            try
            {
                // The OSOT tool takes /s /x but extracts nothing, so the copy has no source.
                var error = Assert.Throws<Exception>(() => CommonUtil.ExtractEvteToToolsMsi(Path.Combine(Folder, "EvteTo", "OSOT", "EvteToHorizonOSOptimizationTool-x86_64-1.0_0.exe")));
                Assert.StartsWith("Failed to extract EvteTo Tools installer.", error.Message);
            }
            finally
            {
                Environment.SetEnvironmentVariable("temp", temp);
            }
        }

        [Fact]
        public void LoadLastCheckboxSelectionMatchesWholeTags()
        {
            var group = new GroupBox();
            group.Controls.AddRange(new Control[] { new CheckBox { Tag = "A", Checked = true }, new CheckBox { Tag = "AB" }, new CheckBox { Tag = "B" } });

            // Saved tags must match whole entries. A stays unchecked even though AB is in the
            // list, and it was checked before the call, so the saved list replaces the current
            // state rather than adding to it.
            CommonUtil.LoadLastCheckboxSelection("AB,B", group.Controls);

            Assert.Equal(new[] { false, true, true }, new[] { ((CheckBox)group.Controls[0]).Checked, ((CheckBox)group.Controls[1]).Checked, ((CheckBox)group.Controls[2]).Checked });
            // GetInstallFeature rebuilds the comma list from the checked boxes in control order,
            // which gives back the saved string.
            Assert.Equal("AB,B", CommonUtil.GetInstallFeature(group));
        }

        [Fact]
        public void ValidateExeInstallerMatchesTheVersionPrefix()
        {
            CommonUtil.DeploymentPath = Folder;
            // Version 1.0 picks the 1.0_0 build in the share's OSOT folder.
            Assert.Equal(Path.Combine(Folder, "EvteTo", "OSOT", "EvteToHorizonOSOptimizationTool-x86_64-1.0_0.exe"),
                CommonUtil.ValidateExeInstaller(SupportProduct.OSOT, "EvteToOSOptimizationTool", "1.0"));

            // Version 1.1 matches no file, so the result is null and exactly one warning, titled
            // Warning, is shown.
            Assert.Null(CommonUtil.ValidateExeInstaller(SupportProduct.OSOT, "EvteToOSOptimizationTool", "1.1"));
            Assert.Equal(new[] { "Warning" }, CloseWarnings(1));
        }

        [Fact]
        public void ValidateMsiInstallerMatchesAPartOfTheProductName()
        {
            CommonUtil.DeploymentPath = Folder;
            // A part of the product name is enough to match. The installer's full product name and
            // version come back through the out parameters.
            Assert.Equal(Path.Combine(Folder, "EvteTo", "AppVolumesAgent", "App Volumes Agent.msi"),
                CommonUtil.ValidateMsiInstaller(SupportProduct.AppVolumesAgent, "Volumes Agent", out var name, out var version));
            Assert.Equal("App Volumes Agent", name);
            Assert.Equal("4.10.0", version);

            // A name longer than the product's own name matches nothing and gives null.
            Assert.Null(CommonUtil.ValidateMsiInstaller(SupportProduct.AppVolumesAgent, "App Volumes Agent 5", out name, out version));
        }
    }
}
