#!/usr/bin/env python3
"""Stand-in for the WMS dispatch server: the four calls the weighing terminal makes, over a small
in-memory data set. Usage: python3 stubs/wms_server.py [PORT] (default 8090, binds 127.0.0.1)."""
import json, secrets, sys, urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

USERS = {"admin": {"id": "1", "username": "admin", "realname": "管理员", "password": "123456"}}
GOODS = [
    {"id": "G001", "goodsName": "小号纸箱", "wholesalePrice": 1.20, "isPackage": 1},
    {"id": "G002", "goodsName": "大号纸箱", "wholesalePrice": 2.50, "isPackage": 1},
    {"id": "G003", "goodsName": "T恤", "wholesalePrice": 39.00, "isPackage": 0},
]
BULK = {"id": "B001", "billNo": "B001", "state": 1}
ORDERS = {code: {"id": no, "billNo": no, "state": 1, "isPackage": 0, "freightAmount": 8.00, "packageAmount": 0.50}
          for code, no in (("SF1001", "SO001"), ("SF1002", "SO002"))}
TOKENS = set()


def order_dto(order):
    packed = sum(o["isPackage"] for o in ORDERS.values())
    stat = dict(BULK, saleOrderIsPackageNum=packed, saleOrderNotPackageNum=len(ORDERS) - packed)
    return dict(order, deliveryBulkStatDto=stat)


class Handler(BaseHTTPRequestHandler):
    def answer(self, status, errcode, errmsg, data=None, total=0):
        body = json.dumps({"errcode": errcode, "errmsg": errmsg, "data": data, "total": total},
                          ensure_ascii=False).encode()
        self.send_response(status)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def route(self, method):
        url = urllib.parse.urlsplit(self.path)
        query = urllib.parse.parse_qs(url.query)
        length = int(self.headers.get("Content-Length") or 0)
        body = self.rfile.read(length).decode() if length else ""
        if not self.headers.get("appid"):
            return self.answer(401, 40001, "缺少appid")
        if method == "POST" and url.path == "/api/v1/base/user/login":
            form = json.loads(body or "{}")
            user = USERS.get(form.get("username"))
            if not user or user["password"] != form.get("password"):
                return self.answer(401, 40002, "用户名或密码错误")
            token = secrets.token_hex(16)
            TOKENS.add(token)
            return self.answer(200, 0, "ok", {"token": token,
                                              "user": {k: user[k] for k in ("id", "username", "realname")}})
        if self.headers.get("Authorization") not in TOKENS:
            return self.answer(401, 40003, "未登录或登录已过期")
        if method == "GET" and url.path == "/api/v1/wms/goods":
            wanted = query.get("isPackage", [None])[0]
            goods = [g for g in GOODS if wanted is None or str(g["isPackage"]) == wanted]
            return self.answer(200, 0, "ok", goods, len(goods))
        prefix = "/api/v1/wms/saleorder/"
        if url.path.startswith(prefix):
            order = ORDERS.get(urllib.parse.unquote(url.path[len(prefix):]))
            if order is None:
                return self.answer(404, 40004, "未找到该物流单号的订单")
            if method == "GET":
                order["packageWeight"] = int(query.get("packageWeight", ["0"])[0])
            else:
                form = {k: v[0] for k, v in urllib.parse.parse_qs(body).items()}
                order.update(packageWeight=int(form["packageWeight"]), materialGoodsId=form["materialGoodsId"],
                             materialGoodsName=form["materialGoodsName"],
                             materialAmount=float(form["materialAmount"]), isPackage=1)
            return self.answer(200, 0, "ok", order_dto(order), 1)
        return self.answer(404, 40400, "接口不存在")

    def do_GET(self):
        self.route("GET")

    def do_POST(self):
        self.route("POST")


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8090
    print(f"WMS server stand-in on http://127.0.0.1:{port}", flush=True)
    ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
