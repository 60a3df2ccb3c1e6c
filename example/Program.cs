/*
 * Runs each Data helper once on the command-line arguments and prints the results; the server
 * fields are set first because MISConnStr(null) reads them.
 */
using System;

namespace 点晴MIS注册器
{
    class Program
    {
        /// <summary>
        /// 示例：参数依次为服务器、端口、数据库、登陆用户名、登陆密码、网址、字符串
        /// </summary>
        static void Main(string[] args)
        {
            Data.MISServerIP = args[0];
            // Throws if args has fewer than seven entries or if the port is not a whole number.
            Data.MISServerPort = Int32.Parse(args[1]);
            Data.MISServerName = args[2];
            Data.MISServerLoginUser = args[3];
            Data.MISServerLoginPW = args[4];
            Console.WriteLine(Data.MISConnStr(null));
            Console.WriteLine(Data.OpenDataConn(args[0], args[1], args[2], args[3], args[4]));
            Console.WriteLine(Data.GetUrl(args[5]));
            Console.WriteLine(Data.IsNumeric(args[6]));
            Console.WriteLine(Data.Left(args[6], 2));
            Console.WriteLine(Data.Right(args[6], 2));
            Console.WriteLine(Data.CS_Hash(args[6]));
        }
    }
}
