using Common.Enums;
using Meltalix.DB;
using Xunit;

namespace Program.Tests.Desktop
{
    public class DatabaseTests
    {
        [Fact]
        public void Settings_AreWrittenToAndReadFromTheProgramDatabase()
        {
            var context = FakeProgramFk.NewContext();
            // A key that has never been written reads back as null, so the test starts from an
            // empty setting.
            Assert.Null(ConfiguractionWrapper.GetConfigValue<string>(KonfiguracjaField.FaktobotCennik, context.DbSession));

            ConfiguractionWrapper.SetConfigValue(KonfiguracjaField.FaktobotCennik, "{\"UslugiDodatkowe\":true}", context.DbSession);
            // A second write to the same key replaces the first, so the other session below must
            // see "{}", not the earlier JSON.
            ConfiguractionWrapper.SetConfigValue(KonfiguracjaField.FaktobotCennik, "{}", context.DbSession);
            ConfiguractionWrapper.SetConfigValue(KonfiguracjaField.FaktobotFkGlownaBaza, 7, context.DbSession);

            // A separate NHibernate session does not share context.DbSession's first-level cache,
            // so these reads prove the values reached the database.
            using (var other = context.SessionFactory.OpenSession())
            {
                Assert.Equal("{}", ConfiguractionWrapper.GetConfigValue<string>(KonfiguracjaField.FaktobotCennik, other));
                Assert.Equal(7, ConfiguractionWrapper.GetConfigValue<int>(KonfiguracjaField.FaktobotFkGlownaBaza, other));
            }
        }
    }
}
