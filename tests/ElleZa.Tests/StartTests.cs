using System.Linq;
using Xunit;

namespace ElleZa.Tests
{
    // The start (issue 7): LoginActivity, the licence check that stays shut, and the ways behind the gates.
    public class StartTests
    {
        [Fact]
        public void NoKeyStored_LoginEndsAtKeyEntryShowingTheSerialNumber()
        {
            AppHost.Start();
            AppHost.LaunchMain();
            var screen = AppHost.Run("screen");
            Assert.Contains("== KeyEntry ==", screen);
            Assert.Contains("upTvIDvKEserialNo TextView \"" + Android.OS.Build.Serial + "\"", screen);
        }

        [Fact]
        public void OpenDb_PreparesTheDatabaseHomeActivityWouldHavePrepared()
        {
            AppHost.Start(opendb: true);
            Assert.Single(HomeActivity.dbConnection.Table<Device>().ToList());
            Assert.Equal("5678", HomeActivity.dbConnection.Table<Admin>().First().AdminPinCode);
            Assert.Equal(10, HomeActivity.dbConnection.Table<AlertCode>().Count());
            Assert.Contains("The license cannot be found", AppHost.Output.ToString());
        }
    }
}
