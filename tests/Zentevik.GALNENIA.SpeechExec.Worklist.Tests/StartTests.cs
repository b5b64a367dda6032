using System;
using System.IO;
using System.Reflection;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Worklist.Constants;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions.FlexNetExceptions;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing.Native;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    /// <summary>
    /// The start: command line, the licence checks and the refusal.
    /// </summary>
    public class StartTests : WorklistTestBase
    {
        [Fact]
        public void CheckLicense_WithoutHashFile_RefusesWithInvalidLicenseText()
        {
            string refusal = WorklistProgram.CheckLicense();

            Assert.Equal(CommonErrorStrings.SPX_E_INVALIDLICENSE, refusal);
            Assert.False(string.IsNullOrEmpty(refusal));
        }

        [Theory]
        [InlineData(new byte[0])]
        [InlineData(new byte[] { 4, 1, 2, 3, 4 })]
        [InlineData(new byte[] { 48, 0, 0, 0 })]
        public void CheckLicense_LibraryBesideWithWrongOrEmptyHashFile_Refuses(byte[] hashFile)
        {
            string dir = Path.GetDirectoryName(typeof(NewLicController).Assembly.Location);
            string library = Path.Combine(dir, "SENL.dll");
            string hash = Path.Combine(dir, "SENL.dat");
            File.WriteAllBytes(library, new byte[] { 1, 2, 3 });
            File.WriteAllBytes(hash, hashFile);
            try
            {
                Assert.Equal(CommonErrorStrings.SPX_E_INVALIDLICENSE, WorklistProgram.CheckLicense());
            }
            finally
            {
                File.Delete(library);
                File.Delete(hash);
            }
        }

        [Theory]
        [InlineData(new[] { "/activateselive:ACT-1", "/subscription:42", "/extra1:user" }, "ACT-1", 42, "user", false)]
        [InlineData(new[] { "/h" }, null, 0, null, true)]
        [InlineData(new[] { "/hx", "/subscription:abc" }, null, 0, null, false)]
        public void CommandLine_SwitchesAsWholeTokensAndValues(string[] args, string activationId, int subscription, string user, bool hidden)
        {
            var commandLine = new CommandLine(args);

            Assert.Equal(activationId, commandLine.ActivationId);
            Assert.Equal(subscription, commandLine.SubscriptionId);
            Assert.Equal(user, commandLine.UserInfo);
            Assert.Equal(hidden, commandLine.IsHidden);
        }

        [Fact]
        public void LicensingLibrary_StandInRefusesInitializationAndHandle()
        {
            var library = new CommonLibrary();

            var init = Assert.Throws<FlexNetInitializationFailedException>(() => library.InitializeLibrary());
            var open = Assert.Throws<FlexNetInitializationFailedException>(() => library.OpenHandle(NewLic.Enums.ActivationModes.Application));

            Assert.Equal(FlexNetErrorStrings.FlexNetInitResultServiceNotAvailable, init.LocalizedMessage);
            Assert.Equal(Strings.ErrorLicensingServiceNotFound, open.LocalizedMessage);
        }
    }
}
