using System;
using System.IO;
using System.Xml.Serialization;
using Common.SimpleLogger;
using Meltalix.Business;
using RDPFileLib;
using Xunit;

namespace Program.Tests.Desktop
{
    /// <summary>
    /// Logging into LogFile.LOGS_DIR, which the test sets for the process: run beside no other
    /// test of the program, which logs there too.
    /// </summary>
    [Collection(LoginDialogs.Collection)]
    public class LoggingTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "meltalix-log-" + Guid.NewGuid().ToString("N"));

        public LoggingTests()
        {
            Directory.CreateDirectory(dir);
            // LOGS_DIR is static for the whole process, so the collection keeps these tests from
            // running beside other tests that log.
            LogFile.LOGS_DIR = dir;
        }

        /// <summary>
        /// Removes the day folders and files the tests created.
        /// </summary>
        public void Dispose() => Directory.Delete(dir, true);

        [Fact]
        public void AddLog2_WritesTheLineIntoTheClientFolderOfTheDay()
        {
            LogFile.AddLog2("document posted", "client1");

            var date = DateTime.Now;
            // Log layout: a day folder named dd-MM-yyyy, then the client folder, then a file named
            // with day, month and year without leading zeros.
            var file = Path.Combine(dir, date.ToString("dd-MM-yyyy"), "client1", $"log_{date.Day}_{date.Month}_{date.Year}.txt");
            Assert.Contains("document posted", File.ReadAllText(file));
        }

        [Fact]
        public void ContextAddLogEx_WritesTheErrorWithItsPlaceIntoTheDayLog()
        {
            new ContextApp().AddLogEx("Module=>Run", new InvalidOperationException("outer", new Exception("inner")));

            var date = DateTime.Now;
            // Without a client name the file sits directly in the day folder.
            var text = File.ReadAllText(Path.Combine(dir, date.ToString("dd-MM-yyyy"), $"log_{date.Day}_{date.Month}_{date.Year}.txt"));
            Assert.Contains("Module=>Run, Message: outer", text);
            Assert.Contains("InnerEx: inner", text);
        }

        [Fact]
        public void CertificateList_IsReadBackFromItsFile()
        {
            var file = Path.Combine(dir, "certs.xml");
            var list = new ListOfCertificatesData
            {
                Certificates = new[]
                {
                    new CertificateData { RawData = new byte[] { 1, 2, 3 }, FriendlyName = "Biuro" },
                    new CertificateData { RawData = new byte[] { 255 }, FriendlyName = "Klient" }
                }
            };
            var serializer = new XmlSerializer(typeof(ListOfCertificatesData));
            using (var w = File.Create(file))
            {
                serializer.Serialize(w, list);
            }

            var xml = File.ReadAllText(file);
            // The serializer writes short element names, so these checks fix the file format that
            // other readers depend on.
            Assert.Contains("<Crts", xml);
            Assert.Contains("<Crt>", xml);
            // XmlSerializer writes byte arrays as base64, and the bytes 1, 2, 3 become "AQID".
            Assert.Contains("<Dat>AQID</Dat>", xml);
            Assert.Contains("<FrN>Biuro</FrN>", xml);
            ListOfCertificatesData read;
            using (var r = File.OpenRead(file))
            {
                read = (ListOfCertificatesData)serializer.Deserialize(r);
            }
            Assert.Equal(new[] { "Biuro", "Klient" }, Array.ConvertAll(read.Certificates, c => c.FriendlyName));
            Assert.Equal(new byte[] { 255 }, read.Certificates[1].RawData);
        }
    }
}
