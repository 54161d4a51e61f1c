/*
 * Reads and rewrites a code file in the startup folder, where each nonblank line holds a
 * three-character code, a separator, a description and a value in braces, for example "404=Not
 * Found{1}". `GetTxtStr` returns one of these columns. `WreitTxtStr` rebuilds the file, keeping
 * codes and descriptions and replacing each value with the matching entry of its argument. Both
 * sides use the system default encoding.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace WebMonitor.Method
{
    class WebErreoTxt
    {
        static string txtmaph = Application.StartupPath + "/WebErreoCode/WebErreo.txt";

        //取得指定WebErreo.txt代码文件
        public static string[] GetTxtStr(int type = 1)
        {
            //将文件载入内存
            string[] LoadStr;
            try
            {
                LoadStr = File.ReadAllLines(txtmaph, Encoding.Default);//将文件读取到数组中
                string[] wbtxt = new string[LoadStr.Length];
                int n = 0;
                for (int i = 0; i < LoadStr.Length; i++)
                {
                    // Blank lines are dropped and the array is trimmed, so indexes count only
                    // nonblank lines. The array passed to `WreitTxtStr` must follow the same
                    // numbering.
                    if (LoadStr[i] != "" && LoadStr[i] != null)
                    {
                        wbtxt[n++] = LoadStr[i];
                    }
                }
                Array.Resize(ref wbtxt, n);
                string[] returnStr = new string[wbtxt.Length];
                if (type == 1)//获取代码
                { 
                    for (int i = 0; i < wbtxt.Length; i++)
                    {
                        // A line shorter than three characters throws, which ends in the fallback
                        // result.
                        returnStr[i] = wbtxt[i].Substring(0, 3);
                    }
                    return returnStr;
                }
                if (type == 2)//获取值
                {
                    for (int i = 0; i < wbtxt.Length; i++)
                    {
                        // The value is the text between the first "{" and the first "}"; "404=Not
                        // Found{1}" gives "1".
                        returnStr[i] = wbtxt[i].Substring(wbtxt[i].IndexOf("{") + 1, wbtxt[i].IndexOf("}") - wbtxt[i].IndexOf("{") - 1);
                    }
                    return returnStr;
                }
                else//获取描述
                {
                    for (int i = 0; i < wbtxt.Length; i++)
                    {
                        // `sl` is the length of the braces plus their contents. For "404=Not
                        // Found{1}" (length 16), `sl` = 3 and `Substring(4, 9)` gives "Not Found".
                        int sl = wbtxt[i].IndexOf("}") - wbtxt[i].IndexOf("{") + 1;
                        returnStr[i] = wbtxt[i].Substring(4, wbtxt[i].Length - 4 - sl);
                    }
                    return returnStr;
                }

            }
            catch
            {
                // Any failure, such as a missing file or a malformed line, returns a single empty
                // string; `WreitTxtStr` checks for that empty entry.
                return new string[1] { "" };
            }

        }
        //写WebErreo代码文件
        public static void WreitTxtStr(string[] zhuangtai)
        {
            string LoadStr = "";//要做为写文件的数据
            // An empty code, including the fallback, stops the write so the existing file is not
            // overwritten.
            if (Array.IndexOf(WebErreoTxt.GetTxtStr(1), "") >= 0)//读取失败时不覆盖代码文件
            {
                throw new InvalidDataException(txtmaph);
            }
            for (int i = 0; i < WebErreoTxt.GetTxtStr(1).Length; i++)
            {
                // `zhuangtai` needs at least one entry per nonblank line. Every rewritten line
                // uses "=" as its separator, and blank lines are not written back.
                LoadStr += WebErreoTxt.GetTxtStr(1)[i] + "=" + WebErreoTxt.GetTxtStr(3)[i] + "{" + zhuangtai[i] + "}\r\n";
            }
            File.WriteAllText(txtmaph, LoadStr, Encoding.Default);
        }
    }
}
