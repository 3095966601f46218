using Cyvalix.WmsWeigh.Models;
using Cyvalix.WmsWeigh.Services;
using Xunit;

namespace Cyvalix.WmsWeigh.Tests
{
    [Collection("WmsServer")]
    public class HttpServiceTests
    {
        private static void LogIn()
        {
            Common.Token = HttpService.Login("admin", "123456").Data.Token;
        }

        [Fact]
        public void Login_GivesTokenOrRefusesWrongPassword()
        {
            var ok = HttpService.Login("admin", "123456");
            Assert.Equal(0, ok.Errcode);
            Assert.False(string.IsNullOrEmpty(ok.Data.Token));
            Assert.Equal("管理员", ok.Data.User.Realname);

            var wrong = HttpService.Login("admin", "wrong");
            Assert.NotEqual(0, wrong.Errcode);
            Assert.False(string.IsNullOrEmpty(wrong.Errmsg));
        }
    }
}
