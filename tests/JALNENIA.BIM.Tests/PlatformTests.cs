/*
 * Checks the XML config reader and the application logger against real files. The config test
 * writes a temporary XML file and looks up single elements. The logger test reads back the log
 * file beside the assembly after flushing it.
 */
using System;
using System.IO;
using JALNENIA.BIMPLAT.Config;
using JALNENIA.BIMPLAT.Log;
using Xunit;

namespace JALNENIA.BIM.Tests
{
    public class PlatformTests
    {
        [Fact]
        public void ConfigXmlGivesTheOnlyMatchElseEmpty()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<config><a><RegFile>reg.xml</RegFile></a><Twice>1</Twice><Twice>2</Twice></config>");
            ConfigXML config = new ConfigXML(file);
            Assert.Equal("reg.xml", config.GetElementValue("RegFile"));
            // RegFile is nested one level down and is still found, while Twice occurs twice and
            // returns empty, the same as a missing name.
            Assert.Equal("", config.GetElementValue("Twice"));
            Assert.Equal("", config.GetElementValue("Missing"));
        }

        [Fact]
        public void AppLoggerWritesIntoTheFileThatLog4ConfigNames()
        {
            string log = Path.Combine(Path.GetDirectoryName(typeof(AppLogger).Assembly.Location), "log", "JALNENIA.BIMPLAT.log");
            // The GUID makes the text unique, so lines left in the log by earlier runs cannot
            // satisfy the assertions.
            string text = "logged " + Guid.NewGuid();
            AppLogger.InfoLog(text, null);
            AppLogger.ErrorLog("failed", new InvalidOperationException(text));
            log4net.LogManager.Flush(1000);
            string written;
            // FileShare.ReadWrite lets the file be opened while the logger may still hold it open
            // for writing.
            using (var reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                written = reader.ReadToEnd();
            Assert.Contains("INFO  JALNENIA.BIMPLAT.Log.AppLogger - " + text, written);
            Assert.Contains("System.InvalidOperationException: " + text, written);
        }
    }
}
