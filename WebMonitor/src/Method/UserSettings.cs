/*
 * Reads the monitored site table from `Access.GetWebUrl` and turns two of its columns into arrays
 * with one entry per row, in row order. Index i therefore refers to the same row in both arrays.
 */
using System;

namespace WebMonitor.Method
{
    class UserSettings
    {
        public static int[] GetWebUrlwJkTime
        {
            get
            {
                try
                {
                    var url = Access.GetWebUrl();
                    int[] wJkTime = new int[url.Rows.Count];
                    for (int i = 0; i < url.Rows.Count; i++)
                    {
                        // Empty or non-numeric text makes `Convert.ToInt32` throw. Any exception
                        // discards the partial results and returns the fallback below.
                        wJkTime[i] = Convert.ToInt32( url.Rows[i]["wJkTime"].ToString());
                    }
                    return wJkTime;
                }
                catch
                {

                    // The fallback is a one-element array holding 0, not an empty array.
                    return new int[1];
                }
            }
        }
        public static bool[] GetWebUrlwstat
        {
            get
            {
                try
                {
                    var url = Access.GetWebUrl();
                    bool[] wstat = new bool[url.Rows.Count];
                    for (int i = 0; i < url.Rows.Count; i++)
                    {
                        // Only the exact text "1" counts as true; "true" or " 1" give false.
                        if (url.Rows[i]["wstat"].ToString() == "1")
                        {
                            wstat[i] = true;
                        }
                        else
                        {
                            wstat[i] = false;

                        }
                    }
                    return wstat;
                }
                catch
                {

                    return new bool[1];
                }
            }
        }
    }
}
