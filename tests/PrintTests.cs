using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Leap.Timesheet.ObjectModel;
using Xunit;

namespace Leap.Timesheet.Providers.Tests
{
    /// <summary>
    /// Prints on the PDF printer that scripts/start-printer.sh sets up, and reads the pages back.
    /// </summary>
    public class PrintTests
    {
        private static readonly string[] OutputFolders = { "/root/PDF", "/var/spool/cups-pdf" };

        private static string[] PrintedFiles()
        {
            return OutputFolders.Where(Directory.Exists)
                .SelectMany(d => Directory.GetFiles(d, "*.pdf", SearchOption.AllDirectories)).ToArray();
        }

        private static string WaitForNewPdf(string[] before)
        {
            for (int i = 0; i < 100; i++)
            {
                string file = PrintedFiles().Except(before).FirstOrDefault();
                if (file != null)
                {
                    Thread.Sleep(500);
                    return File.ReadAllText(file);
                }
                Thread.Sleep(200);
            }
            throw new TimeoutException("No PDF was printed");
        }

        [Fact]
        public void PrintMemoStyle_PrintsOnePageAnEntryWithTheChosenFields()
        {
            var matter = new Matter { FileNumber = "2024/001", ClientName = "SMITHJ", ShortDescription = "Purchase" };
            var entries = new List<TimeEntry>
            {
                new TimeEntry { Matter = matter, Description = "Attending client", Units = 3, UnitLength = 6, Rate = 300 },
                new TimeEntry { Matter = matter, Description = "Letter", Units = 1, UnitLength = 6, Rate = 300 }
            };
            var settings = new PrinterSettings { PrinterName = "PDF" };
            string[] before = PrintedFiles();

            new PrintProvider().PrintMemoStyle(entries, settings, new[] { "MatterNumber", "Description", "Value" });

            string pdf = WaitForNewPdf(before);
            Assert.Equal(2, Regex.Matches(pdf, @"/Type\s*/Page[^s]").Count);
        }
    }
}
