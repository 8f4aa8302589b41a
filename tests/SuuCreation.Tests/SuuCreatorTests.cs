using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using Moq;
using PluginPayload;
using RepositoryController.Objects;
using SuuCreation;
using Xunit;

namespace SuuCreation.Tests
{
    public class SuuCreatorTests : IDisposable
    {
        private delegate IStatus CreateSuuRepository(List<IBundle> bundles, ref IRepository repository, ref Dictionary<IBundle, IBundleValidation> reports);

        private readonly string m_dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public SuuCreatorTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        [Theory]
        // A bundle that failed the SUU check stops the export before the plug-in is looked for.
        [InlineData(false, "One or more bundles is not suitable for SUU export")]
        // Suitable bundles go on to the SUU plug-in; none is accepted in an empty payload folder.
        [InlineData(true, "Plugin needed for SUU creation is corrupt or missing.")]
        public void CreateSUUDirectory_WizardCall_StopsAtFirstFailingStep(bool bundleIsValid, string expectedError)
        {
            var validation = new Mock<IBundleValidation>();
            validation.SetupGet(v => v.BundleIsValid).Returns(bundleIsValid);
            var reports = new Dictionary<IBundle, IBundleValidation> { { new Mock<IBundle>().Object, validation.Object } };
            var controller = new Mock<IController>();
            controller.Setup(c => c.CreateSUURepository(It.IsAny<List<IBundle>>(), ref It.Ref<IRepository>.IsAny, ref It.Ref<Dictionary<IBundle, IBundleValidation>>.IsAny))
                .Returns(new CreateSuuRepository((List<IBundle> bundles, ref IRepository repository, ref Dictionary<IBundle, IBundleValidation> results) =>
                {
                    results = reports;
                    return new CommandStatus(eStatus.Success);
                }));
            Payload.LocalPayloadRoot = m_dir;
            string strError = "";

            // The export wizard calls without a progress reporter.
            bool created = SuuCreator.CreateSUUDirectory(Path.Combine(m_dir, "suu"), new List<IBundle>(), controller.Object, ref strError);

            Assert.False(created);
            Assert.Equal(expectedError, strError);
            controller.Verify(c => c.SaveAsFlattenedRepository(It.IsAny<string>(), It.IsAny<IRepository>(), ref It.Ref<IDownloadManager>.IsAny), Times.Never());
        }

        [Fact]
        public void MakeISOAtLocation_WritesJolietImageOfTheSuuFolder()
        {
            // The plug-in check stops CreateSUUISO on this host before the image step (the
            // signature check needs wintrust.dll), so the step is run directly.
            string suuDir = Path.Combine(m_dir, "suu");
            Directory.CreateDirectory(Path.Combine(suuDir, "repository"));
            File.WriteAllText(Path.Combine(suuDir, "repository", "Catalog.xml"), "<Manifest />");
            string iso = Path.Combine(m_dir, "SUU.iso");
            MethodInfo make = typeof(SuuCreator).GetMethod("MakeISOAtLocation", BindingFlags.NonPublic | BindingFlags.Static);

            bool made = (bool)make.Invoke(null, new object[] { suuDir, iso });

            Assert.True(made);
            byte[] image = File.ReadAllBytes(iso);
            // The primary volume descriptor (sector 16) holds the volume id at offset 40.
            Assert.Equal("CUSTOM_SUU", Encoding.ASCII.GetString(image, 16 * 2048 + 40, 10));
            // Joliet names are UCS-2, big-endian.
            Encoding bytes = Encoding.GetEncoding("ISO-8859-1");
            Assert.Contains(bytes.GetString(Encoding.BigEndianUnicode.GetBytes("Catalog.xml")), bytes.GetString(image));
        }
    }
}
