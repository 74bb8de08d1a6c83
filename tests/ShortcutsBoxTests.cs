/*
 * Checks that a shown ShortcutsBox has as many lines in richTextBox2 as in richTextBox1, none of
 * them blank, so every key line has an operation beside it.
 */
using System.Windows.Forms;
using Xunit;

namespace Leap.Timesheet.Providers.Tests
{
    public class ShortcutsBoxTests
    {
        [Fact]
        public void ShortcutsBox_ShowsAnOperationForEachKey()
        {
            using (var box = new ShortcutsBox())
            {
                // Show must come first, because the line checks below read the boxes only after
                // the form is displayed.
                box.Show();
                string[] keys = Ui.Find<RichTextBox>(box, "richTextBox1").Lines;
                string[] operations = Ui.Find<RichTextBox>(box, "richTextBox2").Lines;
                // Equal lengths are what pair each key line with the operation line at the same
                // index.
                Assert.Equal(keys.Length, operations.Length);
                Assert.All(operations, o => Assert.False(string.IsNullOrWhiteSpace(o)));
            }
        }
    }
}
