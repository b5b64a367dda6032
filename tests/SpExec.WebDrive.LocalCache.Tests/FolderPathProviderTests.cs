/*
 * Checks where LocalCacheFolderPathProvider puts files. The cache database goes under a per-role
 * folder of the local application data folder. Cache item paths are built from subscription, web
 * folder and hierarchy. An enum value outside the role type is rejected when the provider is
 * constructed.
 */
using System;
using System.IO;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;

namespace SpExec.WebDrive.LocalCache.Tests
{
    public class FolderPathProviderTests
    {
        [Theory]
        [InlineData(WorklistAppType.Author, true, "D")]
        [InlineData(WorklistAppType.Transcriptionist, true, "T")]
        [InlineData(WorklistAppType.Both, true, "PD")]
        [InlineData(WorklistAppType.Both, false, "PT")]
        public void DatabaseLiesInTheFolderOfTheRole(WorklistAppType appType, bool isAuthor, string roleFolder)
        {
            // For Both, isAuthor picks between the two role folders; the Author and
            // Transcriptionist rows are only checked with isAuthor true.
            string path = new LocalCacheFolderPathProvider(appType, isAuthor).GetLocalCacheDbFilePath();

            // DoNotVerify returns the path even when the folder is missing, so the expectation
            // holds on a machine that lacks it.
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify);
            Assert.Equal(Path.Combine(appData, @"Zentevik Speech\SpeechExec", roleFolder, @"SpeechDrive\Cache\WebDriveLocalCache86.sdf"), path);
        }

        [Theory]
        [InlineData("", "a.xml")]
        [InlineData("Sub", "Sub/a.xml")]
        public void CacheFileLiesInTheFolderOfSubscriptionWebFolderAndHierarchy(string hierarchy, string tail)
        {
            var provider = new LocalCacheFolderPathProvider(WorklistAppType.Author, true);
            Guid folder = Guid.NewGuid();

            string path = provider.GetLocalPathForCacheItem(42, folder, hierarchy, "a.xml");

            // With subscription 42 and hierarchy "Sub", the path is dictations root, then "42",
            // then the GUID string, then "Sub\a.xml" on Windows; an empty hierarchy puts the file
            // directly in the GUID folder.
            string expected = Path.Combine(provider.GetLocalCacheDictationsRootFolder(), "42", folder.ToString(), tail.Replace('/', Path.DirectorySeparatorChar));
            Assert.Equal(expected, path);
        }

        [Fact]
        public void UnknownRoleIsRefused()
        {
            // The refusal must come from the constructor itself, not from a later path call.
            Assert.Throws<InvalidOperationException>(() => new LocalCacheFolderPathProvider((WorklistAppType)99, true));
        }
    }
}
