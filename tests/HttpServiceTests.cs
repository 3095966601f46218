/*
 * Integration tests that call HttpService against the WMS server started by the WmsServer
 * collection fixture, covering login, the goods list, and order lookup and update. Being in that
 * collection means the server and Common.BaseUrl are ready first. xUnit also runs tests of one
 * collection one at a time, which matters because they share the static Common.Token.
 */
using System.Linq;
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
            // This assumes the login succeeds and stores its token for the HttpService calls that
            // follow.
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

        [Fact]
        public void GetGoods_ListsPackingMaterialsOnlyWithToken()
        {
            // Clearing the token first shows that the goods call is refused without one.
            Common.Token = null;
            Assert.NotEqual(0, HttpService.GetGoods().Errcode);

            LogIn();
            var goods = HttpService.GetGoods();
            Assert.Equal(0, goods.Errcode);
            Assert.Equal(new[] { "G001", "G002" }, goods.Data.Select(g => g.Id));
        }

        [Fact]
        public void SaleOrder_LookUpRecordAndUnknownCode()
        {
            LogIn();
            var order = HttpService.GetSaleOrderBy("SF1001", 850);
            Assert.Equal(0, order.Errcode);
            Assert.Equal("SO001", order.Data.BillNo);
            Assert.Equal(850, order.Data.PackageWeight);
            Assert.Equal(2, order.Data.DeliveryBulkStatDto.SaleOrderNotPackageNum);

            // This post changes server state: the not-packed count drops from 2 to 1 and the
            // packed count becomes 1. The lookup's count of 2 therefore holds only against a
            // server where this order was not yet posted.
            var posted = HttpService.PostSaleOrderBy("SF1001", 900, "G001", "小号纸箱", 1.20m);
            Assert.Equal(0, posted.Errcode);
            Assert.Equal(900, posted.Data.PackageWeight);
            Assert.Equal("G001", posted.Data.MaterialGoodsId);
            Assert.Equal("小号纸箱", posted.Data.MaterialGoodsName);
            Assert.Equal(1.20m, posted.Data.MaterialAmount);
            Assert.Equal(1, posted.Data.IsPackage);
            Assert.Equal(1, posted.Data.DeliveryBulkStatDto.SaleOrderNotPackageNum);
            Assert.Equal(1, posted.Data.DeliveryBulkStatDto.SaleOrderIsPackageNum);

            // An unknown tracking code gives a nonzero Errcode.
            Assert.NotEqual(0, HttpService.GetSaleOrderBy("SF9999", 850).Errcode);
        }
    }
}
