namespace SelneRex.Classi
{
    internal static class Extensions_Bool
    {
        public static string ToStringSiNo(this bool value) { return value ? "S" : "N"; }
    }
}
