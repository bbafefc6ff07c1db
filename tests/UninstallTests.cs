using System.Diagnostics;
using System.IO;
using Xunit;

namespace MyVocabulary.Tests
{
    /// <summary>
    /// Runs the built program with the uninstall switch. It starts \msiexec.exe, which Mono finds
    /// at /msiexec.exe: the README's test command installs stubs/msiexec there, and the stand-in
    /// records each request in /msiexec.log.
    /// </summary>
    public class UninstallTests
    {
        private const string Log = "/msiexec.log";

        private static bool RunsAndExits(string switchText)
        {
            File.Delete(Log);
            using (Process program = Process.Start(new ProcessStartInfo("mono", "\"" + typeof(Vocabulary).Assembly.Location + "\" " + switchText) { UseShellExecute = false }))
                return program.WaitForExit(20000);
        }

        [Fact]
        public void AProductCodeStartsTheInstallerWithIt()
        {
            Assert.True(RunsAndExits("/u={11111111-2222-3333-4444-555555555555}"));
            for (int i = 0; i < 50 && !File.Exists(Log); i++)
                System.Threading.Thread.Sleep(100);
            Assert.Equal("/x {11111111-2222-3333-4444-555555555555}", File.ReadAllText(Log).Trim());
        }

        [Fact]
        public void ACodeThatIsNoGuidStartsNothing()
        {
            Assert.True(RunsAndExits("/u=notaguid"));
            System.Threading.Thread.Sleep(500);
            Assert.False(File.Exists(Log));
        }
    }
}
