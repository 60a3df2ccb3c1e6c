/*
 * Static helpers shared across the program. Connection settings are held in static properties and
 * turned into SQL Server connection strings. Other helpers run a test connection that reports its
 * outcome as a message, perform an HTTP GET that returns the body or the text "error", slice
 * strings, check numeric text and apply a character-substitution routine. MISConnStr reads the
 * static properties at call time, so they must be assigned first, while OpenDataConn takes its
 * values as arguments and touches no shared state.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Net;
using System.Data.SqlClient;


namespace 点晴MIS注册器
{
    public class Data
    {
        //系统参数
        public static string SystemTestStyle { get; set; }
        //连接服务器参数
        public static string MISServerIP { get; set; }
        /// <summary>
        /// Joined to the server with a comma, the SQL Server form for naming a TCP port, e.g. host
        /// and 1433 give data source=host,1433.
        /// </summary>
        public static Int32 MISServerPort { get; set; }
        public static string MISServerName { get; set; }
        public static string MISServerLoginUser { get; set; }
        public static string MISServerLoginPW { get; set; }
        public static Int32 ConnectServerOKFlag { get; set; }
        //数据连接字符串
        public static string MISConnStr(string str)
        {
            string MISConnStr = null;
            // Null properties concatenate as empty text, so unset values produce empty keys rather
            // than an exception here.
            MISConnStr = "data source=" + MISServerIP + "," + MISServerPort + ";initial catalog=" + MISServerName + ";user id=" + MISServerLoginUser + ";pwd=" + MISServerLoginPW;
            return MISConnStr;
        }
        /// <summary>
        /// 自定义方法返回字符串左边指定位数的字符串
        /// </summary>
        /// <param name="param">字符串</param>
        /// <param name="length">返回位数</param>
        public static string Left(string param, int length)
        {
            // Left("ABCDE", 2) gives "AB"; a negative length or one beyond param.Length throws
            // ArgumentOutOfRangeException.
            string result = param.Substring(0, length);
            return result;
        }
        /// <summary>
        /// 自定义方法返回字符串右边指定位数的字符
        /// </summary>
        /// <param name="param">字符串</param>
        /// <param name="length">返回位数</param>
        public static string Right(string param, int length)
        {
            // The start index is Length - length, so Right("ABCDE", 2) starts at 3 and gives "DE";
            // a length larger than the string makes the start negative and throws.
            string result = param.Substring(param.Length - length, length);
            return result;
        }


        /// <summary>
        /// 连接数据库，返回数据库连接状态情况
        /// </summary>
        /// <parDbname>数据库</param>
        /// <parUserID>登陆用户名</param>
        /// <parPassword>登陆密码</param>
        /// <parServerName>服务器名称或IP</param>
        public static string OpenDataConn(string ServerName, string ServerPort, string Dbname, string UserID, string Password)
        {
            string OpenDataConn = null;
            string connsql = null;
            connsql = "data source=" + ServerName + "," + ServerPort + ";initial catalog=" + Dbname + ";user id=" + UserID + ";pwd=" + Password;
            SqlConnection connDataTest = new SqlConnection(connsql);
            try
            {
                // Open performs the real check. Any failure becomes a message instead of an
                // exception, so callers must inspect the returned text.
                connDataTest.Open();
                OpenDataConn = "数据库连接成功";
            }
            catch (System.Exception ex)
            {
                OpenDataConn = "连接数据库失败！原因如下：" + ex.Message;
            }
            finally
            {
                // Runs on both paths; closing a connection that never opened does nothing.
                connDataTest.Close();
            }
            return OpenDataConn;
        }
        public static string GetUrl(string url)
        {
            string GetUrl = "error";
            try
            {
                //发送请求
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.Method = "GET";
                //接收应答,获取HttpWebResponse
                using (HttpWebResponse WebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
                using (System.IO.StreamReader reader = new System.IO.StreamReader(WebResponse.GetResponseStream(), Encoding.GetEncoding("GB2312")))
                {
                    GetUrl = reader.ReadToEnd();
                }


            }
            catch (Exception)
            {
                GetUrl = "error";
            }
            return GetUrl;
        }
        //判断字符是不是数字
        public static bool IsNumeric(string value)
        {
            bool IsNumericRet = false;
            // null + "CS" and "" + "CS" both equal "CS", so null and empty input return false
            // before Regex.IsMatch, which throws on null.
            if (value + "CS" != "CS")
            {
                // Optional sign, then digits with an optional point and fraction, or a point
                // followed by digits: "+3." and ".5" match, while ".", "1e5" and " 1" do not.
                IsNumericRet = System.Text.RegularExpressions.Regex.IsMatch(value, @"^[+-]?(\d+[.]?\d*|[.]\d+)$");
            }
            return IsNumericRet;


        }
        /// <summary>
        /// Each Replace rewrites the whole string in turn, so later steps act on earlier output and
        /// the order decides the result. Letters k–z and the listed symbols first become digits,
        /// then every digit becomes a–j, then a–j become digits. The output therefore holds digits
        /// plus any character absent from the table. Example: "k" goes 4, e, 7, while "a" passes
        /// the first two stages unchanged and becomes 5, the same as "0" (0, a, 5), so different
        /// inputs can produce equal output.
        /// </summary>
        public static string CS_Hash(string str_cs_sha_in)
        {
            // Lowering first sends upper-case letters down the same path as lower-case ones.
            string str_cs_sha = str_cs_sha_in.ToLower();
            str_cs_sha = str_cs_sha.Replace("k", "4");
            str_cs_sha = str_cs_sha.Replace("l", "7");
            str_cs_sha = str_cs_sha.Replace("m", "9");
            str_cs_sha = str_cs_sha.Replace("n", "6");
            str_cs_sha = str_cs_sha.Replace("o", "5");
            str_cs_sha = str_cs_sha.Replace("p", "2");
            str_cs_sha = str_cs_sha.Replace("q", "1");
            str_cs_sha = str_cs_sha.Replace("r", "8");
            str_cs_sha = str_cs_sha.Replace("s", "3");
            str_cs_sha = str_cs_sha.Replace("t", "0");
            str_cs_sha = str_cs_sha.Replace("u", "8");
            str_cs_sha = str_cs_sha.Replace("v", "5");
            str_cs_sha = str_cs_sha.Replace("w", "3");
            str_cs_sha = str_cs_sha.Replace("x", "6");
            str_cs_sha = str_cs_sha.Replace("y", "4");
            str_cs_sha = str_cs_sha.Replace("z", "7");
            str_cs_sha = str_cs_sha.Replace("@", "1");
            str_cs_sha = str_cs_sha.Replace("#", "2");
            str_cs_sha = str_cs_sha.Replace("$", "9");
            str_cs_sha = str_cs_sha.Replace("%", "0");
            str_cs_sha = str_cs_sha.Replace("&", "1");
            str_cs_sha = str_cs_sha.Replace("*", "2");
            str_cs_sha = str_cs_sha.Replace("-", "3");
            str_cs_sha = str_cs_sha.Replace("_", "4");
            str_cs_sha = str_cs_sha.Replace(".", "5");
            str_cs_sha = str_cs_sha.Replace("~", "6");
            // From here every digit, whether original or produced above, is remapped to a letter.
            str_cs_sha = str_cs_sha.Replace("0", "a");
            str_cs_sha = str_cs_sha.Replace("1", "b");
            str_cs_sha = str_cs_sha.Replace("2", "c");
            str_cs_sha = str_cs_sha.Replace("3", "d");
            str_cs_sha = str_cs_sha.Replace("4", "e");
            str_cs_sha = str_cs_sha.Replace("5", "f");
            str_cs_sha = str_cs_sha.Replace("6", "g");
            str_cs_sha = str_cs_sha.Replace("7", "h");
            str_cs_sha = str_cs_sha.Replace("8", "i");
            str_cs_sha = str_cs_sha.Replace("9", "j");
            // Only a–j remain among letters at this point, so this stage turns every letter into a
            // digit.
            str_cs_sha = str_cs_sha.Replace("a", "5");
            str_cs_sha = str_cs_sha.Replace("b", "1");
            str_cs_sha = str_cs_sha.Replace("c", "3");
            str_cs_sha = str_cs_sha.Replace("d", "8");
            str_cs_sha = str_cs_sha.Replace("e", "7");
            str_cs_sha = str_cs_sha.Replace("f", "2");
            str_cs_sha = str_cs_sha.Replace("g", "6");
            str_cs_sha = str_cs_sha.Replace("h", "9");
            str_cs_sha = str_cs_sha.Replace("i", "4");
            str_cs_sha = str_cs_sha.Replace("j", "0");
            return str_cs_sha;
        }
    }



}
