/*
 * Checks the role rules: which roles may be granted, and whose password a user may change.
 */
using Xunit;

namespace ZALRONIX.Tests
{
    public class UserActionTests
    {
        [Fact]
        public void NoRoleAboveTheOwnCanBeGiven()
        {
            // A SuperUser cannot grant Admin, but any role can grant its own.
            Assert.False(UserAction.CanGiveRole("SuperUser", "Admin"));
            Assert.True(UserAction.CanGiveRole("SuperUser", "SuperUser"));
            Assert.True(UserAction.CanGiveRole("Admin", "Admin"));
        }

        [Fact]
        public void OnlyTheOwnPasswordAndThoseOfLowerRolesCanBeChanged()
        {
            // The user list is static and shared, so it is emptied before this test's four users
            // are added.
            UserAction.UserList.Clear();
            UserAction.UserList.Add(1, new User("wmsadmin", "Admin"));
            UserAction.UserList.Add(2, new User("boss", "SuperUser"));
            UserAction.UserList.Add(3, new User("anna", "User"));
            UserAction.UserList.Add(4, new User("bob", "User"));

            // Anna may change her own password but not that of Bob, another User, or of the Admin.
            Assert.True(UserAction.CanChangePW("anna", "User", "anna"));
            Assert.False(UserAction.CanChangePW("anna", "User", "bob"));
            Assert.False(UserAction.CanChangePW("anna", "User", "wmsadmin"));
            // A SuperUser may change a User's password but not the Admin's, while the Admin may
            // change the SuperUser's.
            Assert.True(UserAction.CanChangePW("boss", "SuperUser", "bob"));
            Assert.False(UserAction.CanChangePW("boss", "SuperUser", "wmsadmin"));
            Assert.True(UserAction.CanChangePW("wmsadmin", "Admin", "boss"));
        }
    }
}
