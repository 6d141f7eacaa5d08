/*
 * Runs the Blobber program under mono in a chosen working directory and checks what it prints. An
 * upload, a local delete and a download must bring back the same bytes, and a name never uploaded
 * must give an error. Bad command lines must print the usage text or name the unknown switch.
 */
using System;
using System.IO;
using Xunit;

namespace Tests
{
    public class BlobberTests
    {
        private static string Blobber(string arguments, string directory)
        {
            var process = Site.Start("Blobber/bin/Debug/net48/Blobber.exe", arguments, directory);
            // Reads all output before WaitForExit, so a full pipe can't hold the child process.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }

        [Fact]
        public void UploadThenDownloadBringsBackTheSameBytes()
        {
            string directory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string name = "blob-" + Guid.NewGuid() + ".bin";
            byte[] bytes = Guid.NewGuid().ToByteArray();
            File.WriteAllBytes(Path.Combine(directory, name), bytes);

            Assert.Contains("File " + name + " Uploaded Successfully!", Blobber("-v 1 -u " + name, directory));
            // With the local file gone, the bytes compared below can only come from the download.
            File.Delete(Path.Combine(directory, name));
            Assert.Contains("File " + name + " Downloaded Successfully!", Blobber("-d " + name, directory));
            Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(directory, name)));

            Assert.Contains("Error Occured Downloading never-" + name, Blobber("-d never-" + name, directory));
        }

        [Theory]
        [InlineData("-v")]
        [InlineData("-v 2 -u a.txt")]
        public void WrongArgumentsPrintTheUsage(string arguments)
        {
            Assert.Contains("Example Usage:", Blobber(arguments, Path.GetTempPath()));
        }

        [Fact]
        public void UnknownSwitchIsReported()
        {
            Assert.Contains("Invalid Argument : -x", Blobber("-x a.txt", Path.GetTempPath()));
        }
    }
}
