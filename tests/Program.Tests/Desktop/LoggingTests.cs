using System;
using System.IO;
using Common.SimpleLogger;
using Xunit;

namespace Program.Tests.Desktop
{
    public class LoggingTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "meltalix-log-" + Guid.NewGuid().ToString("N"));

        public LoggingTests()
        {
            Directory.CreateDirectory(dir);
            LogFile.LOGS_DIR = dir;
        }

        public void Dispose() => Directory.Delete(dir, true);

        [Fact]
        public void AddLog2_WritesTheLineIntoTheClientFolderOfTheDay()
        {
            LogFile.AddLog2("document posted", "client1");

            var date = DateTime.Now;
            var file = Path.Combine(dir, date.ToString("dd-MM-yyyy"), "client1", $"log_{date.Day}_{date.Month}_{date.Year}.txt");
            Assert.Contains("document posted", File.ReadAllText(file));
        }
    }
}
