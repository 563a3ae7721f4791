using System;
using System.IO;

using Xunit;

using DotNetProvider = CMS.DirectoryProviderDotNet.DirectoryProvider;
using Win32Provider = CMS.DirectoryProviderWin32.DirectoryProvider;

namespace CMS.Tests
{
    /// <summary>
    /// Create, delete, copy and move folders and files with the two directory providers
    /// (038 over System.IO, 035 over msvcrt.dll, here through stubs/Msvcrt).
    /// </summary>
    public class DirectoryProviderTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "cms-dirs-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            try { Directory.Delete(root, true); } catch (IOException) { }
        }

        private string At(string relative) => Path.Combine(root, relative);

        // src/a.txt, src/sub/b.txt and an empty src/sub/deep, made through the provider.
        private string MakeSource(CMS.IDirectoryUtilities.IDirectoryProvider provider)
        {
            provider.CreateDirectory(At("src/sub/deep"));
            File.WriteAllText(At("src/a.txt"), "a");
            File.WriteAllText(At("src/sub/b.txt"), "b");
            return At("src");
        }

        // Copies src to copy and moves copy to moved, checking the content on the way.
        private void CopyAndMove(CMS.IDirectoryUtilities.IDirectoryProvider provider, string src)
        {
            Assert.True(Directory.Exists(At("src/sub/deep")));
            provider.CopyDirectory(src, At("copy"));
            Assert.Equal("a", File.ReadAllText(At("copy/a.txt")));
            Assert.Equal("b", File.ReadAllText(At("copy/sub/b.txt")));
            Assert.True(Directory.Exists(At("copy/sub/deep")));
            provider.MoveDirectory(At("copy"), At("moved"));
            Assert.False(Directory.Exists(At("copy")));
            Assert.Equal("b", File.ReadAllText(At("moved/sub/b.txt")));
        }

        [Fact]
        public void DotNetProviderCreatesCopiesMovesAndDeletesFolders()
        {
            var provider = new DotNetProvider();
            string src = MakeSource(provider);
            CopyAndMove(provider, src);

            // 038 removes the subfolders as well as the files, keeping only the top folder.
            provider.DeleteDirectoryStructure(At("moved"));
            Assert.True(Directory.Exists(At("moved")));
            Assert.Empty(Directory.GetFileSystemEntries(At("moved")));

            provider.DeleteDirectory(src, true);
            Assert.False(Directory.Exists(src));
        }

        [Fact]
        public void Win32ProviderCreatesCopiesMovesAndDeletesFolders()
        {
            var provider = new Win32Provider();
            string src = MakeSource(provider);
            CopyAndMove(provider, src);
            // Child paths are joined with backslashes; nothing may land beside the target.
            Assert.Equal(new[] { At("moved"), At("src") }, Sorted(Directory.GetDirectories(root)));

            // 035 removes only files; every folder stays.
            provider.DeleteDirectoryStructure(At("moved"));
            Assert.Empty(Directory.GetFiles(At("moved"), "*", SearchOption.AllDirectories));
            Assert.True(Directory.Exists(At("moved/sub/deep")));

            provider.DeleteDirectory(src, true);
            Assert.False(Directory.Exists(src));
        }

        [Fact]
        public void Win32ProviderRefusesToRemoveFullFolderOrRecreateExistingOne()
        {
            var provider = new Win32Provider();
            string src = MakeSource(provider);

            var empty = Assert.Throws<ApplicationException>(() => provider.DeleteDirectory(src));
            Assert.Contains("_wrmdir(" + src + ")", empty.Message);
            var nonRecursive = Assert.Throws<ApplicationException>(() => provider.DeleteDirectory(src, false));
            Assert.Contains("_wrmdir(" + src + ")", nonRecursive.Message);
            Assert.True(File.Exists(At("src/sub/b.txt")));

            var exists = Assert.Throws<ApplicationException>(() => provider.CreateDirectory(At("src/sub")));
            Assert.Contains("_wmkdir(" + At("src/sub") + ")", exists.Message);
        }

        private static string[] Sorted(string[] items)
        {
            Array.Sort(items, StringComparer.Ordinal);
            return items;
        }
    }
}
