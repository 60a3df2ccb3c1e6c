/*
 * xUnit tests for Data's helpers; the login and URL tests start local servers on free loopback
 * ports and check both the success and the failure text each method returns.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace 点晴MIS注册器
{
    public class DataTests
    {
        /// <summary>
        /// 取本机一个空闲端口
        /// </summary>
        static int FreePort()
        {
            // Port 0 makes the OS choose an unused port, and the listener is stopped so the test's
            // own server can bind it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void MISConnStrJoinsServerSettings()
        {
            Data.MISServerIP = "127.0.0.1";
            Data.MISServerPort = 1433;
            Data.MISServerName = "MIS";
            Data.MISServerLoginUser = "sa";
            Data.MISServerLoginPW = "secret";
            Assert.Equal("data source=127.0.0.1,1433;initial catalog=MIS;user id=sa;pwd=secret", Data.MISConnStr(null));
        }

        [Fact]
        public void OpenDataConnAnswersServerLogin()
        {
            string port = FreePort().ToString();
            // The script is given the port, user, password and database that the calls below
            // connect with.
            ProcessStartInfo start = new ProcessStartInfo("python3", "sqlserver.py " + port + " sa secret MIS");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Process server = Process.Start(start);
            try
            {
                // Blocks until the script prints its first line, so the connection is not tried
                // before it has started.
                server.StandardOutput.ReadLine();
                Assert.Equal("数据库连接成功", Data.OpenDataConn("127.0.0.1", port, "MIS", "sa", "secret"));
                // A wrong password must give the failure prefix followed by the server's login
                // error.
                Assert.StartsWith("连接数据库失败！原因如下：Login failed for user 'sa'.", Data.OpenDataConn("127.0.0.1", port, "MIS", "sa", "wrong"));
            }
            finally
            {
                server.Kill();
            }
        }

        [Fact]
        public void GetUrlDecodesGB2312OrAnswersError()
        {
            string url = "http://127.0.0.1:" + FreePort() + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            // Only one request is accepted: the callback answers it with GB2312 bytes, which
            // GetUrl must decode back to the same text.
            listener.BeginGetContext(result =>
            {
                HttpListenerResponse response = listener.EndGetContext(result).Response;
                byte[] body = Encoding.GetEncoding("GB2312").GetBytes("注册成功");
                response.OutputStream.Write(body, 0, body.Length);
                response.Close();
            }, null);
            try
            {
                Assert.Equal("注册成功", Data.GetUrl(url));
            }
            finally
            {
                listener.Close();
            }
            // Once the listener is closed the request fails, and GetUrl returns "error" instead of
            // throwing.
            Assert.Equal("error", Data.GetUrl(url));
        }

        [Fact]
        public void IsNumericAcceptsSignedDecimalsOnly()
        {
            Assert.True(Data.IsNumeric("12.5"));
            Assert.True(Data.IsNumeric("-3"));
            Assert.False(Data.IsNumeric("12a"));
            // Empty and null both count as not numeric, while a sign and a decimal point are
            // allowed.
            Assert.False(Data.IsNumeric(""));
            Assert.False(Data.IsNumeric(null));
        }

        [Fact]
        public void LeftAndRightCutString()
        {
            // Left keeps the first n characters and Right keeps the last n.
            Assert.Equal("2026", Data.Left("20261213", 4));
            Assert.Equal("13", Data.Right("20261213", 2));
        }

        [Fact]
        public void CS_HashMapsEachCharacter()
        {
            Assert.Equal("777835369", Data.CS_Hash("Key-2026Z"));
        }
    }
}
