// Stand-in for the outside library MzToolClass (its NetDateTime class): network time, which
// can't be had here, so it gives the machine's clock.
using System;

namespace MzToolClass
{
    public static class NetDateTime
    {
        public static DateTime Now
        {
            get { return DateTime.Now; }
        }
    }
}
