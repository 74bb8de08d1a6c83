using Xunit;
namespace Leap.Timesheet.Providers.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void ResourcesLoad()
        {
            Assert.NotNull(new System.Resources.ResourceManager("Leap.Timesheet.Providers.Properties.Resources", typeof(ShortcutsBox).Assembly).GetObject("LEAP_Timesheet"));
            using (var box = new ShortcutsBox()) { }
        }
    }
}
