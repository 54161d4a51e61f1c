// Stand-in for the outside library MzToolClass (its Data_fenvetec_net class). It asks whether the
// vendor's licence and update service answers; that service can't be had here, so it always refuses.
namespace MzToolClass
{
    public static class Data_fenvetec_net
    {
        public static bool CheckService()
        {
            return false;
        }
    }
}
