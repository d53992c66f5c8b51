/*
 * Checks the provider string that is returned for each of three database types.
 */
using Xunit;

namespace ZALRONIX.Tests
{
    public class BootReadDBConfigTests
    {
        [Theory]
        [InlineData("MSAccess", "Microsoft.ACE.OLEDB.12.0;")]
        [InlineData("SQL", "SQLOLEDB;")]
        [InlineData("MySQL", "")]
        public void ProviderStringFollowsTheDatabaseType(string dbType, string expected)
        {
            Assert.Equal(expected, BootReadDBConfig.GetProviderString(dbType));
        }
    }
}
