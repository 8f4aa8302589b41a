/*
 * Tests three steps of LinuxIsoCreator, each in a fresh temporary folder that the constructor
 * creates and Dispose deletes. Private static steps are reached through reflection by name, so
 * renaming one or changing its parameters breaks these tests at run time, not at compile time. One
 * test checks that CreateLinuxISO stops early without the plug-in. One checks where the user's
 * bundle script ends up for each custom-script mode. The last builds an image from a minimal boot
 * tree and reads its boot record.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using LinuxIsoCreation;
using PluginPayload;
using Utilities.BRIVOVO;
using Xunit;

namespace LinuxIsoCreation.Tests
{
    public class LinuxIsoCreatorTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own folder; the "N"
        /// format gives 32 hex digits without dashes.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public LinuxIsoCreatorTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            // The recursive delete removes everything the test wrote, and it throws if a file in
            // the tree is still held open.
            Directory.Delete(m_dir, true);
        }

        private static object Invoke(string method, params object[] args)
        {
            // GetMethod returns null when no non-public static method has this name, and the
            // chained Invoke then throws NullReferenceException. An exception raised inside the
            // method arrives wrapped in TargetInvocationException.
            return typeof(LinuxIsoCreator).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
        }

        [Fact]
        public void CreateLinuxISO_WizardCallWithoutPlugin_Fails()
        {
            // The export wizard calls without a progress reporter; the DTK plug-in comes first.
            Payload.LocalPayloadRoot = m_dir;
            // The ref error string starts empty, so any text in it afterwards came from the call.
            string strError = "";

            // A null progress reporter and the NA script mode match what the wizard passes.
            bool created = LinuxIsoCreator.CreateLinuxISO(null, BRIVOVOUtilities.enumCustomScript.NA, m_dir, null, null, ref strError);

            Assert.False(created);
            // The assertion compares the whole message, so any change to its wording fails this
            // test.
            Assert.Equal("Plug-in needed for ISO creation is corrupt or missing.", strError);
        }

        [Theory]
        [InlineData(BRIVOVOUtilities.enumCustomScript.Replace, "custom", false)]
        [InlineData(BRIVOVOUtilities.enumCustomScript.Parameter, "default", true)]
        public void ReplaceOrAppendCustomBundleScript_PlacesTheUsersScript(BRIVOVOUtilities.enumCustomScript mode, string applyScript, bool copiedBeside)
        {
            string lormetoFiles = Path.Combine(m_dir, "iso", "lormeto_files");
            Directory.CreateDirectory(lormetoFiles);
            File.WriteAllText(Path.Combine(lormetoFiles, "apply_bundles.sh"), "default");
            string custom = Path.Combine(m_dir, "my_bundles.sh");
            File.WriteAllText(custom, "custom");
            // The array is kept in a variable because MethodBase.Invoke writes a by-ref
            // parameter's final value back into it. args[3] is the error string.
            object[] args = { Path.Combine(m_dir, "iso"), custom, mode, "" };

            Assert.True((bool)Invoke("ReplaceOrAppendCustomBundleScript", args));

            // An error string still empty after the call means the step reported no failure.
            Assert.Equal("", args[3]);
            // With Replace, apply_bundles.sh now holds the user's text and no my_bundles.sh is
            // left beside it. With Parameter, apply_bundles.sh keeps "default" and the user's file
            // is copied into lormeto_files under its own name.
            Assert.Equal(applyScript, File.ReadAllText(Path.Combine(lormetoFiles, "apply_bundles.sh")));
            Assert.Equal(copiedBeside, File.Exists(Path.Combine(lormetoFiles, "my_bundles.sh")));
        }

        [Fact]
        public void MakeISOAtLocation_WritesBootableImage()
        {
            // The plug-in check stops CreateLinuxISO on this host before the image step (the
            // signature check needs wintrust.dll), so the step is run directly on a small tree.
            string isoDir = Path.Combine(m_dir, "iso");
            Directory.CreateDirectory(Path.Combine(isoDir, "isolinux"));
            // A boot file of one 2048-byte sector of zeros is enough for the step to embed.
            File.WriteAllBytes(Path.Combine(isoDir, "isolinux", "isolinux.bin"), new byte[2048]);
            Directory.CreateDirectory(Path.Combine(isoDir, "lormeto_files"));
            File.WriteAllText(Path.Combine(isoDir, "lormeto_files", "apply_bundles.sh"), "#!/bin/sh\n");
            // The space in the output folder's name checks that such a path reaches the image step
            // whole.
            Directory.CreateDirectory(Path.Combine(m_dir, "out dir"));
            string iso = Path.Combine(m_dir, "out dir", "linuxIso.iso");

            // The arguments are the source tree, the output file, and the boot file and boot
            // catalog given relative to the tree with forward slashes.
            bool made = (bool)Invoke("MakeISOAtLocation", isoDir, iso, "isolinux/isolinux.bin", "isolinux/boot.catalog");

            Assert.True(made);
            // ISO 9660 sectors are 2048 bytes. The volume descriptor at sector 17 holds the boot
            // system identifier at byte 7, whose first 23 characters name the El Torito
            // specification.
            byte[] image = File.ReadAllBytes(iso);
            // Sector 17 holds the El Torito boot record that makes the image bootable.
            Assert.Equal("EL TORITO SPECIFICATION", Encoding.ASCII.GetString(image, 17 * 2048 + 7, 23));
            // The file name turns up in the raw directory records, showing that the tree's files
            // were written into the image.
            Assert.Contains("apply_bundles.sh", Encoding.ASCII.GetString(image));
        }
    }
}
