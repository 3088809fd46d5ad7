using System.Linq;
using System.Reflection;
using SidekickPC.Localization;
using Xunit;

namespace SidekickPC.Localization.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void EveryDesignerPropertyFindsItsResource()
        {
            // ResourceManager and Culture are not strings. Any other property reading null or
            // empty has no resource behind it.
            var missing = typeof(Resources).GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Where(p => p.Name != nameof(Resources.ResourceManager) && p.Name != nameof(Resources.Culture))
                .Where(p => p.GetValue(null) is var value && (value == null || value as string == string.Empty))
                .Select(p => p.Name)
                .ToList();

            Assert.Empty(missing);
        }
    }
}
