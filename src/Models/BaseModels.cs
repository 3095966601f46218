/*
 * Holds the values shared by the whole process in the static Common class, and the DTO classes
 * that Newtonsoft.Json fills from server replies. Program fills Common.Appid and Common.BaseUrl at
 * startup. HttpService reads Appid, BaseUrl and Token from Common on every request. Every reply is
 * read into ResponseDto<T>, whose Data holds one of the classes below or a list of them.
 */
using Newtonsoft.Json;

namespace Cyvalix.WmsWeigh.Models
{
    /// <summary>
    /// Static and without locking, so each value is one per process and stays null until something
    /// assigns it; every HttpService request reads it at call time, so a later change affects the
    /// next request.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// APPID
        /// </summary>
        public static string Appid { get; set; }
        /// <summary>
        /// 调度服务地址
        /// </summary>
        public static string BaseUrl { get; set; }
        /// <summary>
        /// 用户名
        /// </summary>
        public static string Username { get; set; }
        /// <summary>
        /// 真实姓名
        /// </summary>
        public static string Realname { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public static string Password { get; set; }
        /// <summary>
        /// 登录Token
        /// </summary>
        public static string Token { get; set; }
    }
    /// <summary>
    /// 通用响应实体
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ResponseDto<T> where T : new()
    {
        /// <summary>
        /// Only ResponseDto and LoginToken map explicit lowercase keys; the other classes bind by
        /// property name, which Json.NET matches case-insensitively. If a key is absent, its
        /// property keeps its default: 0 for ints and null for Data.
        /// </summary>
        [JsonProperty("errcode")]
        public int Errcode { get; set; }
        [JsonProperty("errmsg")]
        public string Errmsg { get; set; }
        [JsonProperty("data")]
        public T Data { get; set; }
        [JsonProperty("total")]
        public int Total { get; set; }
    }
    /// <summary>
    /// 波次统计 
    /// </summary>
    public class DeliveryBulkStatDto
    {
        /// <summary>
        /// A SaleOrder carries this in its DeliveryBulkStatDto property, so its counts arrive with
        /// the order rather than through a separate request.
        /// </summary>
        public string Id { get; set; }
        public string BillNo { get; set; }
        public int State { get; set; }
        public int SaleOrderNotPackageNum { get; set; }
        public int SaleOrderIsPackageNum { get; set; }
    }
    /// <summary>
    /// 出库单
    /// </summary>
    public class SaleOrder
    {
        public string Id { get; set; }
        public string BillNo { get; set; }
        public int State { get; set; }
        public int IsPackage { get; set; }
        /// <summary>
        ///运费（为0则不操作）
        /// </summary>
        public decimal FreightAmount { get; set; }
        /// <summary>
        ///发货包装费用
        /// </summary>
        public decimal PackageAmount { get; set; }
        /// <summary>
        /// An int, like the gram value from Util.ParseWeight and the packageWeight that HttpService
        /// sends.
        /// </summary>
        public int PackageWeight { get; set; }
        public decimal MaterialAmount { get; set; }
        public string MaterialGoodsId { get; set; }
        public string MaterialGoodsName { get; set; }
        public string  Appid { get; set; }
        /// <summary>
        /// 渠道ID
        /// </summary>
        public string Tid { get; set; }
        /// <summary>
        /// 客户ID
        /// </summary>
        public string Uid { get; set; }
        /// <summary>
        /// 波次统计
        /// </summary>
        public DeliveryBulkStatDto DeliveryBulkStatDto { get; set; }
    }
    /// <summary>
    /// 商品
    /// </summary>
    public class Goods
    {
        public string Id { get; set; }
        public string GoodsSn { get; set; }
        public string GoodsBarcode { get; set; }
        public string SystemSn { get; set; }
        public string GoodsName { get; set; }
        public decimal WholesalePrice { get; set; }

        /// <summary>
        /// Returns GoodsName, so a list control with no display member shows the goods by name;
        /// this is null if the reply lacked the name.
        /// </summary>
        public override string ToString()
        {
            return GoodsName;
        }
    }
    /// <summary>
    /// 用户
    /// </summary>
    public class User
    {
        public string Id { get; set; }
        public string Username { get; set; }
        public string Realname { get; set; }
    }
    /// <summary>
    /// 用户登录实体
    /// </summary>
    public class LoginToken
    {
        /// <summary>
        /// This is the Data of the login reply, with User and Token read from the "user" and
        /// "token" keys.
        /// </summary>
        [JsonProperty("user")]
        public User User { get; set; }
        [JsonProperty("token")]
        public string Token { get; set; }
    }
}
