// Stand-in for the game's coupon server, written for this project. HTTP on 127.0.0.1:PORT;
// GET /?code=CODE answers "SUCCESS ITEM" when CODE is listed in the codes file (lines "CODE ITEM",
// codes matched without case) and "FAILED" otherwise. Tests call Program.start in-process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace CouponServer
{
    public static class Program
    {
        public static HttpListener start(int _port, string _codesFile)
        {
            var _codes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string _line in File.ReadAllLines(_codesFile))
            {
                string[] _p = _line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (_p.Length >= 2 && !_p[0].StartsWith("#")) _codes[_p[0]] = _p[1];
            }
            var _listener = new HttpListener();
            _listener.Prefixes.Add("http://127.0.0.1:" + _port + "/");
            _listener.Start();
            new Thread(() => serve(_listener, _codes)) { IsBackground = true }.Start();
            return _listener;
        }

        static void serve(HttpListener _listener, Dictionary<string, string> _codes)
        {
            while (_listener.IsListening)
            {
                HttpListenerContext _ctx;
                try { _ctx = _listener.GetContext(); } catch (Exception) { return; }
                string _code = (_ctx.Request.QueryString["code"] ?? "").Trim(), _item;
                string _answer = _code.Length > 0 && _codes.TryGetValue(_code, out _item) ? "SUCCESS " + _item : "FAILED";
                byte[] _body = Encoding.UTF8.GetBytes(_answer);
                _ctx.Response.ContentType = "text/plain; charset=utf-8";
                _ctx.Response.ContentLength64 = _body.Length;
                _ctx.Response.OutputStream.Write(_body, 0, _body.Length);
                _ctx.Response.Close();
            }
        }

        static int Main(string[] args)
        {
            if (args.Length < 2) { Console.Error.WriteLine("usage: CouponServer PORT CODES_FILE"); return 2; }
            start(int.Parse(args[0]), args[1]);
            Console.WriteLine("coupon server on http://127.0.0.1:" + args[0] + "/ (codes: " + args[1] + ")");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
