using Xunit;

namespace DordaRa.Tests
{
    public class UnityGreetingTypeTests
    {
        /// <summary>
        /// The spaced and the run-together spellings of off hours are both accepted, and Weekend is
        /// not.
        /// </summary>
        [Theory]
        [InlineData("off hours", true)]
        [InlineData("OffHours", true)]
        [InlineData("Weekend", false)]
        public void IsValidGreetingAcceptsTheServerGreetingNames(string pGreeting, bool pValid)
        {
            Assert.Equal(pValid, UnityGreetingType.IsValidGreeting(pGreeting));
        }
    }
}
