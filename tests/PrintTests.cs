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

        private static string WaitForNewPdf(DateTime since)
        {
            for (int i = 0; i < 100; i++)
            {
                string file = PrintedFiles().FirstOrDefault(f => File.GetLastWriteTimeUtc(f) >= since);
                if (file != null)
                {
                    Thread.Sleep(500);
                    return File.ReadAllText(file);
                }
                Thread.Sleep(200);
            }
            throw new TimeoutException("No PDF was printed");
        }

        private static int PrintAndCountPages(Action print)
        {
            DateTime since = DateTime.UtcNow;
            print();
            return Regex.Matches(WaitForNewPdf(since), @"/Type\s*/Page[^s]").Count;
        }

        [Fact]
        public void PrintMemoStyle_PrintsOnePageAnEntryOfTimeEntriesAndOfCostRecoveries()
        {
            var matter = new Matter { FileNumber = "2024/001", ClientName = "SMITHJ", ShortDescription = "Purchase" };
            var settings = new PrinterSettings { PrinterName = "PDF" };
            var fields = new[] { "MatterNumber", "Client", "Description", "Payment", "Value" };
            var entries = new List<TimeEntry>
            {
                new TimeEntry { Matter = matter, Description = "Attending client", Units = 3, UnitLength = 6, Rate = 300 },
                new TimeEntry { Matter = matter, Description = "Letter", Units = 1, UnitLength = 6, Rate = 300 }
            };
            var costs = new List<CostRecovery>
            {
                new CostRecovery { Matter = matter, Description = "Search fee", Quantity = 2, Each = 24.5m },
                new CostRecovery { Matter = matter, Description = "Courier", Quantity = 1, Each = 18, PaymentMethod = new PaymentMethod { MethodTypeName = "Cheque" } },
                new CostRecovery { Matter = matter, Description = "Copies", Quantity = 40, Each = 0.5m }
            };

            Assert.Equal(2, PrintAndCountPages(() => new PrintProvider().PrintMemoStyle(entries, settings, fields)));
            Assert.Equal(3, PrintAndCountPages(() => new PrintProvider().PrintMemoStyle(costs, settings, fields)));
        }
    }
}
