/*
 * Thin EasyHttp wrapper for the WMS server. Each call creates a new HttpClient and sets the appid
 * header and a JSON Accept header; all calls except Login also send Common.Token as Authorization,
 * so they depend on a token taken from a login reply. The URL is Common.BaseUrl plus a relative
 * path. The raw body is deserialized into ResponseDto<T> with no status-code check, so callers
 * must read Errcode.
 */
using System.Collections.Generic;
using EasyHttp.Http;
using Newtonsoft.Json;
using Cyvalix.WmsWeigh.Models;

namespace Cyvalix.WmsWeigh.Services
{
    public class HttpService
    {
        /// <summary>
        /// These paths start with '/' and are appended to BaseUrl directly, so a BaseUrl ending in
        /// '/' yields a double slash.
        /// </summary>
        static string loginUrl = "/api/v1/base/user/login";
        static string goodsUrl = "/api/v1/wms/goods";
        static string saleOrderUrl = "/api/v1/wms/saleorder";

        /// <summary>
        /// 用户登录获取token
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static ResponseDto<LoginToken> Login(string username, string password)
        {
            var http = new HttpClient();
            http.Request.AddExtraHeader("appid", Common.Appid);
            http.Request.Accept = "application/json";
            var data = new Dictionary<string, string>();
            data["username"] = username;
            data["password"] = password;
            // Login posts its fields with the JSON content type, while PostSaleOrderBy uses form
            // encoding.
            var result = http.Post(Common.BaseUrl + loginUrl, data, "application/json");
            // An empty body makes DeserializeObject return null, and a body that is not JSON
            // throws from Json.NET.
            return JsonConvert.DeserializeObject<ResponseDto<LoginToken>>(result.RawText);
        }
        /// <summary>
        /// 获取商品列表
        /// </summary>
        /// <returns></returns>
        public static ResponseDto<List<Goods>> GetGoods()
        {
            var http = new HttpClient();
            http.Request.AddExtraHeader("appid", Common.Appid);
            http.Request.AddExtraHeader("Authorization", Common.Token);
            http.Request.Accept = "application/json";
            // The fixed query isPackage=1 narrows the goods list returned.
            var result = http.Get(Common.BaseUrl + goodsUrl + "?isPackage=1");
            return JsonConvert.DeserializeObject<ResponseDto<List<Goods>>>(result.RawText);
        }

        /// <summary>
        /// 根据单号获取订单
        /// </summary>
        /// <param name="logisticsCode"></param>
        /// <param name="packageWeight"></param>
        /// <returns></returns>
        public static ResponseDto<SaleOrder> GetSaleOrderBy(string logisticsCode, int packageWeight)
        {
            var http = new HttpClient();
            http.Request.AddExtraHeader("appid", Common.Appid);
            http.Request.AddExtraHeader("Authorization", Common.Token);
            http.Request.Accept = "application/json";
            
            // logisticsCode goes straight into the path; for example "SF123" and 1250 give BaseUrl
            // + "/api/v1/wms/saleorder/SF123?packageWeight=1250".
            var result = http.Get(string.Format("{0}{1}/{2}?packageWeight={3}", Common.BaseUrl, saleOrderUrl, logisticsCode, packageWeight));

            return JsonConvert.DeserializeObject<ResponseDto<SaleOrder>>(result.RawText);
        }

        /// <summary>
        /// 修改订单
        /// </summary>
        /// <param name="logisticsCode"></param>
        /// <param name="packageWeight"></param>
        /// <param name="materialGoodsId"></param>
        /// <param name="materialGoodsName"></param>
        /// <param name="materialAmount"></param>
        /// <returns></returns>
        public static ResponseDto<SaleOrder> PostSaleOrderBy(string logisticsCode, int packageWeight, string materialGoodsId, string materialGoodsName, decimal materialAmount)
        {
            var http = new HttpClient();
            http.Request.AddExtraHeader("appid", Common.Appid);
            http.Request.AddExtraHeader("Authorization", Common.Token);
            http.Request.Accept = "application/json";
            // Uses object values because the fields mix an int, strings and a decimal.
            var data = new Dictionary<string, object>();
            data["packageWeight"] = packageWeight;
            data["materialGoodsId"] = materialGoodsId;
            data["materialAmount"] = materialAmount;
            data["materialGoodsName"] = materialGoodsName;
            // Posts to the same order path as GetSaleOrderBy, with the weight sent in the body
            // rather than the query.
            var result = http.Post(Common.BaseUrl + saleOrderUrl + "/" + logisticsCode, data, "application/x-www-form-urlencoded");
            return JsonConvert.DeserializeObject<ResponseDto<SaleOrder>>(result.RawText);
        }
    }
}
