namespace SelneRex.Classi
{
    internal static class Extensions_Int
    {
        public static string ToOreMinuti(this int minutes)
        {
            return (minutes / 60) + ":" + (System.Math.Abs(minutes) % 60).ToString("00");
        }

        public static bool IsValorizzato(this int value) { return value != 0; }
    }

    internal static class Extensions_Bool
    {
        public static string ToStringSiNo(this bool value) { return value ? "S" : "N"; }
    }
}
